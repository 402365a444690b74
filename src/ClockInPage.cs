/*
 * Shows the clock-in page: today's presses out of ten, the streak length and one ClockInItem per
 * ClockInConfig row. Show copies the counters from ClockInCtro.clockInData and redraws. Claiming a
 * tier sets its bit through ClockInCtro, saves and redraws. Closing hides the page and pushes
 * ClockInCtro.MainRedPoint to the main red point.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using EasyExcelGenerated;

public class ClockInPage : UIBase
{
    public Text clockInDayText;
    public Text tipsText;
    public Image proImage;
    public Text proText;
    public Button tipOpenBtn;
    public Button tipCloseBtn;
    public GameObject helpTipsParent;
    public Button closeBtn;

    /// <summary>
    /// Indexed in step with the config rows, so it needs at least as many entries as ClockInConfig
    /// has rows.
    /// </summary>
    public List<ClockInItem> itemList;

    List<ClockInConfig> clockInInfos=new List<ClockInConfig>();

    private bool isInit;
    private int totalClockInTimes;
    private int dayClockInProgress;

    void Start()
    {
        tipOpenBtn.onClick.AddListener(() => { AudioManager.Instance.BtClick(); helpTipsParent.SetActive(true); });
        tipCloseBtn.onClick.AddListener(() => { AudioManager.Instance.BtClick(); helpTipsParent.SetActive(false); });
        closeBtn.onClick.AddListener(OnClose);
    }


    public override void Show()
    {
        base.Show();
        // The config list is fetched once and reused on later shows.
        if (clockInInfos.Count == 0)
        {
            clockInInfos = CSingleton<StaticData>.Instance.GetInfoList<ClockInConfig>();
        }


        // The counters are copied, so presses made while the page stays open appear on the next
        // Show; claim bits are read live in UpdateUI.
        totalClockInTimes = ClockInCtro.clockInData.totalClockInTimes;
        dayClockInProgress = ClockInCtro.clockInData.dayClockInProgress;
        UpdateUI();

        Util.Singleton<AdControl>.Instance.UMTimesSave("dkrl_show");
    }

    void UpdateUI()
    {
        clockInDayText.text = totalClockInTimes + "";
        var maxDay = clockInInfos[clockInInfos.Count - 1].day;
        UpdatePro();

        bool markerGiven = false;
        // Row i uses bit i of the claim mask. For example, a streak of 5 with tiers of 3, 7 and 14
        // days gives the unclaimed 3-day tier a claim callback, draws 7 as current and draws 14 as
        // locked.
        for (int i = 0; i < clockInInfos.Count; i++)
        {
            int _i = i;
            if (CSingleton<ClockInCtro>.Instance.CanGetPrize(i) == false)
            {
                // Claimed tiers show a full bar with the button turned off.
                itemList[i].SetOnClickEvent(null);
                itemList[i].SetData(clockInInfos[i].day, clockInInfos[i].day, clockInInfos[i].reward);
            }
            else
            {
                if (totalClockInTimes >= clockInInfos[i].day)
                {
                    itemList[i].SetData(clockInInfos[i].day, totalClockInTimes, clockInInfos[i].reward);
                    itemList[i].SetOnClickEvent(() => OnItemClick(_i));
                }
                else
                {
                    // Only the first unreached tier gets the in-progress marker; markerGiven suppresses
                    // it for all later ones.
                    itemList[i].SetData(clockInInfos[i].day, totalClockInTimes, clockInInfos[i].reward, !markerGiven);
                    itemList[i].SetOnClickEvent(null);
                    if (markerGiven == false)
                    {
                        markerGiven = true;
                    }
                }
            }
        }
    }

    void UpdatePro()
    {
        // Ten presses is the daily target, matching the threshold in
        // ClockInCtro.MainSmallBellClick.
        proImage.fillAmount = (dayClockInProgress * 1.0f) / 10;
        tipsText.text = string.Format("（使用一键宣传{0}/10次）", dayClockInProgress);
        proText.text = string.Format("{0} / 10", dayClockInProgress);
    }

    private void OnItemClick(int i)
    {
        TipScript.mThis.ShowTipTwo("今日提现名额已达上限，请明日再试",null, false);
        // The bit is set and saved before the redraw, so the tier switches to its claimed look.
        CSingleton<ClockInCtro>.Instance.SetFlayByBit(i);
        CSingleton<ClockInCtro>.Instance.Save();
        UpdateUI();
    }

    void OnClose()
    {
        AudioManager.Instance.BtClick();
        Hide();
        // Recomputed here because claims made on this page can clear it.
        MonoSingleton<MainRedPointManager>.Instance.RefreshRedPoint(RedPointType.ClockInPage, CSingleton<ClockInCtro>.Instance.MainRedPoint());

        Util.Singleton<AdControl>.Instance.ShowPicDeal("dkrl_half");
    }
}
