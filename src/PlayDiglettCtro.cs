/*
 * Tracks the mole game's remaining plays, refresh time and best score in the static
 * playDiglettData. ForChu loads that data from a save file, and changes write it back. Config
 * lazily takes the first PlayDiglettConfig row, and the moles and holes read its Score and Prob
 * arrays. Spending a play from a full count starts the refresh timer, and RefreshData restores
 * MaxTimes once the timestamp passes it. MainRedPoint refreshes before reporting whether any plays
 * remain.
 */
using BayatGames.SaveGamePro;
using EasyExcelGenerated;
using UnityEngine;

public class PlayDiglettCtro : CSingleton<PlayDiglettCtro>
{
    #region 变量

    private PlayDiglettConfig config;

    public PlayDiglettConfig Config
    {
        get
        {
            if (config == null)
            {
                config = StaticData.Instance.GetInfoList<PlayDiglettConfig>()[0];
            }

            return config;
        }
        set { config = value; }
    }


    public static PlayDiglettData playDiglettData = new PlayDiglettData();

    #endregion

    #region 数据存取

    public void ForChu()
    {
        PlayDiglettData data = SaveGame.Load<PlayDiglettData>("PlayDiglettData.dat");
        if (data != null)
        {
            playDiglettData = data;
        }
        else
        {
            // With no save yet, NextRefreshTime is 0, so the count fills to MaxTimes and the file
            // is written.
            RefreshData();
        }
    }

    public void Save()
    {
        SaveGame.Save<PlayDiglettData>("PlayDiglettData.dat", playDiglettData);
    }

    #endregion

    #region 数据操作

    public void RefreshData()
    {
        if (Helper.GetNowTimestamp() > playDiglettData.NextRefreshTime)
        {
            playDiglettData.PlayTimes = Config.MaxTimes;
        }

        Save();
    }

    public void AddGameTimes(int value)
    {
        playDiglettData.PlayTimes += value;
        playDiglettData.PlayTimes = Mathf.Min(playDiglettData.PlayTimes, Config.MaxTimes);
        Save();
    }

    public bool PlayGame()
    {
        if (playDiglettData.PlayTimes > 0)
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
        // Set only from a full count, so later plays don't delay the reset; a RefreshTime of 30
        // adds 1800.
        if (playDiglettData.PlayTimes == Config.MaxTimes)
        {
            playDiglettData.NextRefreshTime =
                Helper.GetNowTimestamp() + (long) Config.RefreshTime * 60; //下次游戏重置时间
        }

        playDiglettData.PlayTimes -= value;
        Save();
    }

    public void EndGame(int score)
    {
        // Only a new best is saved: with a best of 120, a score of 90 changes nothing.
        if (score > playDiglettData.MaxScore)
        {
            playDiglettData.MaxScore = score;
            Save();
        }
    }

    public bool MainRedPoint()
    {
        RefreshData();
        
        if (playDiglettData.PlayTimes > 0)
        {
            return true;
        }

        return false;
    }
    
    #endregion
}

public class PlayDiglettData
{
    public int MaxScore;
    public int PlayTimes;
    public long NextRefreshTime;
}
