/*
 * Saved structures for daily tasks and achievements. DayTaskAchiData holds the watch-video
 * cooldown and three dictionaries that DayTaskAchiCtro fills from config. Achievement and DayTask
 * keep stored progress, but their getters pull values for some types from other managers, so the
 * stored field is not always what is read.
 */
using System.Collections.Generic;
using EasyExcelGenerated;

[System.Serializable]
public class DayTaskAchiData
{
    /// <summary>
    /// The default of 0 makes the watch-video task available at once.
    /// </summary>
    public long NextWatchViewTimestamp = 0;

    /// <summary>
    /// Key->成就ID ,Value->Achievement
    /// </summary>
    public Dictionary<int, Achievement> achiKeyIDDict = new Dictionary<int, Achievement>();

    /// <summary>
    /// Key->成就类型 ,Value->Achievement
    /// </summary>
    public Dictionary<int, Achievement> achiKeyTypeDict = new Dictionary<int, Achievement>();

    /// <summary>
    /// Key->每日任务表的类型 ,Value->DayTask
    /// </summary>
    public Dictionary<int, DayTask> dayTaskDict = new Dictionary<int, DayTask>();

}

public class Achievement
{
    private int id;
    private int type;

    private int progress;
    public int AchiType { get { return type; } }

    public bool PrizeGetState = false;

    public Achievement(int _id, int _type)
    {
        id = _id;
        type = _type;
    }

    /// <summary>
    /// The getter picks a source by type. The listed day-task-backed types return that day task's
    /// running total, CollectSpecifiedQuantityOfStars and GroupMenCard read
    /// MainPlayManager.playData, and the rest read the stored progress of whichever Achievement
    /// holds the type in achiKeyTypeDict. The setter always stores locally.
    /// </summary>
    public int Progress
    {
        get
        {
            switch (type)
            {
                case (int)global::AchiType.PassSpecifiedLevels://关卡特殊处理，我觉得和每日任务的一样，我们出一个指定id的爽玩，但是成就出的是当前的关卡id。
                    // The achievement type number is used directly as a day-task key, and a type
                    // with no matching day task yields 0.
                    return GetProgressByDayTask(type);

                case (int)global::AchiType.CollectSpecifiedQuantityOfStars:
                    return MainPlayManager.playData.starNum;

                case (int)global::AchiType.WatchingVideo:
                    return GetProgressByDayTask(type);

                case (int)DayTaskAndAchiType.WatchView:
                    return GetProgressByDayTask(type);

                case (int)global::AchiType.PlayOneDay:
                    return GetProgressByDayTask(type);

                case (int)global::AchiType.GroupMenCard:
                    return (int)MainPlayManager.playData.coin;

                default:
                    // For example, two achievement ids of one type both read the stored progress
                    // of the first one.
                    return GetProgressByAchievement(type);
            }

        }
        set
        {
            this.progress = value;
        }
    }

    int GetProgressByDayTask(int type)
    {
        var data = CSingleton<DayTaskAchiCtro>.Instance.GetDayTaskByType(type);
        if (data != null)
        {
            return data.DayTaskTotalProgress;
        }
        return 0;
    }

    int GetProgressByAchievement(int type)
    {
        var data = CSingleton<DayTaskAchiCtro>.Instance.GetAchiByType(type);
        if (data != null)
        {
            return data.progress;
        }
        return 0;
    }
}

public class DayTask
{
    private int type;
    private int dayTaskProgress;
    /// <summary>
    /// RefreshDayTaskProgress never clears this, so it can exceed any single day's count.
    /// </summary>
    public int DayTaskTotalProgress = 0;
    public bool DayTaskPrizeGetState = false;

    public DayTask(int dayTaskType)
    {
        type = dayTaskType;
    }

    public int DayTaskProgress
    {
        get
        {
            switch (type)
            {
                // ClockIn reads today's presses from ClockInCtro, and writes to this property do
                // not change what it returns.
                case (int)DayTaskAndAchiType.ClockIn:
                    return ClockInCtro.clockInData.dayClockInProgress;

                default:
                    return dayTaskProgress;
            }
        }
        set
        {
            this.dayTaskProgress = value;
        }
    }
}
