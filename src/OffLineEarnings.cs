/*
 * Shows an offline-earnings popup: Init fills a fixed pool of EarningItem views from a list of
 * OffLineEarningItem values and sums their money. Each EarningItem looks up its food's name and
 * icon by id. The two buttons, wired in Start, grant that total as gold, doubled for the watch
 * button, and then hide the popup.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using EasyExcelGenerated;



public class EarningItem : MonoBehaviour
{
    public Image foodImage;

    public Text sellCount;
    public Text moneyText;
    public Text nameText;

    public void Init(OffLineEarningItem item)
    {
        // FoodConfig is looked up by foodId twice, once here for the icon and once for the name.
        string iconName = CSingleton<StaticData>.Instance.GetInfo<FoodConfig>(item.foodId).FoodIcon;


        nameText.text = CSingleton<StaticData>.Instance.GetInfo<FoodConfig>(item.foodId).Name;
        foodImage.sprite = CSingleton<AtlasManager>.Instance.GetSprite(AtlasType.Food, iconName);
        sellCount.text = string.Format("累计售出{0}份", item.sellCount);
        moneyText.text = "×" + item.money.ConvertMoney();

    }
}

public struct OffLineEarningItem
{
    public string foodId;

    public int sellCount;

    public float money;

    public OffLineEarningItem(string _foodId, int _sellCount, float _money)
    {
        foodId = _foodId;
        sellCount = _sellCount;
        money = _money;
    }
}



public class OffLineEarnings : UIBase
{
    public Text offLineTime;
    public Transform gridTran;


    public Button directGet;
    public Button watchGet;

    public Text totalMoneyText;
    public Text watchMoneyText;

    /// <summary>
    /// Pre-placed views; list entries beyond this count are not displayed but still add to
    /// totalMoney.
    /// </summary>
    public List<EarningItem> itemList;
    float totalMoney = 0;

    void Start()
    {
        directGet.onClick.AddListener(OnDirectClick);
        watchGet.onClick.AddListener(OnWatchClick);
    }

    public void Init(List<OffLineEarningItem> list)
    {
        // Reset so reopening the popup does not add onto the previous total.
        totalMoney = 0;

        // Every view is hidden first, so views left over from a longer earlier list do not stay
        // visible.
        for (int i = 0; i < itemList.Count; i++)
        {
            itemList[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < list.Count; i++)
        {
            if (i < itemList.Count)
            {
                itemList[i].Init(list[i]);
                itemList[i].gameObject.SetActive(true);
            }
            totalMoney += list[i].money;
        }

        watchMoneyText.text = "+" + totalMoney.ConvertMoney();
        totalMoneyText.text = "×" + totalMoney.ConvertMoney();

        Show();
    }

    void OnDirectClick()
    {
        DirectCallBack();
    }

    void DirectCallBack()
    {
        CSingleton<MainPlayManager>.Instance.AddRew(new RewData(RewType.Gold, totalMoney));

        Hide();
    }

    void OnWatchClick()
    {
        WatchCallBack();


    }

    void WatchCallBack()
    {
        // Grants double the total; with the test list's 5200 this is 10400 gold.
        CSingleton<MainPlayManager>.Instance.AddRew(new RewData(RewType.Gold, totalMoney * 2f));
        Hide();
    }
}
