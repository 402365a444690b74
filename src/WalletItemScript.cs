/*
 * One withdrawal option in the wallet list. Every item listens for WXMoneyLook; a tap broadcasts
 * this item's config, each item marks itself chosen only when the ids match, the chosen one writes
 * its index to WalletPage.tabInd, and all of them redraw.
 */
using EasyExcelGenerated;
using UnityEngine;
using UnityEngine.UI;

public class WalletItemScript : MonoBehaviour
{
    public Button noBt;
    public Button ligBt;

    public Text monTF;
    public Text tTF;

    public WalletConfig config;

    private int curInd;

    public bool isChoose;

    private void Start()
    {
        noBt.onClick.AddListener(() => { ClickDeal(); });

        EventSystem.Register(EventDefine.WXMoneyLook, (o) =>
        {
            var chosen = (WalletConfig) o;
            isChoose = chosen.Id == config.Id;
            if (isChoose)
            {
                UIManager.Instance.GetBase<WalletPage>().tabInd = curInd;
            }

            UpdateView();
        });
    }

    public void ClickDeal()
    {
        EventSystem.Broadcast(EventDefine.WXMoneyLook, config);
    }

    public void Init(WalletConfig c, int ind)
    {
        config = c;
        curInd = ind;
        UpdateView();
    }

    public void UpdateView()
    {
        // Colour shows selection, and the amount is followed by a smaller unit label.
        monTF.text = "<color='" + (isChoose ? "#694420" : "#4462a8") + "'><b>" + config.Mon +
                     "</b><size=24>元</size></color>";
        ligBt.gameObject.SetActive(isChoose);
        // The indexer throws when wxDic has no entry for this id.
        tTF.text = "今日" + WalletCtro.walletData.wxDic[config.Id] + "次";
    }

    /// <summary>
    /// 能否提取
    /// </summary>
    /// <returns></returns>
    public bool CanGet()
    {
        // The threshold is Mon times 10000: an option with Mon 1 needs a balance of at least
        // 10000.
        if (WalletCtro.walletData.money < config.Mon * 10000)
        {
            TipScript.mThis.ShowTipTwo("当前红包券不足" + config.Mon * 10000);
            return false;
        }

        if (WalletCtro.walletData.wxDic[config.Id] <= 0)
        {
            TipScript.mThis.ShowTipTwo("该额度今天已无提现次数");
            return false;
        }

        return true;
    }
}
