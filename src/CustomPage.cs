/*
 * Lists customer cards in a scroll content. When its config list is still empty, Show loads the
 * customer config rows and sorts them by Order, then builds one CustomerItem per row, reusing
 * cards that already exist and only refreshing them. ChangeState runs the same pass when the
 * list-change event is broadcast, and Hide refreshes the main customer red point.
 */
using DG.Tweening;
using Spine;
using Spine.Unity;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class CustomPage : UIBase
{
    public CustomerItem itemPrefab;
    public Transform contentTran;

    public Button closeBtn;

    private List<CustomerItem> itemList = new List<CustomerItem>();
    /// <summary>
    /// Filled on the first Show; until then a broadcast to ChangeState loops over nothing and
    /// builds no cards.
    /// </summary>
    private List<EasyExcelGenerated.CustomerConfig> configs = new List<EasyExcelGenerated.CustomerConfig>();
    void Start()
    {
        closeBtn.onClick.AddListener(Hide);
        EventSystem.Register(Const.ChangeCusListPage, ChangeState);
    }

    public override void Show()
    {
        base.Show();
        if(configs.Count == 0)
        {
            configs = StaticData.Instance.GetInfoList< EasyExcelGenerated.CustomerConfig>();
            configs.Sort((c1, c2) => c1.Order.CompareTo(c2.Order));
        }
        for (int i = 0; i < configs.Count; i++)
        {
            // Index i has no card yet when it is past the last one, e.g. 3 cards and i = 3; such a
            // card is created and bound to configs[i] once, and later passes only call UpdateUI on
            // it.
            if (itemList.Count - 1 < i)
            {
                itemList.Add(Instantiate(itemPrefab, contentTran));
                itemList[i].Init(configs[i]);
            }
            else
            {
                itemList[i].UpdateUI();
            }
        }
    }

    public void ChangeState(object o = null)
    {
        for (int i = 0; i < configs.Count; i++)
        {
            if (itemList.Count - 1 < i)
            {
                itemList.Add(Instantiate(itemPrefab, contentTran));
                itemList[i].Init(configs[i]);
            }
            else
            {
                itemList[i].UpdateUI();
            }
        }
    }

    public override void Hide()
    {
        AudioManager.Instance.BtClick();
        base.Hide();
        MainRedPointManager.Instance.RefreshRedPoint(RedPointType.CustomerPage, MainRedPointManager.Instance.CustomerMainRedPoint());
    }
}
