/*
 * Tracks the cutter game's remaining plays, refresh time and reached level in the static
 * flyCutterData. ForChu loads that data from a save file, and every change writes it back. Config
 * lazily takes the first FlyCutterConfig row. Spending a play from a full count starts the refresh
 * timer, and RefreshData restores MaxTimes once the current timestamp passes it. MainRedPoint
 * refreshes first and then reports whether any plays are left.
 */
using BayatGames.SaveGamePro;
using EasyExcelGenerated;
using UnityEngine;

public class FlyCutterCtro : CSingleton<FlyCutterCtro>
{
    #region 变量

    private FlyCutterConfig config;

    public FlyCutterConfig Config
    {
        get
        {
            if (config == null)
            {
                config = StaticData.Instance.GetInfoList<FlyCutterConfig>()[0];
            }

            return config;
        }
        set { config = value; }
    }


    public static FlyCutterData flyCutterData = new FlyCutterData();

    #endregion

    #region 数据存取

    public void ForChu()
    {
        FlyCutterData data = SaveGame.Load<FlyCutterData>("FlyCutterData.dat");
        if (data != null)
        {
            flyCutterData = data;
        }
        else
        {
            // With no save yet, NextRefreshTime is 0, so a positive timestamp resets the plays to
            // MaxTimes and writes the file.
            RefreshData();
        }
    }

    public void Save()
    {
        SaveGame.Save<FlyCutterData>("FlyCutterData.dat", flyCutterData);
    }

    #endregion

    #region 数据操作

    public void RefreshData()
    {
        if (Helper.GetNowTimestamp() > flyCutterData.NextRefreshTime)
        {
            flyCutterData.PlayTimes = Config.MaxTimes;
        }

        Save();
    }

    public void AddGameTimes(int value)
    {
        flyCutterData.PlayTimes += value;
        // Clamped to MaxTimes: with MaxTimes 5, 4 plays plus 3 gives 5.
        flyCutterData.PlayTimes = Mathf.Min(flyCutterData.PlayTimes, Config.MaxTimes);
        Save();
    }

    public bool PlayGame()
    {
        if (flyCutterData.PlayTimes > 0)
        {
            PlayTimesReduce();
            return true;
        }
        else
        {
            TipScript.mThis.ShowTip("挑战次数不足");
            return false;
        }
    }
    
    void PlayTimesReduce(int value = 1)
    {
        if (flyCutterData.PlayTimes == Config.MaxTimes)
        {
            // Set only when the count is full, so later plays in the same period don't push the
            // refresh back; a RefreshTime of 30 adds 1800 to the timestamp.
            flyCutterData.NextRefreshTime =
                Helper.GetNowTimestamp() + (long) Config.RefreshTime * 60; //下次游戏重置时间
        }

        flyCutterData.PlayTimes -= value;
        Save();
    }

    public void EndLevel()
    {
        flyCutterData.MaxLevel++;
        Save();
    }

    public bool MainRedPoint()
    {
        RefreshData();

        if (flyCutterData.PlayTimes > 0)
        {
            return true;
        }

        return false;
    }

    #endregion
}

public class FlyCutterData
{
    public int PlayTimes;
    public long NextRefreshTime;
    public int MaxLevel = 1;
}
