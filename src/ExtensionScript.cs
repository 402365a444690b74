/*
 * Extension methods that turn an int or float amount into short display text with a K, M or B
 * suffix; the int overload widens to float and reuses the float logic.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// 扩展类
/// </summary>
public static class ExtensionScript
{
    public static string ConvertMoney(this int _money)
    {
        return ConvertMoney((float) _money);
    }

    public static string ConvertMoney(this float _money)
    {
        if (_money > Int32.MaxValue)
        {
            return (_money / 1000000000).ToString("f2") + "B";
        }


        // The suffix depends on the digit count of the truncated integer part: 1234567 has 7
        // digits, so "1" plus the digit '2' gives "1.2M", cut rather than rounded.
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
            return _money.ToString();
        }
# endregion
    }
}
