using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 时间任务，一段时间后执行该任务
/// </summary>
public class PETimeTask
{
    public int id;
    public float destTime;
    public float dest;
    public Action callBack;
    public int count;
    public bool isRealtime;

    //构造函数
    public PETimeTask(int id, Action callBack, float dest, float destTime, int count, bool isRealtime)
    {
        this.id = id;
        this.callBack = callBack;
        this.dest = dest;
        this.destTime = destTime;
        this.count = count;
        this.isRealtime = isRealtime;
    }

    /// <summary>
    /// Returns true when the task is finished. A null callback finishes at once. An exception is
    /// logged and still counts as a run.
    /// </summary>
    public bool CallCallBack()
    {
        if (callBack == null)
        {
            Debug.Log("定时任务的回调为空");
            return true;
        }

        try
        {
            callBack();
        }
        catch (Exception e)
        {
            Debug.Log("调用定时任务回调出错...:" + e);
        }
        // count 1 is the last run. 0 repeats forever and is never decremented.
        if (count == 1)
            return true;
        if (count != 0)
            this.count--;
        // The next time advances from the previous target, not from now, so repeats do not drift:
        // dest 2 after destTime 10 gives 12.
        this.destTime += this.dest;
        return false;
    }
}

/// <summary>
/// 帧任务，每隔几帧执行下
/// </summary>
public class PEFrameTask
{
    public int id;
    public int destFrame;
    public int dest;
    public Action callBack;
    public int count;

    public PEFrameTask(int id, Action callBack, int dest, int destFrame, int count)
    {
        this.id = id;
        this.callBack = callBack;
        this.dest = dest;
        this.destFrame = destFrame;
        this.count = count;
    }

    /// <summary>
    /// 调用回调，并更新调用次数和下次调用时间
    /// </summary>
    /// <returns></returns>
    public bool CallCallBack()
    {
        // Same rules as PETimeTask, counted in frames.
        if (callBack == null)
        {
            Debug.Log("定时任务的回调为空");
            return true;
        }

        try
        {
            callBack();
        }
        catch (Exception e)
        {
            Debug.Log("调用定时任务回调出错...:" + e);
        }
        if (count == 1)
            return true;
        if (count != 0)
            this.count--;
        this.destFrame += this.dest;
        return false;
    }
}

public enum PETimeUnity
{
    Second,
}

/// <summary>
/// Runs the time and frame tasks from Update. Ids start at 1 and are never reused, so deleting a
/// stale id does nothing. A time task fires when its clock (Time.time, or
/// Time.realtimeSinceStartup when isRealtime) reaches destTime; a frame task when Time.frameCount
/// reaches destFrame, so a delay of 1 runs on the next frame. count 0 repeats until deleted.
/// </summary>
public class TimerSystem : MonoSingleton<TimerSystem>
{
    private int lastId;
    private readonly List<PETimeTask> timeTasks = new List<PETimeTask>();
    private readonly List<PEFrameTask> frameTasks = new List<PEFrameTask>();

    public int AddTimeTask(Action callBack, float delay, int count = 1, bool isRealtime = false, PETimeUnity unit = PETimeUnity.Second)
    {
        float now = isRealtime ? Time.realtimeSinceStartup : Time.time;
        int id = ++lastId;
        timeTasks.Add(new PETimeTask(id, callBack, delay, now + delay, count, isRealtime));
        return id;
    }

    public int AddTimeTask(Action callBack, float delay, PETimeUnity unit)
    {
        return AddTimeTask(callBack, delay, 1, false, unit);
    }

    /// <summary>
    /// delay and the repeat interval are counted in frames; unit is not used.
    /// </summary>
    public int AddFrameTask(Action callBack, int delay = 1, int count = 1, PETimeUnity unit = PETimeUnity.Second)
    {
        int id = ++lastId;
        frameTasks.Add(new PEFrameTask(id, callBack, delay, Time.frameCount + delay, count));
        return id;
    }

    /// <summary>
    /// Removes the time or frame task with this id, if it is still waiting.
    /// </summary>
    public void DeleteTimeTask(int id)
    {
        timeTasks.RemoveAll(t => t.id == id);
        frameTasks.RemoveAll(t => t.id == id);
    }

    void Update()
    {
        // Snapshots: a callback may add or delete tasks; one deleted meanwhile does not run.
        foreach (PETimeTask task in timeTasks.ToArray())
        {
            float now = task.isRealtime ? Time.realtimeSinceStartup : Time.time;
            if (now >= task.destTime && timeTasks.Contains(task) && task.CallCallBack())
            {
                timeTasks.Remove(task);
            }
        }
        foreach (PEFrameTask task in frameTasks.ToArray())
        {
            if (Time.frameCount >= task.destFrame && frameTasks.Contains(task) && task.CallCallBack())
            {
                frameTasks.Remove(task);
            }
        }
    }
}
