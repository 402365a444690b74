/*
 * A customer's or assistant's bubble. InitData prices the order from the vegetable's level and
 * starts hidden, and ShowPao shows it as a Food or Rest bubble. A click through BClick either
 * feeds, adding the food's level price, or collects; money accumulates until the next InitData
 * resets it. A Rest bubble counts down to the linked assistant's nextStateTime once per second
 * through StartBack, then hides itself.
 */
using UnityEngine;
using UnityEngine.UI;
using EasyExcelGenerated;
using System;
using System.Collections.Generic;
using Tactical.FSM;

public class Bitem : MonoBehaviour
{
    public Button bItemBt;
    public Image pic;
    public CustomerAndFood customer;
    public float money;
    StarTMConfig sConfig;
    public PaoType type;
    public FoodConfig fConfig;
    public VegConfig vConfig;
	public Customer cusSelf;
	public GameObject restBox;
    public Text timeTF;
    int restTime;
    public Assistomer assistomer;

    void Awake()
    {
        
    }
    public void BClick()
    {
        // Rest bubbles only display the countdown and ignore clicks.
        if (type==PaoType.Rest)
        {
            return;
        }
        if (type == PaoType.Food)
        {
            CSingleton<AudioManager>.Instance.BtClick();
            EatFood();
            UIGuidePanel.Instance.TopBtDeal();
        }
        else
        {
            GiveMoney();
        }
    }

    /// <summary>
    /// With nor false, the star tier's StealNum is added to money and the customer is sent off as a
    /// thief; the default path only hides the bubble.
    /// </summary>
    public void GiveMoney(bool nor = true)
    {
        HidePao();
        if (!nor)
        {
            GetLackMon();
            money += sConfig.StealNum;
            cusSelf.OnCustLeaveForSteal();
        }
        Debug.Log("给钱" + money);

    }

    /// <summary>
    /// Takes the last entry whose StarNum is not above the player's stars, which assumes the list
    /// is sorted by StarNum: thresholds 0, 5, 10 with 7 stars pick the 5 entry. Below list[0]'s
    /// threshold, list[0] stays. Needs at least one entry.
    /// </summary>
    public void GetLackMon()
    {
        List<StarTMConfig> list = CSingleton<StaticData>.Instance.GetInfoList<StarTMConfig>();
        sConfig = list[0];
        for (int i = 0; i < list.Count; i++)
        {
            if (MainPlayManager.playData.starNum < list[i].StarNum)
            {
                break;
            }
            sConfig = list[i];
        }
    }

    /// <summary>
    /// 喂食
    /// </summary>
    public void EatFood()
    {
        HidePao();
        // The food must be in foodDic or the indexer throws; the price key joins id and level, so
        // food 3 at level 2 reads "3_2".
        FoodData data = MainPlayManager.playData.foodDic[fConfig.Id];
        money += CSingleton<StaticData>.Instance.GetInfo<UpFoodConfig>(fConfig.Id + "_" + data.level).Price;
    }

    public void BuyVeg()
    {
        HidePao();
        VegData data = MainPlayManager.playData.vegDic[fConfig.VegId];
        money += CSingleton<StaticData>.Instance.GetInfo<UpVegConfig>(fConfig.VegId + "_" + data.level).SellPrice;
    }

    /// <summary>
    /// Diners (Normal) and Veg customers both price the order at the vegetable's SellPrice for its current
    /// level. The bubble starts hidden, with type set to Food.
    /// </summary>
    public void InitData(CustomerAndFood c,CustomerType t)
    {
        customer = c;
        money = 0;
        // Other customer types skip pricing, leaving money at 0 and the previous picture.
        if (t == CustomerType.Normal)
        {
            fConfig = CSingleton<StaticData>.Instance.GetInfo<FoodConfig>(customer.eatFond);
            vConfig = CSingleton<StaticData>.Instance.GetInfo<VegConfig>(fConfig.VegId);
            pic.sprite = CSingleton<AtlasManager>.Instance.GetSprite(AtlasType.Veg, vConfig.VegIcon_img);
            pic.SetNativeSize();
            pic.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
            VegData data = MainPlayManager.playData.vegDic[fConfig.VegId];
            money += CSingleton<StaticData>.Instance.GetInfo<UpVegConfig>(fConfig.VegId + "_" + data.level).SellPrice;
        }
        else if (t == CustomerType.Veg)
        {
            fConfig = CSingleton<StaticData>.Instance.GetInfo<FoodConfig>(customer.eatFond);
            vConfig = CSingleton<StaticData>.Instance.GetInfo<VegConfig>(fConfig.VegId);
            pic.sprite = CSingleton<AtlasManager>.Instance.GetSprite(AtlasType.Veg, vConfig.VegIcon_img);
            pic.SetNativeSize();
            pic.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
            VegData data = MainPlayManager.playData.vegDic[fConfig.VegId];
            money += CSingleton<StaticData>.Instance.GetInfo<UpVegConfig>(fConfig.VegId + "_" + data.level).SellPrice;
        }

        HidePao();
        type = PaoType.Food;
    }

    public void ChangeFood(CustomerAndFood c)
    {
        customer = c;
        // Only fConfig changes; vConfig, the picture and money keep the previous order's values.
        fConfig = CSingleton<StaticData>.Instance.GetInfo<FoodConfig>(customer.eatFond);
        HidePao();
        ShowPao(PaoType.Food);
    }

    public void ShowPao(PaoType t, bool isHide = false)
    {
        // Switched off first so only Rest bubbles show the timer box.
        restBox.SetActive(false);
        if (t == PaoType.Rest)
        {
            restTime = 0;
            restBox.SetActive(true);
            // Duration takes the absolute gap, so a nextStateTime already past counts from the
            // same magnitude; the added second makes a 30-second gap show 31.
            TimeSpan restingTime = new TimeSpan(assistomer.data.nextStateTime.Ticks);
            restingTime = restingTime.Subtract(new TimeSpan(GameClock.GetGameTime.Ticks));
            TimeSpan duration = restingTime.Duration();
            restTime = duration.GetCountSeconds() + 1;
            timeTF.text = (restTime).GetSecondString2();
            // Cancelling first keeps repeated Rest calls from stacking timers.
            CancelInvoke("StartBack");
            InvokeRepeating("StartBack", 1f, 1f);
        }

        type = t;
        gameObject.SetActive(true);
        if (isHide)
        {
            HidePao();
        }
    }

    public void HidePao()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Stops its own repeat once the count reaches zero.
    /// </summary>
    public void StartBack()
    {
        restTime--;
        timeTF.text = (restTime).GetSecondString2();
        if (restTime<=0)
        {
            HidePao();
            CancelInvoke("StartBack");
        }
    }
}
