/*
 * Drives one vegetable plot's UI through its states: locked (and extendable if it is next in
 * line), empty, holding a stand red packet, growing, and ripe. Init is the single renderer. It
 * reads VegPlotData, clears the click handlers it owns, and picks which images and buttons to
 * show. Planting, speeding up, picking, extending and claiming the red packet each change the
 * data, save MainPlayManager.playData and then call Init again through RefreshUI. Growth is
 * animated by a DOTween tween that counts residueTime down to zero, and its completion re-runs
 * Init so the ripe state appears.
 */
using DG.Tweening;
using EasyExcelGenerated;
using System;
using UnityEngine;
using UnityEngine.UI;

public class VegPlotScript : EquipBase
{
    /// <summary> 种植下标 </summary>
    public int vegPlotIndex;
    /// <summary> 种植按键 </summary>
    public Button plotBtn;
    /// <summary> 收获按键 </summary>
    public Button pickBtn;
    /// <summary> 种植背景图片 </summary>
    public Image plotImage;
    /// <summary> 消耗解锁图片 </summary>
    public Image lockImage;
    /// <summary> 扩建图片 </summary>
    public Image extendImage;
    /// <summary> 上中种植提示图片 </summary>
    public Image plantImage;
    /// <summary> 种植按键 </summary>
    public Button plantBtn;
    /// <summary> 种植提示界面 </summary>
    public Image vegImage;
    /// <summary> 种植提示界面 </summary>
    public Transform vegTran;
    /// <summary> 上中种植时的加速/可收获图片 </summary>
    public Image pickImage;
    /// <summary> 蔬菜图片 </summary>
    public Image iconImage;
    /// <summary> 进度条 </summary>
    public Image proImage;
    /// <summary> 时间 </summary>
    public Text timeText;
    /// <summary> 加速 </summary>
    public Image speedImage;
    /// <summary> 加速 </summary>
    public Button speedBtn;
    /// <summary> 数据 </summary>
    public VegPlotData data;
    /// <summary> 正在生长-定时使用 </summary>
    private bool isGrowUp;
    /// <summary> 是否正在生长 </summary>
    public bool IsGrowUp
    {
        get
        {
            return isGrowUp;
        }
    }
    public Button standRed;
    private void Start()
    {
        // Init removes every plotBtn listener, so any Init that runs after Start drops this
        // EquipClick handler; plantBtn and standRed are wired only here and Init never clears
        // them.
        plotBtn.onClick.AddListener(EquipClick);
        plantBtn.onClick.AddListener(OnPlantClick);
        // On the red page's callback the pending red packet is consumed: isRed is cleared,
        // standNum (raised in OnPickClick) goes down by one, progress is saved and the plot
        // re-renders as empty.
        standRed.onClick.AddListener(() => { UIManager.Instance.GetBase<RedPage>().StandOpenRed(RedIn.Stand,() => { data.isRed = false; MainPlayManager.playData.standNum--; MainPlayManager.SavePlayData(); Init(data); }); });
    }
    /// <summary> 点击设备 </summary>
    public void EquipClick()
    {

    }
    /// <summary> 点击种植框（需设备id） </summary>
    public void Init(VegPlotData d)
    {
        data = d;
        isLock = data.isLock;
        // Listeners are removed before state-specific ones are re-added so repeated Init calls
        // never stack duplicate handlers.
        plotBtn.onClick.RemoveAllListeners();
        pickBtn.onClick.RemoveAllListeners();
        speedBtn.onClick.RemoveAllListeners();
        // isGrowUp is reset here and becomes true only once a countdown tween has been started
        // below.
        isGrowUp = false;
        par.gameObject.SetActive(false);
        js.gameObject.SetActive(false);
        zz.gameObject.SetActive(false);
        standRed.gameObject.SetActive(false);
        // equipConfig is only reloaded for a nonzero equipId; with 0 it keeps its previous value,
        // which the unlocked path below reads.
        if (d.equipId != 0)
        {
            equipConfig = CSingleton<StaticData>.Instance.GetInfo<EquipConfig>(d.equipId);
        }
        if (isLock)
        {
            lockImage.gameObject.SetActive(true);
            vegTran.gameObject.SetActive(false);
            plantImage.gameObject.SetActive(false);
            // Only the plot whose index equals playData.lockPlotIndex gets the extend image and
            // handler, so locked plots open one at a time; ExtendCallback advances that index.
            if (vegPlotIndex == MainPlayManager.playData.lockPlotIndex)
            {
                extendImage.gameObject.SetActive(true);
                plotBtn.onClick.AddListener(OnExtendClick);
            }
            else
            {
                extendImage.gameObject.SetActive(false);
            }
            return;
        }
        plotImage.sprite = CSingleton<AtlasManager>.Instance.GetSprite(AtlasType.Equip, equipConfig.DetailIcon);
        plotImage.SetNativeSize();
        lockImage.gameObject.SetActive(false);
        extendImage.gameObject.SetActive(false);
        if (!data.isPlant)
        {
            // A pending stand red packet replaces the plant prompt until it is claimed through
            // standRed.
            if (data.isRed)
            {
                plantImage.gameObject.SetActive(false);
                vegTran.gameObject.SetActive(false);
                standRed.gameObject.SetActive(true);
                return;
            }

            plantImage.gameObject.SetActive(true);
            vegTran.gameObject.SetActive(false);
            plotBtn.onClick.AddListener(OnPlantClick);
            return;
        }
        iconImage.sprite = CSingleton<AtlasManager>.Instance.GetSprite(AtlasType.Veg, data.vegConfig.VegIcon_img);
        iconImage.SetNativeSize();
        plantImage.gameObject.SetActive(false);
        vegTran.gameObject.SetActive(true);
        vegImage.gameObject.SetActive(false);
        long nowTimestamp = Helper.GetNowTimestamp();
        // Remaining grow time, treated as seconds to match MatureTime: pickTime 90 s ahead gives
        // 90 and the growing branch, while a pickTime already passed gives zero or less and the
        // ripe branch.
        int dtime = (int)(Helper.GetTimestampByTimeDate(data.pickTime) - nowTimestamp);
        timeText.color = new Color(1, 1, 1, 1);
        if (dtime > 0)
        {
            pickImage.gameObject.SetActive(false);
            speedImage.gameObject.SetActive(true);
            speedBtn.onClick.AddListener(OnSpeedClick);
            residueTime = dtime;
            float pro = 0;
            int index = 0;
            int oldIndex = 0;
            //接口DOTween任务
            if (proTweener != null)
            {
                proTweener.Kill();
            }
            //动画
            proTweener = DOTween.To(() => residueTime, value =>
            {
                residueTime = value;
                pro = 1 - (residueTime / data.vegConfig.MatureTime);
                index = CalculateProIndex(pro);
                vegImage.sprite = CSingleton<AtlasManager>.Instance.GetSprite(AtlasType.Veg, data.vegConfig.ImgPro[index]);
                vegImage.SetNativeSize();
                vegImage.gameObject.SetActive(true);
                // The first growth stage sprite sits at y -145, every later stage at -173.
                if (index == 0) vegImage.transform.GetRectTransform().anchoredPosition = new Vector2(0, -145);
                else vegImage.transform.GetRectTransform().anchoredPosition = new Vector2(0, -173);
                // The change particles play only when the stage index moves, not on every tween
                // update.
                if (oldIndex != index)
                {
                    change.Play();
                }
                oldIndex = index;
                timeText.text = Helper.FormatCDTime(residueTime, "小时-分-秒");
                // Integer division: 3600 or more seconds left gives at least 1 and the smaller
                // font 16, while 3599 gives 0 and font 20.
                if (residueTime / 3600 > 0)
                {
                    timeText.fontSize = 16;
                }
                else
                {
                    timeText.fontSize = 20;
                }
                proImage.fillAmount = pro;
            }, 0, dtime).SetEase(Ease.Linear).OnComplete(() =>
            {
                // When the countdown ends Init runs again; by then pickTime has normally passed,
                // so the ripe branch is shown.
                Init(data);
            });
            isGrowUp = true;
        }
        else
        {
            // Ripe state: final sprite, pick handler, full bar and the ripe particles.
            change.Play();
            pickImage.gameObject.SetActive(true);
            speedImage.gameObject.SetActive(false);
            vegImage.gameObject.SetActive(true);
            pickBtn.onClick.AddListener(OnPickClick);
            vegImage.sprite = CSingleton<AtlasManager>.Instance.GetSprite(AtlasType.Veg, data.vegConfig.LastImg);
            vegImage.SetNativeSize();
            vegImage.transform.GetRectTransform().anchoredPosition = new Vector2(0, -173);
            timeText.text = "可收获";
            timeText.fontSize = 20;
            proImage.fillAmount = 1;
            par.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Returns the first index whose MaturePro threshold is at least pro, and 0 if none matches or
    /// the array is empty; with thresholds {0.3, 0.6, 1}, pro 0.5 gives 1 and pro 1.2 gives 0.
    /// </summary>
    private int CalculateProIndex(float pro)
    {
        for (int i = 0; i < data.vegConfig.MaturePro.Length; i++)
        {
            if (pro <= data.vegConfig.MaturePro[i])
            {   //取Id不取下标，因为无论播放还是显示都得+1
                return i;
            }
        }
        return 0;
    }

    /// <summary> 扩建开垦事件 </summary>
    private void OnExtendClick()
    {
        CSingleton<AudioManager>.Instance.BtClick();
        // Opens the unlock tip for this plot and marks it as the selected plot in GameManager.
        UIManager.Instance.GetBase<LockTipPage>().InitData(data);
        CSingleton<GameManager>.Instance.SelectVegPlot(equipType);
    }
    /// <summary> 扩建开垦回调 </summary>
    public void ExtendCallback()
    {
        // Unlocks the plot with the first config listed for its equip type, then advances
        // lockPlotIndex so the next plot becomes extendable, and saves.
        data.isLock = false;
        data.equipId = CSingleton<StaticData>.Instance.equipTypeDic[(int)equipType][0].Id;
        MainPlayManager.playData.plotDic[equipType] = data;
        MainPlayManager.playData.lockPlotIndex += 1;
        MainPlayManager.SavePlayData();
        // The next plot is the following EquipType value; it is refreshed so that it now shows the
        // extend image.
        EquipType nextEquipType = equipType + 1;
        if(nextEquipType.ToString().Contains("Veg"))
        {
            ((VegPlotScript)CSingleton<GameManager>.Instance.equipDic[nextEquipType]).RefreshUI();
        }
        else if (equipType.ToString()== EquipType.Veg9.ToString())
        {
            // When this plot is Veg9 and the following enum value is not a Veg one, Veg10 is
            // refreshed explicitly and the veg pages are told to refresh.
            nextEquipType = EquipType.Veg10;
            ((VegPlotScript)CSingleton<GameManager>.Instance.equipDic[nextEquipType]).RefreshUI();
            //刷新菜架界面
            EventSystem.Broadcast(EVENT_TYPE.ON_REFRESH_VEGPAGE);
            EventSystem.Broadcast(EVENT_TYPE.ON_REFRESH_VEGSPAGE);
        }
        RefreshUI();
    }
    /// <summary> 点击种植按键（打开） </summary>
    public void OnPlantClick()
    {
        Debug.Log("-OnPlantClick");
        CSingleton<AudioManager>.Instance.BtClick();
        // RunGuide fires a pending guide step only once the guide is finished.
        RunGuide();
        UIManager.Instance.Show<VegSeedPage>();
        // Records this plot as selected in GameManager while the seed page is used.
        CSingleton<GameManager>.Instance.SelectVegPlot(equipType);
        MonoSingleton<UIGuidePanel>.Instance.TopBtDeal();

        if (!GuideCtro.guideData.isGuided)
        {
            // During the unfinished guide SpeedCallback is queued on UIGuidePanel;
            // VegSeedItem.OnItemBtnClick calls RunCallBack one second after a seed is chosen in
            // that state.
            MonoSingleton<UIGuidePanel>.Instance.AddCallBack(SpeedCallback);
        }
    }
    /// <summary> 种植回调 </summary>
    public void PlantCallback(VegConfig config)
    {
        // Plays the planting animation first; the data only changes after the one-second timer
        // below.
        zz.gameObject.SetActive(true);
        zz.SetBool("play", true);
        plantBtn.gameObject.SetActive(false);
        //等1秒
        MonoSingleton<TimerSystem>.Instance.AddTimeTask(() =>
        {
            zz.gameObject.SetActive(false);
            //修改此设备数据
            data.vegConfig = config;
            // pickTime is game time plus MatureTime seconds, which Init turns back into the
            // remaining countdown.
            data.pickTime = GameClock.GetGameTime.AddSeconds(data.vegConfig.MatureTime);
            data.isPlant = true;
            MainPlayManager.playData.plotDic[equipType] = data;
            MainPlayManager.SavePlayData();
            RefreshUI();
        }, 1);
    }
    /// <summary> 点击收获 </summary>
    private void OnPickClick()
    {
        CSingleton<AudioManager>.Instance.BtClick();
        // The warehouse equipId is used as a 1-based index into the EquipConfig list, and UpPar[1]
        // of that entry is the capacity.
        int warehouseLv = MainPlayManager.playData.equipDic[EquipType.Warehouse].equipId;
        float warehouseMax = CSingleton<StaticData>.Instance.GetInfoList<EquipConfig>()[warehouseLv - 1].UpPar[1];
        float nowCount = 0;

        foreach (var item in MainPlayManager.playData.vegDic)
        {
            nowCount += item.Value.vegNum;
        }
        float pickCount = GetPickCount();
        // Capacity check against the total of every stored vegetable: capacity 100, stored 95 and
        // a pick of 6 leaves room 5, so the "warehouse full" tip and an analytics event follow
        // instead of a harvest.
        if (warehouseMax - nowCount >= pickCount)
        {
            //计算蔬菜红包-摆摊
            if (MainPlayManager.playData.standNum < CSingleton<StaticData>.Instance.GetGlobal("MAX_STAND_RED")[0])
            {
                MainPlayManager.playData.getVegTimes += 1;
                if (MainPlayManager.playData.getVegTimes >= CSingleton<StaticData>.Instance.GetGlobal("STAND_RED_NUM")[0])
                {
                    MainPlayManager.playData.getVegTimes = 0;
                    MainPlayManager.playData.standNum += 1;
                    data.isRed = true;
                }
            }
            
            //活动任务
            CSingleton<DayTaskAchiCtro>.Instance.AddDayTaskSave(DayTaskAndAchiType.ChasingThief,1);
            // isRed is set before PickCallback so that its save and refresh already include the
            // red state.
            PickCallback(pickCount);
            RunGuide();
            par.gameObject.SetActive(false);
        }
        else
        {
            TipScript.mThis.ShowTip("仓库容量不足");
            Util.Singleton<AdControl>.Instance.UMDaySave("storehouse_lack", MainPlayManager.playData.equipDic[EquipType.Warehouse].equipId + "");
        }

        MonoSingleton<UIGuidePanel>.Instance.TopBtDeal();
    }
    /// <summary> 获取收获数量 </summary>
    private float GetPickCount()
    {
        // Yield is ReceiveGood × upgrade multiplier (found by key "Id_level", otherwise 1) × plot
        // yield (UpPar[1]/100 when UpKey contains VegPlotYield); 10 × 1.2 × 150/100 = 18.
        float count = data.vegConfig.ReceiveGood;
        float pro = 1;
        string key = $"{data.vegConfig.Id}_{MainPlayManager.playData.vegDic[data.vegConfig.Id].level}";
        if (CSingleton<StaticData>.Instance.upVegConfigDic.ContainsKey(key))
        {
            pro = CSingleton<StaticData>.Instance.upVegConfigDic[key].UpPro;
        }

        float plotYieldPro = 1;
        for (int i = 0; i < equipConfig.UpKey.Length; i++)
        {
            if (equipConfig.UpKey[i] == (int)LockUpType.VegPlotYield)
            {
                plotYieldPro = equipConfig.UpPar[1] / 100f;
                break;
            }
        }

        return count * pro * plotYieldPro;
    }
    /// <summary> 收获回调--播放动画界面，收获数量自动增加，结束动画 </summary>
    private void PickCallback(float count)
    {
        // While GameManager allows it, a veg red packet is shown and the flag is spent; otherwise
        // the harvest flies to its target as a reward animation.
        if (CSingleton<GameManager>.Instance.canRed)
        {
            UIManager.Instance.GetBase<RedPage>().ShowRed(RedIn.Veg, MainPlayManager.playData.vegDic[data.vegConfig.Id]);
            CSingleton<GameManager>.Instance.canRed = false;
            CSingleton<GameManager>.Instance.CanRedDeal();
        }
        else
        {
            FlowScript.mThis.GloadGold(pickBtn.transform, new RewData(RewType.Veg, 0), 3, 0.5f, CSingleton<StaticData>.Instance.GetInfo<VegConfig>(data.vegConfig.Id));
        }
        MainPlayManager.playData.vegDic[data.vegConfig.Id].vegNum += count;
        //大转盘、升级任务和成就
        CSingleton<RunLightCtro>.Instance.AddVeg(data.vegConfig.Id);
        //升级任务和成就
        CSingleton<TaskCtro>.Instance.AddMainTaskTimes(TaskType.GetVeg, 1, data.vegConfig.Id.TryParseInt());

        // Clearing isPlant and refreshing returns the plot to its empty state, or to the red
        // packet state set in OnPickClick.
        data.isPlant = false;
        MainPlayManager.playData.plotDic[equipType] = data;
        MainPlayManager.SavePlayData();
        RefreshUI();
    }

    /// <summary> 点击加速 </summary>
    private void OnSpeedClick()
    {
        CSingleton<AudioManager>.Instance.BtClick();
        // With no water uses left, the tip popup offers the speed-up with SpeedCallback as its
        // result; otherwise GameManager's scarecrow handler runs.
        if (MainPlayManager.playData.waterTimes <= 0)
            UIManager.Instance.GetBase<TipsPopUp>().OpenOneSpeedUPTips(SpeedCallback);
        else
        {
            CSingleton<GameManager>.Instance.OnScarecrowBtnClick();
        }
    }
    /// <summary> 速成回调--1、3、2秒后转变图片 </summary>
    public void SpeedCallback()
    {
        // Plays the speed-up animation, then after 1.1 s replaces the countdown with a fixed
        // 3-second ripening tween.
        speedImage.gameObject.SetActive(false);
        js.gameObject.SetActive(true);
        js.SetBool("play", true);
        //等1秒
        MonoSingleton<TimerSystem>.Instance.AddTimeTask(() =>
        {
            js.gameObject.SetActive(false);
            //修改此设备数据
            if (proTweener != null)
            {
                proTweener.Kill();
            }
            float ripeTime = 3;
            float time = 0;
            int step = 1;
            int index = 0;
            int oldIndex = 0;
            timeText.text = "加速中";
            timeText.color = new Color(1, 1, 1, 1);
            par.gameObject.SetActive(true);
            proTweener = DOTween.To(() => time, value =>
            {
                time = value;
                // time runs from 0 to 3, and each time it passes a tenth of ripeTime (0.3, 0.6, …)
                // one step advances; only one step advances per update, so a slow frame catches up
                // over later updates.
                if (time >= ripeTime / 10 * step)
                {
                    // Progress never goes backwards: with a bar at 0.45, steps 1 to 4 keep 0.45
                    // and step 5 raises it to 0.5.
                    float pro = Mathf.Max((ripeTime / 10 * step) / ripeTime, proImage.fillAmount);
                    proImage.fillAmount = pro;
                    index = CalculateProIndex(pro);
                    vegImage.sprite = CSingleton<AtlasManager>.Instance.GetSprite(AtlasType.Veg, data.vegConfig.ImgPro[index]);
                    vegImage.SetNativeSize();
                    if (index == 0) vegImage.transform.GetRectTransform().anchoredPosition = new Vector2(0, -145);
                    else vegImage.transform.GetRectTransform().anchoredPosition = new Vector2(0, -173);
                    step++;
                    if (oldIndex != index)
                    {
                        change.Play();
                    }
                    oldIndex = index;
                }

            }, ripeTime, ripeTime).SetEase(Ease.Linear).OnComplete(() =>
            {
                // Setting pickTime to now makes the following Init take the ripe branch.
                data.pickTime = GameClock.GetGameTime;
                MainPlayManager.playData.plotDic[equipType] = data;
                MainPlayManager.SavePlayData();
                RefreshUI();
                MonoSingleton<UIGuidePanel>.Instance.TopBtDeal();
            });
        }, 1.1f);
    }
    /// <summary> 刷新整个UI界面--看情况用吧 </summary>
    private void RefreshUI()
    {
        Init(data);
    }

    /// <summary>
    /// Same capacity check as OnPickClick, without side effects; like it, this needs data.vegConfig
    /// set because GetPickCount reads it.
    /// </summary>
    public bool CanInCang()
    {
        int warehouseLv = MainPlayManager.playData.equipDic[EquipType.Warehouse].equipId;
        float warehouseMax = CSingleton<StaticData>.Instance.GetInfoList<EquipConfig>()[warehouseLv - 1].UpPar[1];
        float nowCount = 0;

        foreach (var item in MainPlayManager.playData.vegDic)
        {
            nowCount += item.Value.vegNum;
        }
        float pickCount = GetPickCount();

        if (warehouseMax - nowCount >= pickCount)
            return true;
        return false;
    }
    public Animator zz;
    public Animator js;
    public Action guideCall;
    public void RunGuide()
    {
        // The guide callback is used once and cleared, and only after the guide is finished.
        if (GuideCtro.guideData.isGuided && guideCall != null)
        {
            guideCall();
            guideCall = null;
        }
    }
    /// <summary> 种植二号的动画 </summary>
    private Tweener proTweener;
    /// <summary> 剩余时间 </summary>
    public int residueTime;
    public ParticleSystem par;
    public ParticleSystem change;
}
/// <summary> 种植数据 </summary>
public class VegPlotData : EquipBaseData
{
    /// <summary> 蔬菜配置 </summary>
    public VegConfig vegConfig;
    /// <summary> 时间 </summary>
    public System.DateTime pickTime;
    /// <summary> 是否种植 </summary>
    public bool isPlant;
    /// <summary> 是否为红包 </summary>
    public bool isRed;
    /// <summary>
    /// A new plot starts with no red packet, and with vegConfig and pickTime unset until it is
    /// planted.
    /// </summary>
    public VegPlotData(EquipType type, bool locked, bool plant = false) : base(type, locked)
    {
        isPlant = plant;
        isRed = false;
    }
}
