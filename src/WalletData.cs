/*
 * Holds the wallet state and saves it under "WalletData.dat"; when loading yields null, the
 * constructor defaults stay in place.
 */
using System.Collections.Generic;
using BayatGames.SaveGamePro;

/// <summary>
/// 微信提现控制
/// </summary>
public class WalletCtro : CSingleton<WalletCtro>
{
    public static WalletData walletData = new WalletData();

    public void ForChu()
    {
        var data = SaveGame.Load<WalletData>("WalletData.dat");
        if (data != null)
        {
            walletData = data;
        }
    }

    public static void Save()
    {
        SaveGame.Save("WalletData.dat", walletData);
    }
}

/// <summary>
/// 微信提现数据
/// </summary>
public class WalletData
{
    public float money;

    public float allGet;

    /// <summary>
    /// Keyed by WalletConfig id; WalletItemScript reads each value as the tries left today.
    /// </summary>
    public Dictionary<string, int> wxDic;

    public float diNum;

    public int needAd;

    public WalletData()
    {
        money = 0;
        wxDic = new Dictionary<string, int>();
        diNum = 0.3f;
        needAd = 2;
        allGet = 0;
    }
}
