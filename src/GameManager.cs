/*
 * Central gameplay singleton. It keeps the registry of placed equipment by EquipType,
 * per-assistant employment flags and timers, and the waiting-customer and money-button lists that
 * other components share. It handles unlocking and planting seeds against the player's coin
 * balance, copies vegetable lock states onto customers and foods, and reports unlock counts to
 * achievements. It also drives assistant state changes with DOTween timers that re-arm themselves.
 * SelectVegPlot must be called before PlantSeed plants an unlocked seed, because the target plot
 * is read from that stored selection.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using EasyExcelGenerated;
using System;
public class GameManager : CSingleton<GameManager>
{
    /// <summary>
    /// 当前点击的菜地
    /// </summary>
    private EquipType selectedVegPlotType;
    /// <summary>
    /// Entries looked up as plots are cast to VegPlotScript, so veg-plot keys must hold that
    /// component type.
    /// </summary>
    public Dictionary<EquipType, EquipBase> equipDic = new Dictionary<EquipType, EquipBase>();
    /// <summary>
    /// 助手 对应助手类型不接单模式
    /// </summary>
    public Dictionary<int, bool> assistShortEmploy = new Dictionary<int, bool>();
    /// <summary>
    /// One timer per assistant id; AutoSwitch kills the previous timer before storing a new one, so
    /// two timers never flip the same assistant.
    /// </summary>
    public Dictionary<int, Tweener> assistCDTween = new Dictionary<int, Tweener>();
    /// <summary>
    /// 已经取出的菜字典记录
    /// </summary>
    public Dictionary<string, VegData> takenOutVegDic = new Dictionary<string, VegData>();

    /// <summary>
    /// 摇金币是否可以弹红包
    /// </summary>
    public bool canRed = true;

    /// <summary>
    /// 等待咀嚼名单
    /// </summary>
    public List<Customer> waitEatCus = new List<Customer>();
    /// <summary>
    /// 等待获得金额名单
    /// </summary>
    public List<MoneyBtn> waitGetMon = new List<MoneyBtn>();

    public PageType pageType = PageType.None;

    /// <summary>
    /// 过场动画播放情况,重新登录将恢复播放
    /// </summary>
    public bool isAd;
    public bool cg;
    public bool isSeeAd;
    public bool isGui;
    public void Init()
    {
    }
    public void CanRedDeal()
    {
        MonoSingleton<TimerSystem>.Instance.AddTimeTask(() => {
            // Re-allows red packets after a 60-second delay.
            canRed = true;
        },60,1);
    }
    /// <summary>
    /// Picks getNum distinct integers from the inclusive range min..max by removing each picked
    /// value from the candidate list. For example, min 1, max 5 and getNum 2 might give [4, 1] but
    /// never a repeat.
    /// </summary>
    public List<int> GetListByNum(int getNum, int min, int max)
    {
        List<int> pickedList = new List<int>();
        List<int> canGetList = new List<int>();
        for (int i = min; i <= max; i++)
        {
            canGetList.Add(i);
        }

        for (int i = 0; i < getNum; i++)
        {
            int index = UnityEngine.Random.Range(0, canGetList.Count);
            pickedList.Add(canGetList[index]);
            canGetList.RemoveAt(index);
        }

        return pickedList;
    }
    /// <summary>
    /// Succeeds with a chance of about per/maxPre, since a uniform value in 0..maxPre is drawn and
    /// compared. For example, per 30 and maxPre 100 succeeds when the draw is at most 30, and any
    /// per at or above maxPre always succeeds.
    /// </summary>
    public bool MeetPer(float per,float maxPre)
    {
        float randomPer = UnityEngine.Random.Range(0, maxPre);
        if (per >= randomPer)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    public void vibrateShort(Action success = null, Action fail = null, Action complete = null)
    {
        if (SettingsCtro.settingsData.Shake == false) return;
        AdControl.Instance.vibrate();
    }
    public void SelectVegPlot(EquipType vegPlotType)
    {
        selectedVegPlotType = vegPlotType;
    }
    public void PlantSeed(VegData data)
    {
        VegConfig config = StaticData.Instance.GetInfo<VegConfig>(data.vegId);
        //花利润解锁种子
        if (data.isLock)
        {
            if (MainPlayManager.playData.coin >= config.LockCondition)
            {
                AudioManager.Instance.Play("Pay_Success");
                AdControl.Instance.UMDaySave("crop_unlock", config.Id ?? "");
                data.isLock = false;
                // Coins are spent by adding a negative Gold reward.
                MainPlayManager.Instance.AddRew(new RewData(RewType.Gold, -config.LockCondition));
                UIManager.Instance.GetBase<VegSeedPage>().UpdateUI();
                MainPlayManager.Instance.VegChangeData();
                if (MonoSingleton<UIGuidePanel>.Instance.curWeak==WeakType.Share)
                {
                    UIManager.Instance.GetBase<ShearRedPage>().tuGide = true;
                }
                // unLockVegList keeps the new-vegetable red packet from appearing twice for the
                // same vegetable; both branches check it.
                if (!MainPlayManager.playData.unLockVegList.Contains(config.Id))
                {
                    MainPlayManager.playData.unLockVegList.Add(config.Id);
                    UIManager.Instance.GetBase<RedPage>().ShowRed(RedIn.NewVeg, new VegData(config.Id, 0));
                }
                MainPlayManager.SavePlayData();
                UIManager.Instance.GetBase<EquipPage>().RefreshPage();
                TaskCtro.Instance.ShowTask();
            }
            else
            {
                TipScript.mThis.ShowTip("金钱不足 需要金币： " + Helper.ConvertMoney(config.LockCondition));
                UIManager.Instance.GetBase<TipsPopUp>().OpenMonLackTips();
            }
        }
        else
        {
            if (MainPlayManager.playData.coin >= config.PlantCost)
            {
                AudioManager.Instance.Play("Pay_Success");
                MainPlayManager.Instance.AddRew(new RewData(RewType.Gold, -config.PlantCost));
                ((VegPlotScript)equipDic[selectedVegPlotType]).PlantCallback(config);
                UIManager.Instance.GetBase<VegSeedPage>().Hide();
                if (!MainPlayManager.playData.unLockVegList.Contains(config.Id))
                {
                    MainPlayManager.playData.unLockVegList.Add(config.Id);
                    UIManager.Instance.GetBase<RedPage>().ShowRed(RedIn.NewVeg, new VegData(config.Id, 0));
                }
                // Each share entry that tracks this vegetable counts one more planting until it
                // reaches its configured PlantNum. For example, with PlantNum 3, num goes 2 to 3
                // and then stays at 3.
                foreach (var kvp in MainPlayManager.playData.shearDic)
                {
                    if (kvp.Value.vegId == data.vegId&& StaticData.Instance.GetInfo<ShearRedConfig>(kvp.Value.id).PlantNum > kvp.Value.num)
                    {
                        kvp.Value.num++;
                    }
                }
                MainPlayManager.SavePlayData();
                UIManager.Instance.GetBase<EquipPage>().RefreshPage();
                if (!UIManager.Instance.GetBase<ShearRedPage>().CheckShow(config.Id))
                {
                    // The daily sign-in page opens only when the share page did not show, it has
                    // not opened today and the guide is finished; saving dayShow keeps it to once.
                    if (SignInCtro.signInData.dayShow==false&&GuideCtro.guideData.isGuided)
                    {
                        SignInCtro.signInData.dayShow = true;
                        SignInCtro.Save();
                        UIManager.Instance.Show<UISignInPage>();
                    }
                }
            }
            else
            {
                TipScript.mThis.ShowTip("金钱不足 需要金币： " + Helper.ConvertMoney(config.PlantCost));
                UIManager.Instance.GetBase<TipsPopUp>().OpenMonLackTips();
            }
        }
    }

    public void ExtendVegPlot(EquipType type)
    {
        ((VegPlotScript)equipDic[type]).ExtendCallback();
    }

    public void OnScarecrowBtnClick()
    {
        UIManager.Instance.GetBase<TipsPopUp>().OpenSpeedUPTips();
    }

    public void AllVegPlotSpeed()
    {
        foreach (var kvp in equipDic)
        {
            // Plots are recognised by "Veg" in their enum name, and only plots still growing are
            // sped up.
            if (kvp.Key.ToString().Contains("Veg") && ((VegPlotScript)kvp.Value).IsGrowUp)
            {
                ((VegPlotScript)kvp.Value).SpeedCallback();
            }
        }
    }
    //刷新客户锁
    public void RefreshCustomerDic()
    {

        List<CustomerConfig> configs = StaticData.Instance.GetInfoList<CustomerConfig>();
        int unlockedCount = 0;
        for (int i = 0; i < configs.Count; i++)
        {
            // Customers with IsNor 1 keep their own lock; every other customer copies its
            // vegetable's lock.
            if (configs[i].IsNor==1)
            {
                continue;
            }
            MainPlayManager.playData.customerDic[configs[i].Id].isLock = MainPlayManager.playData.vegDic[configs[i].VegId].isLock;
            if (!MainPlayManager.playData.customerDic[configs[i].Id].isLock)
            {
                ++unlockedCount;
            }
        }
        // Reports how many customers with IsNor other than 1 are unlocked.
        DayTaskAchiCtro.Instance.AddAchiSave(AchiType.GuestsClassCount, unlockedCount, false);
        MainPlayManager.SavePlayData();
    }
    //刷新所有菜字典 计算成就数量
    public void RefreshVegDic()
    {
        List<VegConfig> configs = StaticData.Instance.GetInfoList<VegConfig>();
        int unlockedCount = 0;
        for (int i = 0; i < configs.Count; i++)
        {
            if (!MainPlayManager.playData.vegDic[configs[i].Id].isLock)
            {
                ++unlockedCount;
            }
        }
        DayTaskAchiCtro.Instance.AddAchiSave(AchiType.VegClassCount, unlockedCount, false);
    }
    public void RefreshFoodDic()
    {
        List<FoodConfig> configs = StaticData.Instance.GetInfoList<FoodConfig>();
        for (int i = 0; i < configs.Count; i++)
        {
            // Each food takes the lock state of its source vegetable.
            MainPlayManager.playData.foodDic[configs[i].Id].isLock = MainPlayManager.playData.vegDic[configs[i].VegId].isLock;
        }
        MainPlayManager.SavePlayData();
    }

    /// <summary>
    /// Waits until the assistant's nextStateTime, then calls SwitchState, saves, and runs
    /// AutoSwitch again, so each call chains into the next state change.
    /// </summary>
    public void AutoSwitch(AssistData data) {
        // An unlocked XiaoPi is never put on the timer chain.
        if (data.isLock == false&&data.id==(int)AssistType.XiaoPi)
        {
            return;
        }
        // A locked assistant continues only while its short-employment flag is true; the id must
        // already have an entry in assistShortEmploy.
        if (data.isLock==true&&assistShortEmploy[data.id]==false)
        {
            return;
        }
        long targetTime = Helper.GetTimestampByTimeDate(data.nextStateTime);
        long nowTime= Helper.GetNowTimestamp();
        long residueTime= targetTime-nowTime;
        if (assistCDTween.ContainsKey(data.id) && assistCDTween[data.id] != null)
        {
            assistCDTween[data.id].Kill();
        }

        if (residueTime > 0)
        {
            long remaining = residueTime;
            // The tween only acts as a timer: it counts a local copy down to 0 linearly over
            // residueTime, which DOTween takes as seconds, and all the work is done in OnComplete.
            assistCDTween[data.id] = DOTween.To(() => remaining, x => remaining = x, 0, residueTime).SetEase(Ease.Linear).OnComplete(() => {
                data.SwitchState();
                MainPlayManager.SavePlayData();
                if (data.isLock == false)
                {
                    AutoSwitch(data);
                    EventSystem.Broadcast(ManagerEvent.RefreshEquipPage, EquipPageType.AssistType);
                }
                else
                {
                    // When a locked assistant's short employment ends, the flag and workState are
                    // cleared, so the following AutoSwitch call stops at the locked check.
                    assistShortEmploy[data.id] = false;
                    data.workState = false;
                    if (data.id == (int)AssistType.XiaoPi)
                    {
                        MonoSingleton<XiaoPiCtro>.Instance.Hide();
                    }
                    AutoSwitch(data);
                }
            });
        }
        else
        {
            // If the time has already passed, the switch happens at once and AutoSwitch runs again
            // for the following state.
            data.SwitchState();
            MainPlayManager.SavePlayData();
            AutoSwitch(data);
            EventSystem.Broadcast(ManagerEvent.RefreshEquipPage, EquipPageType.AssistType);
        }
    }
}
