/*
 * Drives a four-tab management panel for facilities, produce upgrades, dish upgrades and helpers.
 * Each tab button and view is indexed by the integer value of EquipPageType. SwitchPage hides the
 * old tab, rebuilds the chosen tab's rows from config tables and player data, then shows it. Row
 * objects are loaded from Resources prefabs when first needed and reused on later rebuilds. While
 * the panel is shown it listens to four refresh events that Show registers and Hide cancels.
 * ItemLocaltion can open the panel on a tab and scroll to one entry, and records the id that
 * getUpVeg and getUpFood search for.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EquipPage : UIBase
{
    ///UI Refrence
    public Button closeBtn;
    /// <summary>
    /// Tab buttons; the button at index i switches to (EquipPageType)i, and the same index picks
    /// the matching entry of viewArray.
    /// </summary>
    public Button[] pageBtnArray;
    public GameObject[] viewArray;
    public Transform equipCon;
    public Transform vegUpCon;
    public Transform foodUpCon;
    public Transform assistCon;
    public ScrollRect vegPageScroll;
    public ScrollRect foodPageScroll;
    public ScrollRect equipPageScroll;
    public VerticalLayoutGroup vegPageScrollLayout;
    public VerticalLayoutGroup foodPageScrollLayout;
    public VerticalLayoutGroup equipPageScrollLayout;
     
    /// <summary>
    /// True between Show and Hide; ShowEquip and ItemLocaltion check it so the panel is not shown a
    /// second time.
    /// </summary>
    bool pageShow;

    /// <summary>
    /// Detail config Type values grouped by MainType; InitEquipPage fills it on its first call and
    /// reuses it afterwards.
    /// </summary>
    public Dictionary<EquipUiType, List<int>> eDic = new Dictionary<EquipUiType, List<int>>(); //装备类型
    /// <summary>
    /// Tab in view; None means no tab is selected yet, so SwitchPage has nothing to deselect.
    /// </summary>
    EquipPageType currentPage = EquipPageType.None; //当前界面
    /// <summary>
    /// Pooled rows per tab: each Init method appends new instances only when its list is shorter
    /// than the config list, and reinitializes the existing ones otherwise.
    /// </summary>
    List<EquipTab> equipTabList = new List<EquipTab>(); //装备Tab
    public List<VegUpItem> vegUpItemList = new List<VegUpItem>(); //果蔬Tab
    public List<FoodUpItem> foodUpItemList = new List<FoodUpItem>(); //食物Tab
    List<AssistUiItem> assistItemList = new List<AssistUiItem>(); //助手Tab

    /// <summary>
    /// Per tab, maps an item id to its row index in the Order-sorted list; ItemLocaltion turns that
    /// index into a scroll offset.
    /// </summary>
    public Dictionary<EquipPageType, Dictionary<string, int>> itemTranIndexDic = new Dictionary<EquipPageType, Dictionary<string, int>>(); //物品Tran-Id字典

    /// <summary>
    /// Maps each facility type to its tab's transform, which WaitItemLocaltion reads to scroll to
    /// that tab.
    /// </summary>
    public Dictionary<EquipType,Transform> equipTranIndexDic = new Dictionary<EquipType, Transform>(); //装备Tran-Id字典

    /// <summary>
    /// Id of the last produce or dish row located by ItemLocaltion; getUpVeg and getUpFood look for
    /// the row with this id.
    /// </summary>
    string upId = "";
    void Awake()
    {
        for (int i = 0; i < pageBtnArray.Length; i++)
        {
            // Copies the loop index because a for-loop variable is shared by every closure;
            // without the copy every listener would see the final value of i.
            int _i = i;
            pageBtnArray[i].onClick.AddListener(()=> SwitchPage((EquipPageType)_i));
        }
        closeBtn.onClick.AddListener(Hide);

        // Registered once for the panel's lifetime, unlike the events in Show, so produce and dish
        // rows are rebuilt on RefreshData even while the panel is hidden.
        EventSystem.Register(EventEnum.RefreshData, o => {            
            InitVegPage();
            InitFoodPage();
            });
    }


    /// <summary>
    /// 显示果蔬管理
    /// </summary>
    public void ShowFood()
    {
        // Clears selection marks and views on all four tabs directly, since SwitchPage only
        // deselects currentPage; Show then selects VegType.
        for (int i = 0; i < 4; i++)
        {
            pageBtnArray[i].transform.Find("Selected").gameObject.SetActive(value: false);
            viewArray[i].SetActive(value: false);
        }
        currentPage = EquipPageType.VegType;
        Show();
    }
    /// <summary>
    /// 显示设施市场
    /// </summary>
    public void ShowEquip()
    {
        // Returns early when already shown, so a visible panel keeps its current tab.
        if (pageShow)
            return;
        for (int i = 0; i < 4; i++)
        {
            pageBtnArray[i].transform.Find("Selected").gameObject.SetActive(value: false);
            viewArray[i].SetActive(value: false);
        }
        currentPage = EquipPageType.EquipType;
        Show();
    }
    public override void Show()
    {
        base.Show();
        RefreshRed();
        // SwitchPage both rebuilds and selects currentPage; with None it rebuilds all four tabs
        // and lands on the facility tab.
        SwitchPage(currentPage);
        // Each listener added here is matched by a Cancel call in Hide.
        EventSystem.Register(EventEnum.PageRefresh, RefreshCurrPage);
        EventSystem.Register(EventEnum.AllPageRefresh, RefreshAllPage);
        EventSystem.Register(EventEnum.VegNumRefreshData, RefreshVegNumPage);
        EventSystem.Register(EventEnum.PageRefreshByType, RefreshPageByType);
        pageShow=true;
        AdControl.Instance.UMTimesSave("cdgl_show");
    }

    public override void Hide()
    {
        EventSystem.Cancel(EventEnum.PageRefresh, RefreshCurrPage);
        EventSystem.Cancel(EventEnum.AllPageRefresh, RefreshAllPage);
        EventSystem.Cancel(EventEnum.VegNumRefreshData, RefreshVegNumPage);
        EventSystem.Cancel(EventEnum.PageRefreshByType, RefreshPageByType);
        // Updates the main-screen red point from the facility state before the panel closes.
        MainRedPointManager.Instance.RefreshRedPoint(RedPointType.EquipPage, MainRedPointManager.Instance.EquipManagerRedPoint());
        base.Hide();
        AudioManager.Instance.BtClick();
        pageShow = false;
        MonoSingleton<UIGuidePanel>.Instance.TopBtDeal();
        // While the guide is still running, two one-shot timers are scheduled: the guide callback
        // 0.2 seconds out and a top-button refresh 1.5 seconds out.
        if (GuideCtro.guideData.isGuided == false)
        {
            MonoSingleton<TimerSystem>.Instance.AddTimeTask(() =>
            {
                MonoSingleton<UIGuidePanel>.Instance.RunCallBack();
                }, 0.2F, 1, false, PETimeUnity.Second);
            MonoSingleton<TimerSystem>.Instance.AddTimeTask(() =>
            {
                MonoSingleton<UIGuidePanel>.Instance.TopBtDeal();
            }, 1.5F, 1, false, PETimeUnity.Second);
        }
        // Once the guide is finished, a pending produce or dish upgrade hint is cleared so it does
        // not stay active after closing.
        if(GuideCtro.guideData.isGuided == true)
        {
            if (MonoSingleton<UIGuidePanel>.Instance.curWeak == WeakType.UpVeg || MonoSingleton<UIGuidePanel>.Instance.curWeak == WeakType.UpFood)
            {
                MonoSingleton<UIGuidePanel>.Instance.curWeak = WeakType.None;
            }
        }
        AdControl.Instance.ShowPicDeal("cdgl_half");
    }
    /// <summary>
    /// 刷新小红点
    /// </summary>
    public void RefreshRed()
    {
        // Indices 0 to 2 are the facility, produce and dish tabs; the helper tab's red point is
        // set only by InitAssistPage.
        pageBtnArray[0].transform.Find("Red").gameObject.SetActive(MainRedPointManager.Instance.EquipManagerRedPoint());
        pageBtnArray[1].transform.Find("Red").gameObject.SetActive(MainRedPointManager.Instance.UpVegRedPoint());
        pageBtnArray[2].transform.Find("Red").gameObject.SetActive(MainRedPointManager.Instance.UpFoodRedPoint());
    }

    /// <summary>
    /// 初始化装备页面
    /// </summary>
    void InitEquipPage()
    {
        // Builds the grouping on the first call only. Example: rows (MainType 1, Type 4), (1, 7),
        // (2, 3) give {1: [4, 7], 2: [3]}, keeping table order.
        if (eDic.Count == 0)
        {
            List<EasyExcelGenerated.DetailListConfig> detailConfigs = StaticData.Instance.GetInfoList<EasyExcelGenerated.DetailListConfig>();
            for (int i = 0; i < detailConfigs.Count; i++)
            {
                if(!eDic.ContainsKey((EquipUiType)detailConfigs[i].MainType))
                {
                    List<int> mList = new List<int>();
                    mList.Add(detailConfigs[i].Type);
                    eDic.Add((EquipUiType)detailConfigs[i].MainType,mList);
                }
                else
                {
                    eDic[(EquipUiType)detailConfigs[i].MainType].Add(detailConfigs[i].Type);
                }
            }
        }

        // Requires at least one config row whose MainType casts to EquipUiType.Equip, otherwise
        // this lookup throws.
        List<int> equipTypes = eDic[EquipUiType.Equip];
        var red = false;
        for (int i = 0; i < equipTypes.Count; i++)
        {
            // True when i >= Count: with 3 pooled tabs and 5 types, tabs 3 and 4 are instantiated
            // and tabs 0 to 2 are only reinitialized.
            if (equipTabList.Count - 1 < i)
            {
                var menuObj = Resources.Load<EquipTab>("Prefabs/UI/EquipTab");
                var menu = Instantiate(menuObj, equipCon);
                equipTabList.Add(menu);
            }
            // Init returns true when an item in the tab can be bought now; a single such tab
            // lights the facility tab's red point.
            if (equipTabList[i].Init((EquipType)equipTypes[i]))
            {
                red = true;
            }
            equipTranIndexDic[(EquipType)equipTypes[i]] = equipTabList[i].transform;
        }

        pageBtnArray[0].transform.Find("Red").gameObject.SetActive(red);
    }

    /// <summary>
    /// 初始化果蔬页面
    /// </summary>
    void InitVegPage()
    {
        List<EasyExcelGenerated.VegConfig> vegList = StaticData.Instance.GetInfoList<EasyExcelGenerated.VegConfig>();
        // Sorting by Order makes row i match index i in itemTranIndexDic, which ItemLocaltion
        // relies on for the scroll offset.
        vegList.Sort((p1, p2) => p1.Order.CompareTo(p2.Order));

        if (!itemTranIndexDic.ContainsKey(EquipPageType.VegType))
        {
            itemTranIndexDic[EquipPageType.VegType] = new Dictionary<string, int>();
        }
        for (int i = 0; i < vegList.Count; i++)
        {
            if (vegUpItemList.Count - 1 < i)
            {
                var menuObj = Resources.Load<VegUpItem>("Prefabs/UI/VegUpItem");
                var menu = Instantiate(menuObj, vegUpCon);
                vegUpItemList.Add(menu);
            }
            // Each config id must exist in playData.vegDic or the lookup throws.
            vegUpItemList[i].Init(MainPlayManager.playData.vegDic[vegList[i].Id]);

            itemTranIndexDic[EquipPageType.VegType][vegList[i].Id] = i;
        }
        pageBtnArray[1].transform.Find("Red").gameObject.SetActive(MainRedPointManager.Instance.UpVegRedPoint());
    }

    /// <summary>
    /// 初始化食物页面
    /// </summary>
    void InitFoodPage()
    {
        List<EasyExcelGenerated.FoodConfig> foodList = StaticData.Instance.GetInfoList<EasyExcelGenerated.FoodConfig>();
        foodList.Sort((p1, p2) => p1.Order.CompareTo(p2.Order));

        if (!itemTranIndexDic.ContainsKey(EquipPageType.FoodType))
        {
            itemTranIndexDic[EquipPageType.FoodType] = new Dictionary<string, int>();
        }

        // Same pooling and id-to-index mapping as InitVegPage, against playData.foodDic.
        for (int i = 0; i < foodList.Count; i++)
        {
            if (foodUpItemList.Count - 1 < i)
            {
                var menuObj = Resources.Load<FoodUpItem>("Prefabs/UI/FoodUpItem");
                var menu = Instantiate(menuObj, foodUpCon);
                foodUpItemList.Add(menu);
            }
            foodUpItemList[i].Init(MainPlayManager.playData.foodDic[foodList[i].Id]);

            itemTranIndexDic[EquipPageType.FoodType][foodList[i].Id] = i;
        }


        pageBtnArray[2].transform.Find("Red").gameObject.SetActive(MainRedPointManager.Instance.UpFoodRedPoint());
    }
    /// <summary>
    /// 初始化助手页面
    /// </summary>
    void InitAssistPage()
    {
        // Config order is used as is; this tab is not sorted and keeps no id-to-index map.
        List<EasyExcelGenerated.AssistantConfig> asList = StaticData.Instance.GetInfoList<EasyExcelGenerated.AssistantConfig>();

        var red = false;
        for (int i = 0; i < asList.Count; i++)
        {
            if (assistItemList.Count - 1 < i)
            {
                var menuObj = Resources.Load<AssistUiItem>("Prefabs/UI/AssistUiItem");
                var menu = Instantiate(menuObj, assistCon);
                assistItemList.Add(menu);
            }
            // The helper tab turns red when any row's Init returns true.
            if (assistItemList[i].Init(MainPlayManager.playData.assistDic[asList[i].Id]))
                red = true;
        }
        pageBtnArray[3].transform.Find("Red").gameObject.SetActive(red);
    }

    /// <summary>
    /// 切换子页面
    /// </summary>
    /// <param name="page"></param>
    void SwitchPage(EquipPageType page)
    {
        // Deselects the previous tab's button and hides its view; skipped on the first switch,
        // when nothing is selected.
        if (currentPage != EquipPageType.None)
        {
            pageBtnArray[(int)currentPage].transform.Find("Selected").gameObject.SetActive(false);
            viewArray[(int)currentPage].SetActive(false);
        }
        currentPage = page;
        AudioManager.Instance.BtClick();
        switch (page)
        {
            // None rebuilds every tab, then lands on the facility tab.
            case EquipPageType.None:
                InitEquipPage();
                InitVegPage(); 
                InitFoodPage();
                InitAssistPage();
                currentPage = EquipPageType.EquipType;
                break;
            case EquipPageType.EquipType:
                InitEquipPage();
                break;
            case EquipPageType.VegType:
                InitVegPage();
                break;
            case EquipPageType.FoodType:
                InitFoodPage();
                break;
            case EquipPageType.AssistType:
                InitAssistPage();
                break;
        }
        // Uses currentPage rather than page, so the None case selects the facility tab it fell
        // back to.
        pageBtnArray[(int)currentPage].transform.Find("Selected").gameObject.SetActive(true);
        viewArray[(int)currentPage].SetActive(true);
    }

    void RefreshCurrPage(object o=null)
    {
        // Running SwitchPage on the tab already in view rebuilds it in place.
        SwitchPage(currentPage);
    }

    void RefreshVegNumPage(object o = null)
    {
        InitVegPage();
        InitFoodPage();
    }

    void RefreshPageByType(object o)
    {
        // o must be a boxed EquipPageType; other tabs are rebuilt only when they are next switched
        // to.
        if (currentPage == (EquipPageType)o)
            SwitchPage((EquipPageType)o);
    }
    void RefreshAllPage(object o = null)
    {           
        // Forces a rebuild of every tab, then goes back to the tab in view; the loop below changes
        // nothing.
        EquipPageType page = currentPage;
        SwitchPage(EquipPageType.None);
        SwitchPage(page);
        for (int i = 0; i < pageBtnArray.Length; i++)
        {
            if (pageBtnArray[i].transform.Find("Red").gameObject.activeSelf)
            {
                break;
            }
        }
        
    }
    /// <summary>
    /// Opens the panel if needed, switches to pageType, then scrolls so the entry with the given id
    /// sits at the top of its list.
    /// </summary>
    public void ItemLocaltion(EquipPageType pageType,string id)
    {
        if (pageShow==false)
        {
            Show();
        }
        if(currentPage!=pageType)
        {
            SwitchPage(pageType);
        }
        if(pageType==EquipPageType.VegType)
        {
            upId = id;
            // The offset is row height plus spacing, times the index; for example, height 200,
            // spacing 20 and index 3 give 660. The height is read from the prefab, so every row is
            // taken to be that tall.
            var tranIndex = (float)itemTranIndexDic[pageType][id];
            var itemHeigh = Resources.Load<Transform>("Prefabs/UI/VegUpItem").GetRectTransform().sizeDelta.y;
            vegPageScroll.content.anchoredPosition = new Vector2(0, (itemHeigh + vegPageScrollLayout.spacing) * tranIndex);
        }
        else if(pageType==EquipPageType.FoodType)
        {
            upId = id;
            var tranIndex = itemTranIndexDic[pageType][id];
            var itemHeigh = Resources.Load<Transform>("Prefabs/UI/FoodUpItem").GetRectTransform().sizeDelta.y;
            foodPageScroll.content.anchoredPosition = new Vector2(0, (itemHeigh + foodPageScrollLayout.spacing) * tranIndex);
        }
        else if(pageType==EquipPageType.EquipType)
        {
            // A facility id maps to its type through EquipConfig, and the view scrolls to that
            // type's tab rather than to the item itself.
            var equipId = id.TryParseInt();
            var equipConfig = StaticData.Instance.GetInfo<EasyExcelGenerated.EquipConfig>(equipId);
            var tran = equipTranIndexDic[(EquipType)equipConfig.EquipType];
            // Deferred by a frame task, so the tab's localPosition is read after this call (which
            // may have just rebuilt the tabs) rather than during it.
            MonoSingleton<TimerSystem>.Instance.AddFrameTask(()=> WaitItemLocaltion(tran), 2, 1, PETimeUnity.Second);
        }
    }
    void WaitItemLocaltion(Transform tran)
    {
        // Rows in a top-down vertical layout have negative local y; negating it and subtracting
        // the top padding brings the tab to the top. For example, y -850 with padding 30 gives
        // 820.
        equipPageScroll.content.anchoredPosition = new Vector2(0, -tran.localPosition.y- equipPageScrollLayout.padding.top);
    }

    public Transform getUpVeg()
    {
        // Returns the upgrade button of the row whose id matches upId, or null when no row
        // matches.
        for(int i=0;i<vegUpItemList.Count;i++)
        {
            if(vegUpItemList[i].data.vegId==upId)
            {
                return vegUpItemList[i].upLevelBtn.transform;
            }
        }
        return null;
    }
    public Transform getUpFood()
    {
        for (int i = 0; i < foodUpItemList.Count; i++)
        {
            if (foodUpItemList[i].data.foodId == upId)
            {
                return foodUpItemList[i].upLevelBtn.transform;
            }
        }
        return null;
    }

    /// <summary>
    /// Public rebuild of the produce and dish rows, the same work as the VegNumRefreshData handler.
    /// </summary>
    public void RefreshPage()
    {
        InitVegPage();
        InitFoodPage();
    }


}
