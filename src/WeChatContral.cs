using System;
using System.Collections.Generic;
using EasyExcelGenerated;
using UniRx;
using UnityEngine;
using WeChatStandIn;

/// <summary>
/// The game's WeChat client: the player's profile (filled by MainPage from LoadCtro.loadData) and
/// cash withdrawals. A withdrawal sends a payout key from a config table with its amount; the
/// service answers a result code ("1"/"213" paid, "402"/"209" key already used, "214" too
/// frequent, "" no answer, anything else failed).
/// </summary>
public class WeChatContral : CSingleton<WeChatContral>
{
    public ReactiveProperty<string> name = new ReactiveProperty<string>();
    public ReactiveProperty<string> useId = new ReactiveProperty<string>();
    public ReactiveProperty<Sprite> icon = new ReactiveProperty<Sprite>();

    public void Withdraw(string key, Action<string> resultCode)
    {
        WeChatService.Withdraw(key, MoneyOfKey(key), resultCode);
    }

    /// <summary>
    /// The amount in yuan a payout key stands for: a wallet tier (WalletConfig.Keys), a sign-in
    /// day (SignInConfig.key), a lottery cell (RunLightConfig.Key) or a piggy bank tier
    /// (PiggBankKeys); 0 for an unknown key.
    /// </summary>
    float MoneyOfKey(string key)
    {
        StaticData data = CSingleton<StaticData>.Instance;
        foreach (WalletConfig c in data.GetInfoList<WalletConfig>() ?? new List<WalletConfig>())
        {
            if (c.Keys != null && Array.IndexOf(c.Keys, key) >= 0) return c.Mon;
        }
        foreach (SignInConfig c in data.GetInfoList<SignInConfig>() ?? new List<SignInConfig>())
        {
            if (c.key == key) return c.videoReward;
        }
        foreach (RunLightConfig c in data.GetInfoList<RunLightConfig>() ?? new List<RunLightConfig>())
        {
            if (c.Key != null && Array.IndexOf(c.Key, key) >= 0) return c.Num;
        }
        foreach (PiggBankKeys c in data.GetInfoList<PiggBankKeys>() ?? new List<PiggBankKeys>())
        {
            if (c.key == key) return c.money.TryParseFloat();
        }
        return 0;
    }
}
