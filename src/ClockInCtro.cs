/*
 * Keeps the daily clock-in streak in the static clockInData, loads it in ForChu and writes it
 * after every change. Each counted press in MainSmallBellClick raises today's progress, and the
 * tenth press completes the day and extends the streak. RefreshData clears today's counters and
 * drops the streak when Helper.IsOneDayApart says the last completion is too far back. Claimed
 * reward tiers are bits of alreadyGetGrade, indexed by ClockInConfig row.
 */
using System.Collections.Generic;
using UnityEngine;

public class ClockInCtro : CSingleton<ClockInCtro>
{
    public static ClockInData clockInData = new ClockInData();

    public void ForChu()
    {
        var data = BayatGames.SaveGamePro.SaveGame.Load<ClockInData>("ClockInData.dat");
        if (data != null)
        {
            clockInData = data;
        }
    }

    public void Save()
    {
        // Keeps the best streak ever reached before writing.
        clockInData.maxTotalClockInTimes = Mathf.Max(clockInData.maxTotalClockInTimes, clockInData.totalClockInTimes);
        BayatGames.SaveGamePro.SaveGame.Save<ClockInData>("ClockInData.dat", clockInData);
    }

    public void RefreshData()
    {
        var lastClockInTime = Helper.GetDateTimeByTimestamp(clockInData.lastClockInTimestamp);

        // The day after the last completion is compared with game time, and the streak resets only
        // when the helper reports them apart.
        if (Helper.IsOneDayApart(GameClock.GetGameTime, lastClockInTime.AddDays(1)))
        {
            clockInData.totalClockInTimes = 0;
            clockInData.lastClockInTimestamp = 0;
        }

        clockInData.lastUpdateProgress = 0;
        clockInData.dayClockInProgress = 0;
        clockInData.dayClockInOver = false;
        Save();
    }

    public void MainSmallBellClick()
    {
        if (clockInData.dayClockInOver) return;
        clockInData.dayClockInProgress++;
        // For example, progress going from 9 to 10 completes the day, and later presses stop at
        // the guard above.
        if (clockInData.dayClockInProgress >= 10)
        {
            clockInData.totalClockInTimes++;
            clockInData.dayClockInOver = true;
            clockInData.lastClockInTimestamp = Helper.GetNowTimestamp();
        }
        clockInData.lastUpdateProgress = Helper.GetNowTimestamp();
        Save();
    }

    public bool MainRedPoint()
    {
        List<EasyExcelGenerated.ClockInConfig> infos = CSingleton<StaticData>.Instance.GetInfoList<EasyExcelGenerated.ClockInConfig>();

        for (int i = 0; i < infos.Count; i++)
        {
            if (infos[i].day <= clockInData.totalClockInTimes && CanGetPrize(i)) return true;
        }
        return false;
    }

    public bool CanGetPrize(int bit)
    {
        return GetFlagByBit(bit) == 0;
    }

    public int GetFlagByBit(int bit)
    {
        // For example, alreadyGetGrade 5 (binary 101) gives 1 for bit 0 and 0 for bit 1.
        return (clockInData.alreadyGetGrade >> bit) & 1;
    }

    public void SetFlayByBit(int bit)
    {
        clockInData.alreadyGetGrade |= 1 << bit;
    }
}
