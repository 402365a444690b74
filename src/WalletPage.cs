/*
 * Wallet page showing the 券 balance, its yuan value (10000 券 per yuan) and the withdrawal tiers in
 * wList, one per WalletConfig entry. Start wires every button once. The withdraw button sends the
 * selected tier through WeChatContral.Instance.Withdraw; on an accepted reply it lowers that
 * tier's remaining count, saves WalletCtro data, refreshes the view and recomputes the next tier
 * through GetDiNum. Show and RedToWallet both open and refresh the page, and RedToWallet also
 * stores a callback that Hide runs once.
 */
using EasyExcelGenerated;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WalletPage : UIBase
{
    public Button helpBt; public Button recordBt;
    public Button closeBt;
    public Button yinBt; public Button userBt;
    public Button tiBt;
    public Text monTF; public Text yuanTF;
    public List<WalletItemScript> wList;
    public System.Action call;
    /// <summary>
    /// Index into wList of the selected tier, used by the withdraw button and by UpdateView.
    /// </summary>
    public int tabInd = 0;
    void Start()
    {
        closeBt.onClick.AddListener(() =>
        {
            Hide();
            Util.Singleton<AdControl>.Instance.ShowPicDeal("tx_half");
        });
        helpBt.onClick.AddListener(() =>
        {

            // Builds four rich-text paragraphs and hands them to the explanation popup in order.
            ExplainUI explainObj = UIManager.Instance.ShowPopUp<ExplainUI>();
            List<string> listStr = new List<string>();

            listStr.Add("<size=25><color=#FAC026>红包券提现说明：</color></size>\r\n<size=18><color=#C5B8FF>1.红包券来自于视频广告，任何广告都可以增长红包券进度哦。\r\n2.红包券可直接用于提现，或者参与抽奖（有概率抽到100元）\r\n3.0.3元、0.4元提现需花费一张提现券，0.5元提现需花费两张提现券。\r\n4.0.3元、0.4元每日只可提现一次，0.5元每日最多提现3次，次日0点刷新提现次数。</color></size>");
            listStr.Add("<size=25><color=#FAC026>现金提现：</color></size>\r\n<size=18><color=#C5B8FF>1. 满足提现需求红包券后，完成任务即可提现!\r\n2. 限时提现的机会，须从下方抽奖中获得，需在10分钟达到金额才能提现。\r\n3. 若未能在10分钟内提现，会给予大量红包币做为安慰奖励。</color></size>");
            listStr.Add("<size=25><color=#FAC026>转盘抽奖：</color></size>\r\n<size=18><color=#C5B8FF>1.转盘需花费提现券才能进行抽奖。\r\n2.游戏达到指定的关卡数后，即可解锁更好的奖池，奖励更多，金额更大！\r\n3.若在限时提现内继续进行转盘抽奖，可选择覆盖当前的限时提现机会！</color></size>");
            listStr.Add("<size=25><color=#FAC026>提现失败原因：</color></size>\r\n<size=18><color=#C5B8FF>1.游戏未绑定微信\r\n2.微信未绑定银行卡\r\n3.今日提现次数达到5次\r\n4.今日提现人数过多，累计金额达到100万元。\r\n5.玩家所在的地区，网络波动导致异常。</color></size>");

            explainObj.EnterPanelUpdate(listStr);
        });
        recordBt.onClick.AddListener(() =>
        {
            UIManager.Instance.ShowPopUp<WithdrawRecordUI>().OnOpen(RedWithdrawData.Instance.redData.records);
        });
        yinBt.onClick.AddListener(() =>
        {
            Util.Singleton<AdControl>.Instance.ToYin();

        });
        userBt.onClick.AddListener(() =>
        {
            Util.Singleton<AdControl>.Instance.ToUser();
        });
        tiBt.onClick.AddListener(() =>
        {
            // Only a tier whose CanGet passes starts a withdrawal, and a tier with Mon above 1
            // stops at the daily-limit tip before any request.
            if (wList[tabInd].CanGet())
            {
                var config = wList[tabInd].config;
                if (config.Mon > 1)
                {
                    TipScript.mThis.ShowTipTwo("今日系统提现金额已达上限，请明日再试");
                    return;
                }

                // The key is picked by how many uses are spent: GetNum 3 with wxDic 3 gives
                // Keys[0], and after one accepted withdrawal wxDic 2 gives Keys[1].
                int getnum = config.GetNum - WalletCtro.walletData.wxDic[config.Id];
                string currKey = config.Keys[getnum];
                // The button is disabled for 2 seconds of game time by a one-shot TimerSystem
                // task, whatever the reply.
                tiBt.interactable = false;
                TimerSystem.Instance.AddTimeTask(() =>
                {
                    tiBt.interactable = true;
                }, 2, 1, false, PETimeUnity.Second);
                WeChatContral.Instance.Withdraw(currKey, (v) =>
                {
                    // Replies "1" or "213" take the success path, with a tip and a popup.
                    if (v == "1" || v == "213")
                    {
                        TipScript.mThis.ShowTipTwo("提现成功，请留意微信信息！");
                        UIManager.Instance.ShowPopUp<WithdrawSucceedUI>().OnShow(config.Mon.ToString());

                        RedWithdrawData.Instance.OnRedIconWD(currKey, config.Mon);
                        WalletCtro.walletData.wxDic[config.Id]--;
                        WalletCtro.Save();
                        Util.Singleton<AdControl>.Instance.UMParsSave("withdraw_get", RedWithdrawData.Instance.redData.withdrawTimes + "_" + config.Mon);
                        CenterManager.AddWx(config.Mon);
                        UpdateView();
                        GetDiNum();
                        MesBoxScript.mThis.ShowPlayGet(config.Mon + "");
                    }
                    else if (v.Contains("402") || v.Contains("209"))
                    {
                        // Replies containing "402" or "209" do the same bookkeeping as success,
                        // with a different tip and no success popup.
                        TipScript.mThis.ShowTipTwo("该额度只能提现1次!");
                        RedWithdrawData.Instance.OnRedIconWD(currKey, config.Mon);
                        WalletCtro.walletData.wxDic[config.Id]--;
                        WalletCtro.Save();
                        CenterManager.AddWx(config.Mon);
                        UpdateView();
                        GetDiNum();
                        MesBoxScript.mThis.ShowPlayGet(config.Mon + "");
                        Util.Singleton<AdControl>.Instance.UMParsSave("withdraw_get", RedWithdrawData.Instance.redData.withdrawTimes + "_" + config.Mon);
                    }
                    else if (v.Contains("214"))
                    {
                        // Replies containing "214" only show a tip, and the tier count is
                        // unchanged.
                        TipScript.mThis.ShowTipTwo("提现过于频繁，请稍后再试！");
                    }
                    else if (v != "")
                    {

                        // Any other non-empty reply shows a failure tip; an empty reply shows
                        // nothing.
                        TipScript.mThis.ShowTipTwo("提现失败！");
                    }
                });
            }
        });
    }

    /// <summary>
    /// Sets diNum to the smallest tier still above the balance. Tiers are sorted largest first and
    /// each match overwrites nextTier, so the last match wins: tiers 1, 0.5 and 0.3 with 4000 券 (0.4
    /// yuan) give 0.5. If the balance reaches every tier, diNum stays 0.
    /// </summary>
    public void GetDiNum()
    {
        var list = StaticData.Instance.GetInfoList<WalletConfig>();
        list.Sort((p1, p2) => { return p2.Mon.CompareTo(p1.Mon); });
        float nextTier = 0;
        for (int i = 0; i < list.Count; i++)
        {
            // money is in 券; dividing by 10000 gives yuan to compare with Mon.
            if (WalletCtro.walletData.money / 10000f < list[i].Mon)
            {
                nextTier = list[i].Mon;
            }
        }
        
        WalletCtro.walletData.diNum = nextTier;
        // needAd is the whole tier in 券 divided by the reward per ad, rounded up. 0.5 yuan is
        // 5000, and with redRew 300 that is 16.67, so 17. With no packet rolled yet in this run the
        // reward per ad is rolled here.
        if (CSingleton<RedManager>.Instance.redRew == 0) { CSingleton<RedManager>.Instance.RandomRew(RedIn.Order); }
        WalletCtro.walletData.needAd = (int)Mathf.Ceil( WalletCtro.walletData.diNum * 10000 / CSingleton<RedManager>.Instance.redRew);
        WalletCtro.Save();
        EventSystem.Broadcast(InDefine.RedIconWD);
    }

    public override void Show()
    {
        base.Show();
        UpdateView();
        // A plain Show drops any callback left by RedToWallet, so Hide then runs none.
        call = null;
        Util.Singleton<AdControl>.Instance.UMTimesSave("withdraw_show");
    }

    public void RedToWallet(System.Action c)
    {
        base.Show();
        UpdateView();
        call = c;
        Util.Singleton<AdControl>.Instance.UMTimesSave("withdraw_show");
    }

    public void UpdateView()
    {
        monTF.text = WalletCtro.walletData.money + " <size=30>红包券</size>";
        // f2 rounds to two decimals, e.g. 4321 券 shows ≈0.43元.
        yuanTF.text = "≈" + (WalletCtro.walletData.money / 10000f).ToString("f2") + "元";
        var list = StaticData.Instance.GetInfoList<WalletConfig>();
        for (int i = 0; i < list.Count; i++)
        {
            // Configs beyond the length of wList are skipped.
            if (wList.Count > i)
            {
                wList[i].Init(list[i], i);
            }
        }
        // Runs ClickDeal on the selected tier one frame later, after every item has been
        // reinitialised; each call queues a new one-shot task.
        TimerSystem.Instance.AddFrameTask(() =>
        {
            wList[tabInd].ClickDeal();
        }, 1, 1, PETimeUnity.Second);

    }

    public override void Hide()
    {
        base.Hide();
        // The callback runs at most once and is then cleared, so later Hides skip it; closeBt
        // reaches here too.
        if (call != null)
        {
            call();
            call = null;
        }
    }
}
