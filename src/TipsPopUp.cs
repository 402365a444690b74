/*
 * One popup hosts several panels: double gold, speed-up, publicity, low money, run failure and
 * exit. Each Open method activates its panel, switches off others, stores the callbacks its
 * buttons will run and shows the popup. Show also hides the banner and shows a message ad;
 * OpenRunTips and OpenExitTips call base.Show and skip both. Handlers run their stored callback
 * directly or after a rewarded ad completes, then call Hide, which switches off every panel and
 * hides the message ad.
 */
using UnityEngine;
using UnityEngine.UI;
using EasyExcelGenerated;
using System;
using System.Collections.Generic;

public class TipsPopUp : UIBase
{
    //直接收取，双倍收取
    public Button closeBtn;
    public GameObject doubleGold;
    public Button directGet;
    public Button doubleGet;
    public Text countText;

    /// <summary>
    /// Only displayed in countText; the callbacks receive no amount.
    /// </summary>
    float goldCount;
    //世界加速
    public GameObject speedUpTips;
    public Text contentText;
    public Text timesTF;
    public Button speedUpBtn;
    public Button speedFreeBtn;
    //把世界都推给好友，植物一键成熟
    public GameObject publicity;
    public Button publicityBtn;

    //金币不足
    public GameObject monLack;
    //奖励金币数量
    public Text giveMonTF;
    public Button lackBt;
    //任务奖励
    public GameObject t1;
    public GameObject t2;
    //视频请求失败
    public GameObject runTips;
    public Button okBt;
    //退出
    public GameObject exitTips;
    public Button extBt;
    Action oneKeySolicitCallBack;//一键推广
    Action onDirectGet;//直接收取
    Action onDoubleGet;//双倍收取
    /// <summary>
    /// Null selects the global speed-up path in OnSpeedUpClick; OpenSpeedUPTips clears it and
    /// OpenOneSpeedUPTips sets it.
    /// </summary>
    Action onSpeedUP;//加速

    /// <summary>
    /// Tier chosen by GetLackMon; lackBt's reward reads its MonNum, so OpenMonLackTips must run
    /// before that button is used.
    /// </summary>
    StarTMConfig sConfig;
    bool exitAdShown;
    void Start()
    {
        directGet.onClick.AddListener(OnDirectGetClick);
        doubleGet.onClick.AddListener(OnDoubleGoldClick);
        speedUpBtn.onClick.AddListener(OnSpeedUpClick);
        speedFreeBtn.onClick.AddListener(OnSpeedUpClick);
        publicityBtn.onClick.AddListener(OnPublicityClick);
        lackBt.onClick.AddListener(() =>
        {
            // Gold is granted only in the ad's completion callback; a guide at step 2 of the Order
            // or MainPlant hint drops back to step 1 afterwards.
            Util.Singleton<AdControl>.Instance.ShowRwAd("cash_video", () =>
            {
                FlowScript.mThis.OneGold(lackBt.GetComponent<RectTransform>().anchoredPosition, new RewData(RewType.Gold, sConfig.MonNum));
                if (UIGuidePanel.Instance.weakStep == 2)
                {
                    if (UIGuidePanel.Instance.curWeak == WeakType.Order || UIGuidePanel.Instance.curWeak == WeakType.MainPlant)
                    {
                        UIGuidePanel.Instance.weakStep = 1;
                    }
                }
                Hide();
                Util.Singleton<AdControl>.Instance.UMTimesSave("cash_get");
            });
        });

        closeBtn.onClick.AddListener(()=> 
        {
            // Closing ends any active guide hint.
            UIGuidePanel.Instance.curWeak = WeakType.None;
            Hide();
        });
        okBt.onClick.AddListener(Hide);
        extBt.onClick.AddListener(() =>
        {
            Application.Quit();
        });
    }

    /// <summary>
    /// 获得金币后
    /// </summary>
    /// <param name="_goldCount">金币数量</param>
    /// <param name="directGet">直接领取</param>
    /// <param name="doubleGet">双倍领取</param>
    public void OpenDoubleTips(float _goldCount,Action directGet,Action doubleGet)
    {
        // closeBtn is hidden, so this panel closes only through the direct or double collect
        // buttons; exitTips and runTips rely on the previous Hide to be off.
        doubleGold.SetActive(true);
        speedUpTips.SetActive(false);
        publicity.SetActive(false);
        monLack.SetActive(false);
        closeBtn.gameObject.SetActive(false);
        goldCount = _goldCount;
        countText.text = "×" + goldCount;
        onDirectGet = directGet;
        onDoubleGet = doubleGet;
        Show();
    }

    /// <summary>
    /// 加速弹窗
    /// </summary>
    public void OpenSpeedUPTips()
    {
        doubleGold.SetActive(false);
        speedUpTips.SetActive(true);
        publicity.SetActive(false);
        monLack.SetActive(false);
        exitTips.SetActive(false);
        closeBtn.gameObject.SetActive(true);
        contentText.text = "愿意观看一段视频，加快全体作物成熟？";
        timesTF.text = "今天剩余次数: " + MainPlayManager.playData.waterTimes + "次";
        timesTF.gameObject.SetActive(true);
        // While waterTimes equals 20 the free button replaces the video button: at 20 the first
        // use needs no ad and the count falls to 19, after which each use needs the video.
        speedFreeBtn.gameObject.SetActive(MainPlayManager.playData.waterTimes == 20);
        speedUpBtn.gameObject.SetActive(MainPlayManager.playData.waterTimes != 20);
        onSpeedUP = null;
        Show();
        Util.Singleton<AdControl>.Instance.UMTimesSave("qtjs_show");
    }

    /// <summary>
    /// 一键成熟的加速
    /// </summary>
    /// <param name="action"></param>
    public void OpenOneSpeedUPTips(Action action)
    {
        doubleGold.SetActive(false);
        speedUpTips.SetActive(true);
        publicity.SetActive(false);
        monLack.SetActive(false);
        exitTips.SetActive(false);
        closeBtn.gameObject.SetActive(true);
        timesTF.gameObject.SetActive(false);
        contentText.text = "愿意观看一段视频，加快作物成熟？";
        // With onSpeedUP set, a click runs it without an ad and without touching waterTimes; the
        // remaining-times label is hidden for this variant.
        onSpeedUP = action;
        speedFreeBtn.gameObject.SetActive(MainPlayManager.playData.waterTimes == 20);
        speedUpBtn.gameObject.SetActive(MainPlayManager.playData.waterTimes != 20);
        Show();
    }

    /// <summary>
    /// 金币数量不足
    /// </summary>
    public void OpenMonLackTips(bool isMain=false)
    {
        // isMain picks which of the two message variants is shown.
        t1.SetActive(isMain);
        t2.SetActive(!isMain);
        doubleGold.SetActive(false);
        speedUpTips.SetActive(false);
        publicity.SetActive(false);
        monLack.SetActive(true);
        exitTips.SetActive(false);
        closeBtn.gameObject.SetActive(true);
        GetLackMon();
        Show();
        Util.Singleton<AdControl>.Instance.UMTimesSave("cash_show");
    }

    public override void Show()
    {
        base.Show();
        Util.Singleton<AdControl>.Instance.HideBanner();
        Util.Singleton<AdControl>.Instance.showMessageAdWithDP();
    }

    /// <summary>
    /// 运行失败
    /// </summary>
    public void OpenRunTips()
    {
        doubleGold.SetActive(false);
        speedUpTips.SetActive(false);
        publicity.SetActive(false);
        monLack.SetActive(false);
        exitTips.SetActive(false);
        runTips.SetActive(true);
        base.Show();
    }

    /// <summary>
    /// 退出弹窗
    /// </summary>
    public void OpenExitTips()
    {
        doubleGold.SetActive(false);
        speedUpTips.SetActive(false);
        publicity.SetActive(false);
        monLack.SetActive(false);
        runTips.SetActive(false);
        exitTips.SetActive(true);
        // exitAdShown keeps the exit interstitial from showing more than once per opening. Hide resets
        // it, so each new opening may show it once.
        if (!exitAdShown)
        {
            Util.Singleton<AdControl>.Instance.ShowIntAd("exit_game");
        }
        exitAdShown = true;
        base.Show();
    }

    public void GetLackMon()
    {
        List<StarTMConfig> list = CSingleton<StaticData>.Instance.GetInfoList<StarTMConfig>();
        // Unlike Bitem's version, sConfig persists between calls, so the list[0] fallback applies
        // only while it is still null; on later calls a player below every threshold keeps the
        // earlier tier.
        for (int i = 0; i < list.Count; i++)
        {
            if (MainPlayManager.playData.starNum < list[i].StarNum)
            {
                break;
            }
            sConfig = list[i];
        }
        if (sConfig == null)
        {
            sConfig = list[0];
        }
        giveMonTF.text = "x" + Helper.ConvertMoney(sConfig.MonNum);
    }

    public void OpenPublicity(Action action)
    {
        // Only three panels are switched off here; monLack, runTips and exitTips rely on the
        // previous Hide.
        doubleGold.SetActive(false);
        speedUpTips.SetActive(false);
        publicity.SetActive(true);
        closeBtn.gameObject.SetActive(true);
        oneKeySolicitCallBack = action;
        Show();
    }

    /// <summary>
    /// 双倍收取点击
    /// </summary>
    private void OnDoubleGoldClick()
    {
        CSingleton<AudioManager>.Instance.BtClick();
        // onDoubleGet runs only once the rewarded ad completes.
        Util.Singleton<AdControl>.Instance.ShowRwAd("task_fb_video", () =>
        {
            DoubleGoldCallBack();
        });
    }
    /// <summary>
    /// 双倍收取回调
    /// </summary>
    private void DoubleGoldCallBack()
    {
        onDoubleGet?.Invoke();
        //金币翻倍
        Hide();
    }

    /// <summary>
    /// 直接收取点击
    /// </summary>
    private void OnDirectGetClick()
    {
        CSingleton<AudioManager>.Instance.BtClick();
        onDirectGet?.Invoke();
        Hide();
    }

    /// <summary>
    /// 点击全局加速
    /// </summary>
    private void OnSpeedUpClick()
    {
        CSingleton<AudioManager>.Instance.BtClick();
        // Both speed buttons reach this handler, so state picks the branch, not the button: a
        // stored onSpeedUP wins, then an empty count stops, a count of exactly 20 skips the ad,
        // and any other positive count requires the video.
        if (onSpeedUP!=null)
        {
            onSpeedUP();
            Hide();
            return;
        }
        if (MainPlayManager.playData.waterTimes<=0)
        {
            TipScript.mThis.ShowTip("今日全体加速次数已用尽!");
            return;
        }
        if (MainPlayManager.playData.waterTimes == 20)
        {
            SpeedUpCallBack();
            // The free and video paths each add one AllSpeed task step; the onSpeedUP path adds
            // none.
            CSingleton<TaskCtro>.Instance.AddMainTaskTimes(TaskType.AllSpeed, 1f);
            Hide();
            return;
        }
        Util.Singleton<AdControl>.Instance.ShowRwAd("qtjs_video", () =>
        {
            SpeedUpCallBack();
            CSingleton<TaskCtro>.Instance.AddMainTaskTimes(TaskType.AllSpeed, 1f);
            Hide();
        });
    }

    /// <summary>
    /// 全体加速回调
    /// </summary>
    private void SpeedUpCallBack()
    {
        // Checked again because the ad callback runs after the click's check; on success the count
        // drops by one, is saved, and every vegetable plot is sped up.
        if (MainPlayManager.playData.waterTimes>0)
        {
            MainPlayManager.playData.waterTimes--;
            Util.Singleton<AdControl>.Instance.UMTimesSave("qtjs_use");
            MainPlayManager.SavePlayData();
            CSingleton<GameManager>.Instance.AllVegPlotSpeed();
        }
        else
        {
            TipScript.mThis.ShowTip("今日全体加速次数已用尽");
        }
    }

    /// <summary>
    /// 宣传点击
    /// </summary>
    private void OnPublicityClick()
    {
        CSingleton<AudioManager>.Instance.BtClick();
        Util.Singleton<AdControl>.Instance.ShowRwAd("propagate_video", () =>
        {
            PublicityCallBack();
            Hide();
        });
    }

    /// <summary>
    /// 一键推广回调
    /// </summary>
    private void PublicityCallBack()
    {
        oneKeySolicitCallBack?.Invoke();
    }

    public override void Hide()
    {
        // Every panel is switched off so the next Open method starts from a blank popup.
        base.Hide();
        doubleGold.SetActive(false);
        speedUpTips.SetActive(false);
        publicity.SetActive(false);
        monLack.SetActive(false);
        runTips.SetActive(false);
        exitTips.SetActive(false);
        exitAdShown = false;
        CSingleton<AudioManager>.Instance.BtClick();
        Util.Singleton<AdControl>.Instance.hideMessageAd();
    }
}
