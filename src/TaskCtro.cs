/*
 * Tracks progress through a numbered chain of main tasks and saves it with SaveGame under
 * "TaskData.dat". The static taskData holds the current task number, a finished flag and one float
 * counter per task type; the TaskConfig row whose id is taskNum decides which type counts and how.
 * Game events feed AddMainTaskTimes or the two Refresh handlers, which add to the counter and
 * redraw MainTaskPage through ShowTask, and NextTaskNum moves to the next id and may reset that
 * id's counter. Each change to progress is saved right away.
 */
using System;
using System.Collections.Generic;
using BayatGames.SaveGamePro;
using EasyExcelGenerated;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
/// <summary>
/// 任务控制器
/// </summary>
public class TaskCtro : CSingleton<TaskCtro>
{
    /// <summary>
    /// Shared by every caller; ForChu swaps in the saved copy when there is one.
    /// </summary>
    public static TaskData taskData = new TaskData();

    List<TaskConfig> configs;

    /// <summary>
    /// Loaded from StaticData on first access and cached after that.
    /// </summary>
    public List<TaskConfig> Configs
    {
        get
        {
            if (configs == null)
            {
                configs = StaticData.Instance.GetInfoList<TaskConfig>();
            }

            return configs;
        }
    }

    public TaskConfig config = null;

    private int maxTaskNum = 1;

    public int MaxTaskNum
    {
        get
        {
            // 1 works as the "not yet computed" value: the max is the TaskId of the last config
            // row, so a last row with TaskId 30 gives 30.
            if (maxTaskNum == 1 && Configs.Count > 0)
            {
                maxTaskNum = Configs[Configs.Count - 1].TaskId;
            }

            return maxTaskNum;
        }
    }

    public void ForChu()
    {
        var data = SaveGame.Load<TaskData>("TaskData.dat");
        if (data != null)
        {
            taskData = data;
        }
        else
        {
            // With no saved data the default taskData gets a zero counter for each distinct task
            // type, and duplicate types in the config are added once.
            InitTaskData();
        }
    }

    public void Save()
    {
        SaveGame.Save("TaskData.dat", taskData);
    }

    void InitTaskData()
    {
        for (int i = 0; i < Configs.Count; i++)
        {
            if (!taskData.paraDic.ContainsKey((TaskType) Configs[i].TaskType))
            {
                taskData.paraDic.Add((TaskType) Configs[i].TaskType, 0);
            }
        }
    }

    /// <summary>
    /// 查找可以进行的任务
    /// </summary>
    public void ShowTask()
    {
        // The config id equals taskNum; when no row matches, the task page is hidden.
        config = StaticData.Instance.GetInfo<TaskConfig>(taskData.taskNum);
        if (config != null)
        {
            MainTaskPage.mThis.UpdateMainTask(config);
        }
        else
        {
            MainTaskPage.mThis.Hide();
        }
    }

    public void NextTaskNum()
    {

        // With a max of 30, taskNum 29 moves to 30 and a call at 30 sets overAllTask instead.
        if (taskData.taskNum < MaxTaskNum)
        {
            taskData.taskNum = taskData.taskNum + 1;
            TaskConfig config = StaticData.Instance.GetInfo<TaskConfig>(taskData.taskNum);
            // In either branch the new task's counter is reset only when NeedOpen is 0, so other
            // tasks carry over progress already made for that type.
            if (config.TaskPars != 0)
            {
                TaskType type = (TaskType) StaticData.Instance.GetInfo<TaskConfig>(taskData.taskNum).TaskType;

                if (taskData.paraDic.ContainsKey(type))
                {
                    if (config.NeedOpen == 0)
                    {
                        taskData.paraDic[type] = 0;
                    }
                }
            }
            else
            {
                TaskType type = (TaskType) StaticData.Instance.GetInfo<TaskConfig>(taskData.taskNum).TaskType;

                if (taskData.paraDic.ContainsKey(type))
                {
                    if (config.NeedOpen == 0)
                    {
                        taskData.paraDic[type] = 0;
                    }
                }
            }
        }
        else
        {
            taskData.overAllTask = true;
        }

        Save();
    }

    /// <summary>
    /// 返回值表示不是该任务
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public bool AddMainTaskTimes(TaskType type, float times = 1, int taskPars = 0)
    {
        // Returns false when every task is done or the type is not the current task's; true means
        // the event matched, even if nothing was added.
        if (taskData.overAllTask)
        {
            return false;
        }

        var curConfig = StaticData.Instance.GetInfo<TaskConfig>(taskData.taskNum);
        var nowType = (TaskType) curConfig.TaskType;
        if (type == nowType)
        {
            if (taskData.paraDic.ContainsKey(nowType))
            {
                // A task with a nonzero TaskPars counts only events whose taskPars equals it, with
                // no upper limit on the counter.
                if (StaticData.Instance.GetInfo<TaskConfig>(taskData.taskNum).TaskPars != 0)
                {
                    if (taskPars != 0 &&
                        taskPars == StaticData.Instance.GetInfo<TaskConfig>(taskData.taskNum).TaskPars)
                    {
                        taskData.paraDic[nowType] += times;
                        Save();
                    }
                }
                else if (taskData.paraDic.ContainsKey(type) && taskData.paraDic[type] < curConfig.ParsTime)
                {
                    // Adds only while below ParsTime, but the add is not clamped: counter 9,
                    // ParsTime 10 and times 5 give 14.
                    taskData.paraDic[nowType] += times;

                    Save();
                }
            }

            ShowTask();

            return true;
        }

        return false;
    }

    public void RefreshPageByStarChange(object o = null)
    {
        if (taskData.overAllTask)
        {
            return;
        }

        var curConfig = StaticData.Instance.GetInfo<TaskConfig>(taskData.taskNum);
        var nowType = (TaskType) curConfig.TaskType;
        // Star changes only refresh the page for the three unlock task types.
        if (nowType == TaskType.ULFood || nowType == TaskType.ULPeo || nowType == TaskType.ULVeg)
        {
            ShowTask();
        }
    }

    public void RefreshPageByMoneyChange(object o = null)
    {
        if (taskData.overAllTask)
        {
            return;
        }

        // The event payload must be a boxed int or the cast throws; the amount becomes the
        // progress added to a Mon task.
        AddMainTaskTimes(TaskType.Mon, (int) o);
    }
}

/// <summary>
/// 所有任务数据
/// </summary>
public class TaskData
{
    /// <summary>
    /// Id of the current task row, starting at 1.
    /// </summary>
    public int taskNum;

    public bool overAllTask;

    /// <summary>
    /// Progress counters keyed by task type, shared by every task of the same type.
    /// </summary>
    public Dictionary<TaskType, float> paraDic;

    public TaskData()
    {
        taskNum = 1;
        overAllTask = false;

        paraDic = new Dictionary<TaskType, float>();
    }
}
