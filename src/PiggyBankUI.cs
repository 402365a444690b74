/*
 * Shows the piggy bank total and pays today's deposit out to WeChat at the highest tier it
 * reaches. Awake wires the buttons and subscribes to PiggyBankData.PanelNeedUpdate, so saves and
 * announced rewards redraw the texts. Withdraw picks the tier with GetMoney and finds its key; on
 * a success reply it takes that tier's coins from deposit and saves, which triggers the redraw.
 */
using System.Collections.Generic;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The piggy bank: shows deposit + sendGold and pays today's deposit out to WeChat in the tiers
/// MainPage reports (0.3, 0.4, 0.5 yuan at 3000, 4000, 5000 coins), each with its PiggBankKeys key.
/// </summary>
public class PiggyBankUI : UIBase
{
    public Text numTF;
    public Text monTF;//可提现金额
    public Button getBtn;
    public Button closeBtn;

    List<float> depositList = new List<float> { 0.3f, 0.4f, 0.5f };
    bool opened;

    void Awake()
    {
        closeBtn.onClick.AddListener(() =>
        {
            AudioManager.Instance.BtClick();
            Hide();
        });
        getBtn.onClick.AddListener(Withdraw);
        // AddTo(this) ends the subscription when this component is destroyed.
        PiggyBankData.Instance.PanelNeedUpdate.Subscribe(d => UpdateView()).AddTo(this);
    }

    public override void Show()
    {
        base.Show();
        // Any Show, manual or not, stops OpenFirst from opening the panel again in this run.
        opened = true;
        UpdateView();
    }

    /// <summary>
    /// Opens the piggy bank the first time the main page shows in this run.
    /// </summary>
    public void OpenFirst()
    {
        if (!opened)
        {
            Show();
        }
    }

    // The highest tier today's deposit reaches, 0 below the first.
    float GetMoney()
    {
        float money = 0;
        foreach (float m in depositList)
        {
            // Tiers are in yuan at 10000 coins a yuan; a deposit of 4500 passes 0.3 and 0.4 but
            // not 0.5, so GetMoney returns 0.4.
            if (PiggyBankData.Instance.pigData.deposit >= m * 10000)
            {
                money = m;
            }
        }
        return money;
    }

    void UpdateView()
    {
        PigData data = PiggyBankData.Instance.pigData;
        numTF.text = (data.deposit + data.sendGold).ToString();
        monTF.text = GetMoney() + "元";
    }

    void Withdraw()
    {
        AudioManager.Instance.BtClick();
        float money = GetMoney();
        if (money == 0)
        {
            TipScript.mThis.ShowTipTwo("存钱罐满" + depositList[0] + "元才能提现");
            return;
        }
        // The tier is matched against the config's money text, e.g. "0.4".
        string key = PiggyBankData.Instance.bankKeys.Find(x => x.money == money.ToString()).key;
        // Stays off until the reply arrives, so a second tap cannot start another payout.
        getBtn.interactable = false;
        WeChatContral.Instance.Withdraw(key, v =>
        {
            getBtn.interactable = true;
            if (v == "1" || v == "213")
            {
                PigData data = PiggyBankData.Instance.pigData;
                // Only the tier's coins leave the deposit: 4500 paid at 0.4 leaves 500.
                data.deposit -= (int)(money * 10000);
                data.records.Add(new WithdrawRecord { key = key, money = money, time = Helper.GetNowTimestamp() });
                PiggyBankData.Instance.SaveData();
                EventSystem.Broadcast(ConstSystemEvent.OnConfirm);
                TipScript.mThis.ShowTipTwo("提现成功，请留意微信信息！");
                UIManager.Instance.ShowPopUp<WithdrawSucceedUI>().OnShow(money.ToString());
            }
            else if (v.Contains("214"))
            {
                TipScript.mThis.ShowTipTwo("提现过于频繁，请稍后再试！");
            }
            else if (v != "")
            {
                TipScript.mThis.ShowTipTwo("提现失败！");
            }
        });
    }
}
