/*
 * Runs the seven-day sign-in panel and the online-time reward track, both driven by
 * SignInCtro.signInData. Show loads the SignInConfig rows once. InitData then works out the day on
 * offer, ShowRewardUI fills and masks the reward slots, and ShowOnlineUI draws the online slots
 * and the progress bar. RunOnLine repeats that drawing each second until the panel closes or all
 * four online grades are taken. Both claims run inside a rewarded-ad callback that updates
 * signInData, saves and calls DealData to redraw. nowSignInDayTimes, set in InitData, is compared
 * with the stored signInDayTimes by the claim button and by GetSignInPrize.
 */
using System;
using System.Collections.Generic;
using Common;
using DG.Tweening;
using EasyExcelGenerated;
using UnityEngine;
using UnityEngine.UI;

public class UISignInPage : UIBase
{
    public List<RewardItem> rewardList;
    public List<GameObject> currMask;
    public Button getSignInPrizeBtn;
    public Button getOnlinePrizeBtn;
    public List<Transform> onlineList;

    public Image pro;
    public Button closeBtn;

    private List<SignInConfig> signInInfos = new List<SignInConfig>();

    // 当前最新签到天数（如果已经签到过了，当前领取的是下一天）
    public int nowSignInDayTimes;

    /// <summary>
    /// Filled by GetList with the reward list for the current dayCir.
    /// </summary>
    public List<SignInConfig> sign = new List<SignInConfig>();
    float onlinePro = 0;
    int proCount;
    private int txTimes;

    private void Start()
    {
        getSignInPrizeBtn.onClick.AddListener(GetSignInPrize);
        getOnlinePrizeBtn.onClick.AddListener(GetOnLinePrize);
        closeBtn.onClick.AddListener(OnClose);
    }

    public override void Show()
    {
        base.Show();
        // Counts bar units: the first slot counts 1 and each later slot counts 2, so 4 slots give
        // 7 units and a full bar is 1 + 2·3 = 7 units.
        proCount = onlineList.Count * 2 - 1;
        if (signInInfos.Count == 0)
        {
            signInInfos = StaticData.Instance.GetInfoList<SignInConfig>();
        }

        InitData();
        ShowRewardUI();
        ShowOnlineUI();
        getOnlinePrizeBtn.interactable = SignInCtro.Instance.OnlineRed();

        // RunOnLine first fires after 1 s and then once every second.
        InvokeRepeating("RunOnLine", 1, 1);
        AdControl.Instance.UMTimesSave("daily_show",
            "");
    }

    public void DealData()
    {
        if (signInInfos.Count == 0)
        {
            signInInfos = StaticData.Instance.GetInfoList<SignInConfig>();
        }

        InitData();
        ShowRewardUI();
        ShowOnlineUI();
    }

    void InitData()
    {
        // On a new day, the day on offer is one past the stored count. Past 7 it wraps to 1, the
        // stored count resets to 0, and dayCir goes up and is saved. Otherwise the day on offer
        // equals the stored count, which keeps the claim closed.
        if (NewSignInDay())
        {
            nowSignInDayTimes = SignInCtro.signInData.signInDayTimes + 1;
            if (nowSignInDayTimes > 7)
            {
                nowSignInDayTimes = 1;
                SignInCtro.signInData.signInDayTimes = 0;
                SignInCtro.signInData.dayCir++;
                SignInCtro.Save();
            }
        }
        else
        {
            nowSignInDayTimes = SignInCtro.signInData.signInDayTimes;
        }

        onlinePro = 0;

        Debug.Log($"已在线{SignInCtro.signInData.onlineTimes}秒");
    }

    public void GetList()
    {
        int currIndex = 1;
        // Keeps the last signLoginDay entry, in list order, that dayCir has reached, or 1 if none.
        // With entries [1, 3], dayCir 4 picks 3 and dayCir 0 stays at 1. That key selects the
        // reward list from signDic.
        for (int i = 0; i < StaticData.Instance.signLoginDay.Count; i++)
        {
            if (SignInCtro.signInData.dayCir >= StaticData.Instance.signLoginDay[i])
            {
                currIndex = StaticData.Instance.signLoginDay[i];
            }
        }

        sign = StaticData.Instance.signDic[currIndex];
    }

    /// 显示签到界面
    private void ShowRewardUI()
    {
        if (signInInfos == null)
        {
            return;
        }

        GetList();
        for (int i = 0; i < rewardList.Count; i++)
        {
            // Days before the one on offer are masked, the day on offer is masked only once it is
            // claimed (stored count not below it), and later days are not masked.
            rewardList[i].SetData(sign[i]);
            if (signInInfos[i].Id < nowSignInDayTimes)
            {
                rewardList[i].SetMask(true);
            }
            else if (signInInfos[i].Id == nowSignInDayTimes)
            {
                if (nowSignInDayTimes > SignInCtro.signInData.signInDayTimes)
                {
                    rewardList[i].SetMask(false);
                }
                else
                {
                    rewardList[i].SetMask(true); //已领取当天奖励
                }
            }
            else
            {
                rewardList[i].SetMask(false);
            }
        }

        // The button opens only when the day on offer is ahead of the stored count, for example
        // day 3 on offer with 2 stored.
        if (nowSignInDayTimes <= SignInCtro.signInData.signInDayTimes)
        {
            getSignInPrizeBtn.interactable = false;
        }
        else
        {
            getSignInPrizeBtn.interactable = true;
        }
    }

    /// 显示在线奖励界面
    private void ShowOnlineUI()
    {
        onlinePro = 0;
        OnLineConfig info;
        Transform slot;
        List<OnLineConfig> onLineConfigs = StaticData.Instance.GetInfoList<OnLineConfig>();
        bool partialAdded = false;
        for (int i = 0; i < onlineList.Count; i++)
        {
            info = onLineConfigs[i];
            slot = onlineList[i];

            // Uses integer division by 60: a duration of 300 gives 5 and 90 gives 1.
            slot.Find("Time1").GetComponent<Text>().text = string.Format("{0}分钟", info.duration / 60);
            slot.Find("Time2").GetComponent<Text>().text = string.Format("{0}分钟", info.duration / 60);
            slot.Find("Count").GetComponent<Text>().text = info.reward.ToString();
            slot.Find("Count").gameObject.SetActive(true);

            // A reached slot fills its whole bar segment. Slots below getOnlineGrade are claimed,
            // so they hide their count and show getFlag. The slot equal to getOnlineGrade is the
            // next to claim and gets its highlight mask.
            if (info.duration <= SignInCtro.signInData.onlineTimes)
            {
                slot.Find("Time1").gameObject.SetActive(false);
                slot.Find("Time2").gameObject.SetActive(true);
                onlinePro += 1f / proCount * (i == 0 ? 1 : 2);

                if (SignInCtro.signInData.getOnlineGrade > i)
                {
                    slot.Find("Count").gameObject.SetActive(false); //已经领过了
                }

                if (SignInCtro.signInData.getOnlineGrade > i)
                {
                    slot.Find("getFlag").gameObject.SetActive(true);
                    currMask[i].SetActive(false);
                }
                else if (SignInCtro.signInData.getOnlineGrade == i)
                {
                    slot.Find("getFlag").gameObject.SetActive(false);
                    currMask[i].SetActive(true);
                }
                else
                {
                    slot.Find("getFlag").gameObject.SetActive(false);
                    currMask[i].SetActive(false);
                }
            }
            else
            {
                currMask[i].SetActive(false);
                slot.Find("Time1").gameObject.SetActive(true);
                slot.Find("Time2").gameObject.SetActive(false);

                slot.Find("getFlag").gameObject.SetActive(false);

                // Only the first unreached slot adds part of its segment. With 4 slots, durations
                // of 300 and 600, and 450 online, slot 0 adds 1/7 and slot 1 adds 2/7 ×
                // (450−300)/(600−300) = 1/7, so the bar shows 2/7.
                if (!partialAdded)
                {
                    if (i == 0)
                    {
                        onlinePro += 1f / proCount * ((float) SignInCtro.signInData.onlineTimes / info.duration);
                    }
                    else
                    {
                        onlinePro += 2f / proCount * (((float) SignInCtro.signInData.onlineTimes - (float) onLineConfigs[i - 1].duration) / (info.duration - onLineConfigs[i - 1].duration));
                    }

                    partialAdded = true;
                }
            }
        }

        pro.fillAmount = onlinePro;
    }

    public void RunOnLine()
    {
        // At grade 4 the repeat stops, but this call still redraws once.
        if (SignInCtro.signInData.getOnlineGrade == 4)
        {
            CancelInvoke("RunOnLine");
        }

        getOnlinePrizeBtn.interactable = SignInCtro.Instance.OnlineRed();
        ShowOnlineUI();
    }

    private void ShowCurrMask(int index)
    {
        for (int i = 0; i < currMask.Count; i++)
        {
            if (i == index)
            {
                currMask[i].SetActive(true);
            }
            else
            {
                currMask[i].SetActive(false);
            }
        }
    }
    
    private static bool NewSignInDay()
    {
        return SignInCtro.Instance.IsNewDay();
    }

    //领取签到奖励
    public void GetSignInPrize()
    {
        AudioManager.Instance.BtClick();
       
        // Nothing is claimed when the day on offer isn't ahead of the stored count, and no ad is
        // shown.
        if (nowSignInDayTimes <= SignInCtro.signInData.signInDayTimes)
        {
            TipScript.mThis.ShowTip("今日已领取");
            return;
        }
        AdControl.Instance.ShowRwAd("daily7_video", () =>
        { 
            // Read before signInDayTimes advances, so the index is the day on offer minus one:
            // with 2 stored, the third slot's reward is used.
            var config = rewardList[SignInCtro.signInData.signInDayTimes].con;
             // rewType 1 goes through Withdraw with the slot's key; any other type is granted
             // right away through AutoRedPage.SignShow.
             if (config.rewType == 1)
             {
                 WeChatContral.Instance.Withdraw(config.key, (value) =>
                 {
                     // The first two response branches both record the day, save, redraw and add
                     // videoReward, and differ only in their tip. The 214 branch only shows a tip,
                     // so the day stays claimable. An empty response does nothing.
                     if (value == "1" || value == "213")
                     {
                         TipScript.mThis.ShowTip("提现成功，请留意微信信息！");
                         SignInCtro.signInData.signInDayTimes = nowSignInDayTimes;
                         AdControl.Instance.UMTimesSave("daily7_jl_get",
                             SignInCtro.signInData.signInDayTimes + "");

                         SignInCtro.signInData.lastSignInTimestamp = Helper.GetNowTimestamp();
                         SignInCtro.Save();
                         DealData();
                         UIManager.Instance.GetBase<AutoRedPage>().AutoShow(AutoType.Xian);
                         CenterManager.AddWx(config.videoReward);
                         MesBoxScript.mThis.ShowPlayGet(config.videoReward + "");
                     }
                     else if (value.Contains("402") || value.Contains("209"))
                     {
                         SignInCtro.signInData.signInDayTimes = nowSignInDayTimes;
                         AdControl.Instance.UMTimesSave("daily7_jl_get",
                             SignInCtro.signInData.signInDayTimes + "");

                         SignInCtro.signInData.lastSignInTimestamp = Helper.GetNowTimestamp();
                         SignInCtro.Save();
                         DealData();
                         TipScript.mThis.ShowTip("该额度只能提现1次!");

                         UIManager.Instance.GetBase<AutoRedPage>().AutoShow(AutoType.Xian);
                         CenterManager.AddWx(config.videoReward);
                         MesBoxScript.mThis.ShowPlayGet(config.videoReward + "");
                     }
                     else if (value.Contains("214"))
                     {
                         TipScript.mThis.ShowTip("提现过于频繁，请稍后再试！");
                     }
                     else if (value != "")
                     {
                         // Other failures are counted in txTimes, which nothing in this class
                         // resets; on the third failure the day is recorded as claimed with no
                         // reward added.
                         txTimes++;
                         if (txTimes >= 3)
                         {
                             SignInCtro.signInData.signInDayTimes = nowSignInDayTimes;
                             SignInCtro.signInData.lastSignInTimestamp = Helper.GetNowTimestamp();
                             SignInCtro.Save();
                             DealData();
                         }

                         TipScript.mThis.ShowTip("提现失败！");
                     }
                 });
             }
             else
             {
                 UIManager.Instance.GetBase<AutoRedPage>().SignShow(AutoType.Sign, rewardList[SignInCtro.signInData.signInDayTimes].con);
                 SignInCtro.signInData.signInDayTimes = nowSignInDayTimes;
                 AdControl.Instance.UMTimesSave("daily7_jl_get",
                     SignInCtro.signInData.signInDayTimes + "");

                 SignInCtro.signInData.lastSignInTimestamp = Helper.GetNowTimestamp();
                 SignInCtro.Save();
                 DealData();

                 AudioManager.Instance.Play("Receive_Reward");
             }
        });
    }

    //领取在线奖励
    public void GetOnLinePrize()
    {
        AudioManager.Instance.BtClick();
        // Nothing is claimed when OnlineRed is false, and the tip appears only after all four
        // grades are taken.
        if (!SignInCtro.Instance.OnlineRed())
        {
            if (SignInCtro.signInData.getOnlineGrade == 4)
            {
                TipScript.mThis.ShowTip("今日奖励已全部领取");
            }
            return;
        }

        AdControl.Instance.ShowRwAd("online_video", () =>
        {
            // The reward comes from the OnLineConfig row at the current grade, read before the
            // grade goes up.
            FlowScript.mThis.OneGold(getOnlinePrizeBtn.GetComponent<RectTransform>().anchoredPosition,
                new RewData(RewType.Red, StaticData.Instance.GetInfoList<OnLineConfig>()[SignInCtro.signInData.getOnlineGrade].videoReward));

            SignInCtro.signInData.getOnlineGrade++;
            SignInCtro.Save();

            // getTime reads the grade after the increment.
            AdControl.Instance.UMDaySave("online_get", getTime());
            DealData();
            TipScript.mThis.ShowTip("领取成功");

            AudioManager.Instance.Play("Receive_Reward");

            UIManager.Instance.GetBase<MainPage>().StartOneSce();
            getOnlinePrizeBtn.interactable = SignInCtro.Instance.OnlineRed();
        });
    }

    public string getTime()
    {
        // Grades 1–4 map to 1, 3, 5 and 10, and any other grade returns 1.
        switch (SignInCtro.signInData.getOnlineGrade)
        {
            case 1:
                return "1";
            case 2:
                return "3";
            case 3:
                return "5";
            case 4:
                return "10";
        }

        return "1";
    }

    private void OnClose()
    {
        AudioManager.Instance.BtClick();
        // Stops the per-second redraw before hiding, then refreshes the main sign-in red point.
        CancelInvoke("RunOnLine");
        base.Hide();
        MonoSingleton<MainRedPointManager>.Instance.RefreshRedPoint(RedPointType.SignIn,
            SignInCtro.Instance.MainRefreshRedPoint());
        AdControl.Instance.ShowPicDeal("daily_half");
    }
}
