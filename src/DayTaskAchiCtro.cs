/*
 * Owns the saved daily-task and achievement state in the static dayTaskAchiData, together with the
 * two config lists. ForChu loads the save, reads the configs and adds entries for new config rows.
 * It must run before the red-point and cooldown methods, which read those lists. Progress arrives
 * through AddDayTaskSave and AddAchiSave, rewards are marked through the prize flags, and each
 * change is written at once. RefreshDayTaskProgress clears the daily part while the running totals
 * remain for achievements.
 */
using System.Collections.Generic;
using EasyExcelGenerated;
using UnityEngine;

public class DayTaskAchiCtro : CSingleton<DayTaskAchiCtro>
{

    public static DayTaskAchiData dayTaskAchiData = new DayTaskAchiData();

    List<AchievementConfig> achiConfigInfos;
    List<DayTaskConfig> dayTaskConfigInfos;

    public void ForChu()
    {
        var data = BayatGames.SaveGamePro.SaveGame.Load<DayTaskAchiData>("DayTaskAchiData.dat");
        if (data != null)
        {
            dayTaskAchiData = data;
        }
        achiConfigInfos = CSingleton<StaticData>.Instance.GetInfoList<AchievementConfig>();
        dayTaskConfigInfos = CSingleton<StaticData>.Instance.GetInfoList<DayTaskConfig>();

        // Every config id or type missing from the save (all of them on a new save) gets its
        // entry; saved entries keep their progress.
        InitDayTaskAchiData();
    }

    public void Save()
    {
        BayatGames.SaveGamePro.SaveGame.Save<DayTaskAchiData>("DayTaskAchiData.dat", dayTaskAchiData);
    }

    #region 红点

    //主页红点
    public bool MainRedPoint()
    {
        if (DayTaskPageRedPoint() || AchiPageRedPoint())
        {
            return true;
        }
        return false;
    }

    //每日任务红点
    public bool DayTaskPageRedPoint()
    {
        for (int i = 0; i < dayTaskConfigInfos.Count; i++)
        {
            var config = dayTaskConfigInfos[i];
            // For the ClockIn type, DayTaskProgress reads ClockInCtro's daily presses instead of
            // the stored value.
            var dayTask = GetDayTaskByType(config.type);
            if (dayTask == null) continue;
            if (dayTask.DayTaskPrizeGetState == false && dayTask.DayTaskProgress >= config.taskCount)
            {
                return true;
            }
        }
        return false;
    }

    //成就任务红点
    public bool AchiPageRedPoint()
    {
        for (int i = 0; i < achiConfigInfos.Count; i++)
        {
            var config = achiConfigInfos[i];
            // ForChu gives every configured achievement id an entry in the save.
            var data = GetAchiByID(config.Id); ;
            // Progress may be computed from play data or day-task totals, depending on the
            // achievement type.
            if (data.Progress >= config.taskCount && data.PrizeGetState == false)
            {
                return true;
            }
        }
        return false;
    }
    #endregion

    #region 刷新存储。
    private void InitDayTaskAchiData()
    {
        for (int i = 0; i < achiConfigInfos.Count; i++)
        {
            if (!dayTaskAchiData.achiKeyIDDict.ContainsKey(achiConfigInfos[i].Id))
                dayTaskAchiData.achiKeyIDDict[achiConfigInfos[i].Id] = new Achievement(achiConfigInfos[i].Id, achiConfigInfos[i].type);

            if (!dayTaskAchiData.achiKeyTypeDict.ContainsKey(achiConfigInfos[i].type))
            {
                // The type entry is the same object as the id entry of the first config of that
                // type, so later configs sharing the type read their progress through it.
                dayTaskAchiData.achiKeyTypeDict[achiConfigInfos[i].type] = dayTaskAchiData.achiKeyIDDict[achiConfigInfos[i].Id];
                // Only a newly created type entry gets the extra 3 progress, so reloading does not
                // add it again.
                if ((int)AchiType.NewOneDayPracPrac == achiConfigInfos[i].type)
                {
                    dayTaskAchiData.achiKeyTypeDict[achiConfigInfos[i].type].Progress += 3;
                }
                if ((int)AchiType.PlayFullScreenOneDay == achiConfigInfos[i].type)
                {
                    dayTaskAchiData.achiKeyTypeDict[achiConfigInfos[i].type].Progress += 3;
                }
            }
        }

        for (int i = 0; i < dayTaskConfigInfos.Count; i++)
        {
            // Configs that share a type share one DayTask.
            if (!dayTaskAchiData.dayTaskDict.ContainsKey(dayTaskConfigInfos[i].type))
                dayTaskAchiData.dayTaskDict[dayTaskConfigInfos[i].type] = new DayTask(dayTaskConfigInfos[i].type);
        }

        Save();
    }

    public void RefreshDayTaskProgress()
    {
        // Only daily progress and prize flags reset; DayTaskTotalProgress keeps growing and feeds
        // achievement progress. ClockIn's daily value is cleared by ClockInCtro.RefreshData,
        // because its getter ignores the stored field.
        foreach (var v in dayTaskAchiData.dayTaskDict)
        {
            v.Value.DayTaskProgress = 0;
            v.Value.DayTaskPrizeGetState = false;
        }

        Save();
    }

    public DayTask GetDayTaskByType(int type)
    {
        if (dayTaskAchiData.dayTaskDict.ContainsKey(type))
        {
            return dayTaskAchiData.dayTaskDict[type];
        }
        return null;
    }

    public void AddDayTaskSave(DayTaskAndAchiType type, int count = 1)
    {
        var data = GetDayTaskByType((int)type);
        // A type without an entry is ignored and nothing is saved.
        if (data != null)
        {
            // Both counters rise: the daily one for the task and the total for achievements that
            // read it.
            data.DayTaskProgress += count;
            data.DayTaskTotalProgress += count;
            Save();
        }
    }

    /// <summary>
    /// 添加成就存储
    /// </summary>
    /// <param name="type"></param>
    /// <param name="count"></param>
    /// <param name="isAdd">true代表你添加，false代表服务器给的数据进行存储</param>
    public void AddAchiSave(AchiType type, int count = 1, bool isAdd = true)
    {
        // Writes through the type entry, which every config of that type shares.
        var data = GetAchiByType((int)type);
        if (data != null)
        {
            // With isAdd false the count replaces the progress; count 7 sets 7 whatever was stored
            // before.
            if (isAdd) data.Progress += count;
            else data.Progress = count;
            Save();
        }
    }

    public Achievement GetAchiByID(int id)
    {
        if (dayTaskAchiData.achiKeyIDDict.ContainsKey(id))
        {
            return dayTaskAchiData.achiKeyIDDict[id];
        }
        return null;
    }

    public Achievement GetAchiByType(int type)
    {
        if (dayTaskAchiData.achiKeyTypeDict.ContainsKey(type))
        {
            return dayTaskAchiData.achiKeyTypeDict[type];
        }
        return null;
    }

    /// <summary>
    /// 成就领取奖励
    /// </summary>
    /// <param name="achi"></param>
    public void GetPrizeSuccess(Achievement achi)
    {
        achi.PrizeGetState = true;
        Save();
    }
    #endregion

    #region 任务相关
    public bool CanWatchView()
    {
        var nowTimestamp = Helper.GetNowTimestamp();
        // The check is strictly after the stored time, and the default of 0 lets the first watch
        // through.
        if (nowTimestamp > dayTaskAchiData.NextWatchViewTimestamp) return true;
        return false;
    }

    public void RefreshWatchViewTime()
    {
        var nowTimestamp = Helper.GetNowTimestamp();
        // The cooldown comes from the second DayTaskConfig row, so that list needs at least two
        // rows, and cdTime must use the same units as Helper's timestamps.
        dayTaskAchiData.NextWatchViewTimestamp = dayTaskConfigInfos[1].cdTime + nowTimestamp;
        Save();
    }

    #endregion
}
