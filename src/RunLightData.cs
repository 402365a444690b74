using System.Collections.Generic;

/// <summary>
/// Saved order and lucky-wheel state (RunLight.dat). order is the current order's OrderConfig
/// id and runIndex the next spin; both start at 1, so order - runIndex is the spins left.
/// </summary>
public class RunLightData
{
    public int order = 1;
    public int runIndex = 1;
    /// <summary> 当前订单已收集的蔬菜数量 </summary>
    public Dictionary<string, int> vegDic = new Dictionary<string, int>();
    /// <summary> 转盘提现格子 -> 已提现次数 </summary>
    public Dictionary<int, int> tiDic = new Dictionary<int, int>();
    public int adTimes;
    public bool isUp;
    public int tixian;
    public int dogSee;
}
