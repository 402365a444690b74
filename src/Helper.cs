/*
 * Static game utilities on a singleton: Unix-second timestamps and day comparison, bit flags
 * packed into an int, countdown text, equipment lookup in the player's purchase lists, and money
 * abbreviation. The only shared state is the two static fields: a local-time 1970 start date for
 * turning timestamps back into dates, and one regex used for title templates.
 */
using System;
using System.Collections.Generic;

using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;



public class Helper : CSingleton<Helper>
{
    static DateTime dtStart = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
    static System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex("{}");
    
    /// <summary>
    /// 根据DateTime时间获得Timestamp
    /// </summary>
    /// <returns></returns>
    public static long GetTimestampByTimeDate(DateTime dateTime)
    {
        // The UTC tick count minus a fixed tick offset is divided by ticks per second, so any
        // fraction of a second is truncated.
        return (dateTime.ToUniversalTime().Ticks - 621355968000000000L) / TimeSpan.TicksPerSecond;
    }

    /// <summary>
    /// 根据Timestamp获得DateTime
    /// </summary>
    /// <param name="timestemp"></param>
    /// <returns></returns>
    public static DateTime GetDateTimeByTimestamp(long timestemp)
    {
        // The reverse conversion starts from the local-time dtStart, so the result is in local
        // time and the input is not converted to UTC first.
        return dtStart.Add(new TimeSpan(timestemp * TimeSpan.TicksPerSecond));
    }


    /// <summary>
    /// 获取当前游戏时间Timestamp
    /// </summary>
    /// <returns></returns>
    public static long GetNowTimestamp()
    {
        return GetTimestampByTimeDate(GameClock.GetGameTime);
    }

    /// <summary>
    /// 是否跨越一整天了,用于每日签到
    /// </summary>
    /// <param name="t1"></param>
    /// <param name="t2"></param>
    /// <returns></returns>
    public static bool IsOneDayApart(DateTime t1, DateTime t2)
    {
        // True when t1's date is after t2's: a later field counts only when the fields above it
        // are equal.
        if (t1.Year > t2.Year)
            return true;
        if (t1.Year == t2.Year && t1.Month > t2.Month)
            return true;
        if (t1.Year == t2.Year && t1.Month == t2.Month && t1.Day > t2.Day)
            return true;

        // Dates that match and differ only in the time of day, or where t1 is earlier, give false.
        return false;
    }

    /// <summary>
    /// 与一个常数做与运算，0为不开启/领取，1开启/领取
    /// </summary>
    /// <param name="state"></param>
    /// <param name="bit">需要领取/开启的位置</param>
    /// <returns></returns>
    public static int GetFlagByBit(int state, int bit)
    {

        // Example: state 5 (binary 101) gives 1 for bit 2 and 0 for bit 1.
        return (state >> bit) & 1;
    }

    /// <summary>
    /// 与一个常数做或运算，设置一个flag，需要开启的状态的位为1
    /// </summary>
    /// <param name="state"></param>
    /// <param name="bit"></param>
    /// <returns></returns>
    public static int SetFlayByBit(int state, int bit)
    {
        // The |= only changes the local copy, so callers must store the returned value: state 5
        // with bit 1 returns 7.
        return state |= 1 << bit;
    }

    /// <summary>
    /// The format is split on '-' into hour, minute and second labels, and any other segment count
    /// yields the placeholder string. Leading zero units are dropped, so 3725 seconds gives
    /// "1小时2分5秒" and 65 gives "1分5秒"; a zero minute is still shown when hours are present.
    /// </summary>
    public static string FormatCDTime(int totalSeconds, string format = "小时-分-秒")
    {
        string[] split = format.Split('-');
        if (split.Length != 3) return "*****";

        int hour = totalSeconds / 3600;
        int min = (totalSeconds - (3600 * hour)) / 60;
        int sec = totalSeconds % 60;

        string result = "";

        if (hour > 0)
        {
            result = string.Format("{0}{1}{2}{3}{4}{5}", hour, split[0], min, split[1], sec, split[2]);
        }
        else if (min > 0)
        {
            result = string.Format("{0}{1}{2}{3}", min, split[1], sec, split[2]);
        }
        else
        {
            result = string.Format("{0}{1}", sec, split[2]);
        }

        return result;
    }

    /// <summary>
    /// 根据ID查找其data
    /// </summary>
    /// <param name="type">装备种类</param>
    /// <param name="id">装备id</param>
    /// <returns></returns>
    public static EquipBaseData GetDataByList(EquipType type, int id)
    {
        // The dictionary indexer throws when the type has no list, and a missing id falls through
        // to null.
        List<EquipBaseData> lst = MainPlayManager.playData.equipBuyDic[type];
        for (int i = 0; i < lst.Count; i++)
        {
            if (lst[i].equipId == id)
            {
                return lst[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Same abbreviation as the extension version, except amounts under 1000 come back as the
    /// truncated integer text rather than the float's own text.
    /// </summary>
    public static string ConvertMoney(float _money)
    {
        if (_money > int.MaxValue)
        {
            return (_money / 1000000000).ToString("f2") + "B";
        }

        string s = "" + (int) _money;
        # region 钱数格式化
        if (s.Length >= 10)
        {
            // Billion: 10 digits or more
            return String.Format("{0}.{1}B", s.Substring(0, s.Length - 9), s[s.Length - 9]);
        }
        else if (s.Length >= 7)
        {
            return String.Format("{0}.{1}M", s.Substring(0, s.Length - 6), s[s.Length - 6]);
        }
        else if (s.Length >= 4)
        {
            return String.Format("{0}.{1}K", s.Substring(0, s.Length - 3), s[s.Length - 3]);
        }
        else
        {
            return "" + s;
        }
#endregion
    }

    /// <summary>
    /// 格式化显示的文本
    /// </summary>
    /// <param name="title"></param>
    /// <param name="count"></param>
    /// <returns></returns>
    public string FormatTitle(string title, int count)
    {
        // Each match of the static regex in title is replaced by count's text, and an empty result
        // falls back to title itself.
        string result = regex.Replace(title, count.ToString());
        if (string.IsNullOrEmpty(result))
            return title;
        return result;
    }
}
