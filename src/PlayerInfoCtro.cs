/// <summary>
/// The player's account data: the withdrawal records and the piggy bank. ForChu loads both saves
/// at start-up; RefreshData starts a new day of withdrawal counters (MainPage.ResetData calls it
/// once per game day).
/// </summary>
public class PlayerInfoCtro : CSingleton<PlayerInfoCtro>
{
    public void ForChu()
    {
        RedWithdrawData.Load();
        PiggyBankData.Load();
    }

    public void RefreshData()
    {
        RedWithdrawData.Instance.redDayData = new RedWithdrawDayInfo();
        RedWithdrawData.Instance.SaveData();
    }
}
