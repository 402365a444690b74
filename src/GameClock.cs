using System;
using UnityEngine;

/// <summary>
/// The game's clock: every date the game saves or compares is read here. It is the wall clock at
/// the start moved on by the player loop's real time, as on a device, where both run together.
/// </summary>
public static class GameClock
{
    static readonly DateTime start = DateTime.Now;

    public static DateTime GetGameTime
    {
        get { return start.AddSeconds(Time.realtimeSinceStartup); }
    }
}
