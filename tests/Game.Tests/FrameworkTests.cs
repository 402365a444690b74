/*
 * Runs TimerSystem, EventSystem and ObjectPool in process, stepping time with EngineLoop.Run. The
 * constructor resets the loop, and xUnit builds a new instance for each test.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>The game's own framework rules that every job rests on, run in process.</summary>
public class FrameworkTests
{
    public FrameworkTests() => EngineLoop.Reset();

    [Fact]
    public void TimerRunsAfterItsDelayRepeatsByCountAndStopsWhenDeleted()
    {
        TimerSystem timers = MonoSingleton<TimerSystem>.Instance;
        int once = 0, forever = 0;
        int first = timers.AddTimeTask(() => once++, 1f, 2);
        int second = timers.AddTimeTask(() => forever++, 1f, 0);
        Assert.True(first > 0 && second != first);
        // With a 1 s delay there is no call at 0.9 s and one by 1.1 s. By 3.1 s, a count of 2 caps
        // once at 2, while count 0 has fired forever three times.
        EngineLoop.Run(0.9f);
        Assert.Equal(0, once);
        EngineLoop.Run(0.2f);
        Assert.Equal(1, once);
        EngineLoop.Run(2f);
        Assert.Equal(2, once);
        Assert.Equal(3, forever);
        timers.DeleteTimeTask(second);
        EngineLoop.Run(2f);
        Assert.Equal(3, forever);
        Assert.True(timers.AddTimeTask(() => { }, 1f) > second);
    }

    [Fact]
    public void EventsReachOnlyTheListenersOfTheirId()
    {
        var got = new List<object>();
        System.Action<object> listener = o => got.Add(o);
        EventSystem.Register(EventEnum.PageRefreshByType, listener);
        // This broadcast is expected to arrive, so RefreshEquipPage shares PageRefreshByType's id;
        // RefreshData does not, and after Cancel nothing arrives.
        EventSystem.Broadcast(ManagerEvent.RefreshEquipPage, EquipPageType.VegType);
        EventSystem.Broadcast(EventEnum.RefreshData, 5);
        EventSystem.Cancel(EventEnum.PageRefreshByType, listener);
        EventSystem.Broadcast(EventEnum.PageRefreshByType, EquipPageType.FoodType);
        Assert.Equal(new object[] { EquipPageType.VegType }, got);
    }

    [Fact]
    public void PoolReusesAnUnspawnedObject()
    {
        ObjectPool pool = MonoSingleton<ObjectPool>.Instance;
        GameObject first = pool.Spawn("RewItem", "UI/");
        pool.Unspawn(first);
        Assert.False(first.activeSelf);
        GameObject again = pool.Spawn("RewItem", "UI/");
        Assert.Same(first, again);
        Assert.True(again.activeSelf);
        // While the first object is spawned out, the pool makes a new one.
        Assert.NotSame(first, pool.Spawn("RewItem", "UI/"));
    }
}
