/*
 * Saved state of the clock-in streak, owned and persisted by ClockInCtro.
 */
using UnityEngine;

public class ClockInData
{
    public int totalClockInTimes;
    public int dayClockInProgress;
    public bool dayClockInOver;
    public int alreadyGetGrade;
    public long lastClockInTimestamp;
    public long lastUpdateProgress;
    public int maxTotalClockInTimes;
}
