/*
 * Keeps the daily sign-in and online-reward state in the static signInData, saved as
 * SignInData.dat. ForChu loads it and then calls RefreshData, which clears the online progress
 * when Helper.IsOneDayApart reports the stored online timestamp and the game clock apart. IsNewDay
 * makes the same check against the last sign-in timestamp.
 */
using BayatGames.SaveGamePro;
using UnityEngine;

public class SignInCtro : CSingleton<SignInCtro>
{
    public static SignInData signInData = new SignInData();

    public void ForChu()
    {
        SignInData data = SaveGame.Load<SignInData>("SignInData.dat");
        if (data != null)
        {
            signInData = data;
        }

        RefreshData();
    }

    public static void Save()
    {
        SaveGame.Save<SignInData>("SignInData.dat", signInData);
    }

    public bool MainRefreshRedPoint()
    {
        if (IsNewDay())
        {
            return true;
        }
        return false;
    }

    public bool OnlineRed()
    {
        // Grade 4 returns false before indexing, so OnLineConfig needs rows 0 to 3; a grade is
        // ready once onlineTimes reaches its duration.
        if (signInData.getOnlineGrade == 4)
        {
            return false;
        }
        var cs = CSingleton<StaticData>.Instance.GetInfoList<EasyExcelGenerated.OnLineConfig>();
        if (cs[signInData.getOnlineGrade].duration <= signInData.onlineTimes)
        {
            Util.Singleton<AdControl>.Instance.UMDaySave("online_arrive", getTime());
            return true;
        }
        return false;
    }

    public string getTime()
    {
        // Grades 1 to 4 map to the labels 1, 3, 5 and 10; any other grade, including 0, gives 1.
        switch (signInData.getOnlineGrade)
        {
            case 1:
                return "1";
            case 2:
                return "3";
            case 3:
                return "5";
            case 4:
                return "10";
            default:return "1";
        }
    }

    public bool IsNewDay()
    {
        System.DateTime dt = GameClock.GetGameTime;
        // A zero timestamp stands for no sign-in yet, so it counts as a new day.
        if (signInData.lastSignInTimestamp == 0)
        {
            return true;
        }
        else
        {
            System.DateTime newDt = Helper.GetDateTimeByTimestamp(signInData.lastSignInTimestamp);
            return Helper.IsOneDayApart(dt, newDt);
        }
    }

    public void RefreshData()
    {
        System.DateTime dt = GameClock.GetGameTime;
        System.DateTime newDt = Helper.GetDateTimeByTimestamp(signInData.onlineTimestamp);
        if (Helper.IsOneDayApart(dt, newDt))
        {
            signInData.onlineTimestamp = Helper.GetNowTimestamp();
            signInData.onlineTimes = 0;
            signInData.getOnlineGrade = 0;
            Save();
        }
    }
}
