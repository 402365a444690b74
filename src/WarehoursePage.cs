/*
 * Warehouse page that lists every vegetable config in Order sequence and shows the total stored
 * vegetables against the capacity of the current warehouse level. Item views are created the first
 * time they are needed and reused on later Show calls.
 */
using EasyExcelGenerated;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WarehoursePage : UIBase
{
    public Text proText;
    public Image proImage;
    public Text capacityText;

    public Transform contentTran;

    public VegItem itemPrefab;
    public Button closeBtn;
    List<VegConfig> configs = new List<VegConfig>();
    List<VegItem> itemList = new List<VegItem>();

    void Start()
    {
        closeBtn.onClick.AddListener(Hide);
    }

    public override void Show()
    {
        base.Show();
        MonoSingleton<TimerSystem>.Instance.AddTimeTask(() =>
        {
            MonoSingleton<UIGuidePanel>.Instance.TopBtDeal();
        }, 1);
        // Configs are loaded and sorted once, and GetMinCost shares the same cache.
        if (configs.Count == 0)
        {
            configs = StaticData.Instance.GetInfoList<VegConfig>();
            configs.Sort((v1, v2) => { return v1.Order.CompareTo(v2.Order); });
        }
        for (int i = 0; i < configs.Count; i++)
        {
            // The pool grows only when there are more configs than existing items.
            if (itemList.Count - 1 < i)
            {
                VegItem item = Instantiate(itemPrefab, contentTran);
                itemList.Add(item);
            }
            itemList[i].Init(configs[i]);
        }
        int storeLevel = MainPlayManager.playData.equipDic[EquipType.Warehouse].equipId;
        // The warehouse equipId works as a 1-based index: level 3 reads the third EquipConfig
        // entry, and UpPar[1] is used as the capacity.
        float maxCapacity = StaticData.Instance.GetInfoList<EquipConfig>()[storeLevel - 1].UpPar[1];
        float vegNum = 0;
        foreach (var kvp in MainPlayManager.playData.vegDic)
        {
            vegNum += kvp.Value.vegNum;
        }
        capacityText.text = string.Format("{0}个/{1}个", vegNum, maxCapacity);
        // For example, 45 stored out of 60 gives a fill of 0.75 and the text "75%", with the
        // percentage truncated toward zero.
        proImage.fillAmount = vegNum / maxCapacity;
        proText.text = (int)(vegNum / maxCapacity*100) + "%";
        AdControl.Instance.UMTimesSave("storehouse_show", "");
    }

    public override void Hide()
    {
        AudioManager.Instance.BtClick();
        base.Hide();
        MonoSingleton<UIGuidePanel>.Instance.TopBtDeal();
        AdControl.Instance.ShowPicDeal("storehouse_half");
    }

    public float GetMinCost()
    {
        if (configs.Count == 0)
        {
            configs = StaticData.Instance.GetInfoList<VegConfig>();
            configs.Sort((v1, v2) => { return v1.Order.CompareTo(v2.Order); });
        }
        // Returns the PlantCost of the vegetable with the smallest Order value, which is the first
        // entry after sorting.
        return configs[0].PlantCost;
    }
}
