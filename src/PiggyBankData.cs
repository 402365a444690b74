using System;
using System.Collections.Generic;
using BayatGames.SaveGamePro;
using EasyExcelGenerated;
using UniRx;

public class PigData
{
    // Coins banked today; MainPage.ResetData moves them into sendGold on a new day. The piggy
    // bank shows deposit + sendGold.
    public int deposit;
    public int sendGold;
    public List<WithdrawRecord> records = new List<WithdrawRecord>();
    // The one-time piggy bank pop-up of the first day has been shown.
    public bool firIn;
    // The first piggy reward ever is a fixed 1000 (ConfigMgr.GetPigIcon clears it).
    public bool isFir = true;
}

/// <summary>
/// The piggy bank, saved in "PiggyBankData.dat". Coins enter only through
/// MainPlayManager.AddRew(RewType.Pig), when the flown coins land.
/// </summary>
public class PiggyBankData
{
    private static PiggyBankData instance;
    public static PiggyBankData Instance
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

    public PigData pigData;
    private readonly Subject<int> panelNeedUpdate = new Subject<int>();

    /// <summary>
    /// Sends the deposit each time the piggy bank data changes or a piggy reward is announced.
    /// </summary>
    public IObservable<int> PanelNeedUpdate
    {
        get { return panelNeedUpdate; }
    }

    public List<PiggBankKeys> bankKeys
    {
        get { return CSingleton<StaticData>.Instance.GetInfoList<PiggBankKeys>(); }
    }

    public static void Load()
    {
        if (instance == null)
        {
            instance = new PiggyBankData();
        }
        instance.pigData = SaveGame.Load<PigData>("PiggyBankData.dat") ?? new PigData();
    }

    public void SaveData()
    {
        SaveGame.Save<PigData>("PiggyBankData.dat", pigData);
        panelNeedUpdate.OnNext(pigData.deposit);
    }

    /// <summary>
    /// A page shows a piggy reward of add coins that the player takes with its Get button, which
    /// flies them as RewType.Pig into AddRew; adding them here as well would count them twice, so
    /// this only tells the piggy bank panels to refresh.
    /// </summary>
    public void UpdatePiggyBank(int add)
    {
        panelNeedUpdate.OnNext(pigData.deposit);
    }
}
