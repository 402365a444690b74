using System.Collections.Generic;
using BayatGames.SaveGamePro;

/// <summary>
/// One cash withdrawal: the payout key, the amount in yuan and when it was paid (Unix seconds of
/// the game clock).
/// </summary>
public class WithdrawRecord
{
    public string key;
    public float money;
    public long time;
}

public class RedWithdrawInfo
{
    public List<WithdrawRecord> records = new List<WithdrawRecord>();
    public int withdrawTimes;
    // The 红包券 (red icons) held: the wallet balance, which OnRedIconWD spends.
    public int redIcon { get { return (int)WalletCtro.walletData.money; } }
    public int voucher;
    public float voucherPro;
    public float withdrawRmb;
}

/// <summary>
/// Today's counters; PlayerInfoCtro.RefreshData replaces them on a new game day.
/// </summary>
public class RedWithdrawDayInfo
{
    public int[] todayLuckys = new int[3];
    public int todayVucher;
    public float todayWithdrawRmb;
}

/// <summary>
/// Saved withdrawal history of the wallet (红包券 paid out to WeChat), in "RedWithdrawData.dat".
/// </summary>
public class RedWithdrawData
{
    private static RedWithdrawData instance;
    public static RedWithdrawData Instance
    {
        get
        {
            if (instance == null)
            {
                Load();
            }
            return instance;
        }
    }

    public RedWithdrawInfo redData = new RedWithdrawInfo();
    public RedWithdrawDayInfo redDayData = new RedWithdrawDayInfo();

    public static void Load()
    {
        instance = SaveGame.Load<RedWithdrawData>("RedWithdrawData.dat") ?? new RedWithdrawData();
    }

    public void SaveData()
    {
        SaveGame.Save<RedWithdrawData>("RedWithdrawData.dat", this);
    }

    /// <summary>
    /// A withdrawal of money yuan paid with key: recorded, counted in the totals, and taken from
    /// the wallet balance (10000 红包券 a yuan), which WalletPage shows again right after.
    /// </summary>
    public void OnRedIconWD(string key, float money)
    {
        redData.records.Add(new WithdrawRecord { key = key, money = money, time = Helper.GetNowTimestamp() });
        redData.withdrawTimes++;
        redData.withdrawRmb += money;
        redDayData.todayWithdrawRmb += money;
        SaveData();
        WalletCtro.walletData.money -= money * 10000;
        WalletCtro.Save();
    }
}
