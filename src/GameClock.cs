using System;

/// <summary>
/// The game's clock: every date the game saves or compares is read here.
/// </summary>
public static class GameClock
{
    public static DateTime GetGameTime
    {
        get { return DateTime.Now; }
    }
}
