/*
 * Lazily created singleton that holds the loaded EasyExcel tables and turns them into reward
 * amounts. Coin and progress values are drawn from table rows chosen by the player's red-packet
 * total, video count, ad eCPM and today's counters, then scaled by damping factors and
 * CenterManager's redRate. _valueLevel selects the column used in the progress tables and the
 * DynamicRedConfig row, and can be set through ValueLevel or SetDynamicConfig.
 */
using EasyExcel;
using EasyExcelGenerated;
using System;
using System.Collections.Generic;
using UnityEngine;

public class ConfigMgr
{
    private static ConfigMgr mInstace;
    public static ConfigMgr Instance
    {
        get
        {
            if (mInstace == null)
            {
                mInstace = new ConfigMgr();
            }
            return mInstace;
        }
    }
    //true为第一次登陆
    public static bool firstLogin;

    /// <summary>
    /// Shared generator. Next(min, max) excludes max, so every draw below stays under the row's
    /// upper value.
    /// </summary>
    private System.Random random = new System.Random();
    public EEDataManager mConfigData;
    private List<PiggyBankSection> pigConfigs;
    private List<LuckyConfig> luckyConfigs;
    private List<LuckySection> luckySections;
    private List<RedSchduleSection> redSchduleSections;
    private List<VideoDamping> videoDampings;
    private List<WithdrawDamping> withdrawDampings;
    private List<RedSection> redSections;
    private List<DynamicRedConfig> dynamicReds;

    /// <summary>
    /// Index into the min/max arrays of RedSchduleSection rows; DynamicRedConfig row ids are this
    /// value plus one.
    /// </summary>
    private int _valueLevel = 2;
    private int valueVideo = 20;
    /// <summary>
    /// Bonus last added by GetVoucherPro when a draw would complete the progress bar; draws that do
    /// not complete it leave it unchanged.
    /// </summary>
    public float extraValue = 0;
    private bool isAdjustData = false;
    private int updateUserValueInv = 10;

    /// <summary>
    /// Loads all tables once, when Instance is first read. The lucky and dynamic tables are fetched
    /// later, on first use.
    /// </summary>
    public ConfigMgr()
    {
        mConfigData = new EEDataManager();
        mConfigData.Load();//加载配置文件 这句话不能删除
        pigConfigs = mConfigData.GetList<PiggyBankSection>();
        redSchduleSections = mConfigData.GetList<RedSchduleSection>();
        videoDampings = mConfigData.GetList<VideoDamping>();
        withdrawDampings = mConfigData.GetList<WithdrawDamping>();
        redSections = mConfigData.GetList<RedSection>();
    }

    public int ValueLevel {
        get {
            return _valueLevel;
        }
        set {
            // Out-of-range values are ignored silently, keeping the old level. The range is the
            // column count of the first schedule row.
            if (value < 0 || value >= redSchduleSections[0].max.Length)
            {
                return;
            }
            _valueLevel = value;
        }
    }


    public List<T> GetCongigLsit<T>() where T : EERowData
    {
        return mConfigData.GetList<T>();
    }

    public int GetPigIcon()
    {
        // The very first piggy draw is a fixed 1000 and clears isFir in the save.
        if (PiggyBankData.Instance.pigData.isFir)
        {
            PiggyBankData.Instance.pigData.isFir = false;
            PiggyBankData.Instance.SaveData();
            return 1000;
        }
        float ecpmFactor = 0.1f;
        List<PigConfig> pigConfigs = StaticData.Instance.GetInfoList<PigConfig>();
        // Rows are sorted by EcpmMin from high to low, so the first row below the current eCPM
        // wins. With no such row the factor stays 0.1.
        pigConfigs.Sort((PigConfig p1, PigConfig p2) => { return p2.EcpmMin.CompareTo(p1.EcpmMin); });
        for (int i = 0; i < pigConfigs.Count; i++)
        {
            if (AdControl.oneEcpm > pigConfigs[i].EcpmMin)
            {
                ecpmFactor = pigConfigs[i].GetNum;
                Debug.Log("ecpm 金猪系数 = " + ecpmFactor);
                break;
            }
        }
        float videoFactor = 0.1f;
        List<VideoConfig> videoConfigs = StaticData.Instance.GetInfoList<VideoConfig>();
        // The same lookup for ad count: the first row, from the highest VedioMin down, that
        // adTimes reaches.
        videoConfigs.Sort((VideoConfig p1, VideoConfig p2) => { return p2.VedioMin.CompareTo(p1.VedioMin); });
        for (int i = 0; i < videoConfigs.Count; i++)
        {
            if (RunLightCtro.runLight.adTimes >= videoConfigs[i].VedioMin)
            {
                videoFactor = videoConfigs[i].GetNum;
                Debug.Log("ecpm 金猪频次系数 = " + videoFactor);
                break;
            }
        }
        // Example: eCPM 100, factors 0.5 and 2 and redRate 1 give 100. Results are truncated
        // toward zero and capped at 450.
        int c = (int)(AdControl.oneEcpm * ecpmFactor * videoFactor * CenterManager.centerData.redRate);
        if (c > 450)
        {
            c = 450;
        }

        return c;
    }
    public int GetRedIcon()
    {
        int all = RedWithdrawData.Instance.redData.redIcon;
        int min = 0;
        int max = 0;

        // Section values act as ascending thresholds. A total below the first uses row 0, a total
        // at or past the last uses the last row, and otherwise the row after the highest threshold
        // reached is used; with thresholds 100, 200, 300 and a total of 250, row 2 gives the
        // range.
        if (all < redSections[0].Section)
        {
            min = redSections[0].Min;
            max = redSections[0].Max;
        }
        else if (all >= redSections[redSections.Count - 1].Section)
        {
            min = redSections[redSections.Count - 1].Min;
            max = redSections[redSections.Count - 1].Max;
        }
        else
        {
            for (int i = redSections.Count - 1; i >= 0; i--)
            {
                if (all >= redSections[i].Section)
                {
                    min = redSections[i + 1].Min;
                    max = redSections[i + 1].Max;
                    break;
                }
            }
        }
        return random.Next(min, max);
    }

    public int GetMissIcon()
    {
        int all = RedWithdrawData.Instance.redData.redIcon;
        int min = 0;
        int max = 0;

        if (all < redSections[0].Section)
        {
            min = redSections[0].MinComfort;
            max = redSections[0].MaxComfort;
        }
        else if (all >= redSections[redSections.Count - 1].Section)
        {
            min = redSections[redSections.Count - 1].MinComfort;
            max = redSections[redSections.Count - 1].MaxComfort;
        }
        else
        {
            for (int i = redSections.Count - 1; i >= 0; i--)
            {
                if (all >= redSections[i].Section)
                {
                    // Unlike GetRedIcon, the comfort range comes from the highest reached
                    // threshold's own row, so a total of 250 with thresholds 100, 200, 300 uses
                    // row 1.
                    min = redSections[i].MinComfort;
                    max = redSections[i].MaxComfort;
                    break;
                }
            }
        }
        Debug.Log("min:" + min);
        Debug.Log("max:" + max);
        return random.Next(min, max);
    }

    public LuckyConfig GetLuckyConfig(int index, bool isFristDay)
    {
        if (luckyConfigs == null)
        {
            luckyConfigs = mConfigData.GetList<LuckyConfig>();
        }
        List<LuckyConfig> currTypes = new List<LuckyConfig>();
        if (firstLogin && index == 1)
        {
            //第一天用第0类型；不符合自己设计表中tableType=1。所以规则是tableType=index+1
            currTypes = luckyConfigs.FindAll(x => x.tableType == 1);
        }
        else
        {
            currTypes = luckyConfigs.FindAll(x => x.tableType == index + 1);
        }

        // index is 1-based, so the count for index 1 is todayLuckys[0]. The next draw number is
        // that count plus one. Past the table's row count the method returns null, and Find also
        // gives null if no row has that luckys value.
        int luckyTimes = RedWithdrawData.Instance.redDayData.todayLuckys[index - 1] + 1;

        if (luckyTimes > currTypes.Count)
        {
            return null;
        }

        return currTypes.Find(x => x.luckys == luckyTimes);
    }

    public LuckyConfig GetSecurityNum(int level)
    {
        if (luckyConfigs == null)
        {
            luckyConfigs = mConfigData.GetList<LuckyConfig>();
        }
        LuckyConfig currConfig = GetLuckyConfig(level, false);
        if (currConfig == null)
        {
            return null;
        }
        // Takes the first row of the same table at or after the current draw with rewardType 4, or
        // null.
        LuckyConfig config = luckyConfigs.Find(x => x.tableType == currConfig.tableType &&
                                 x.luckys >= currConfig.luckys &&
                                 x.rewardType == 4
                                );
        if (config != null)
        {
            return config;
        }
        return null;
    }

    public LuckySection GetLuckySection()
    {
        if (luckySections == null)
        {
            luckySections = mConfigData.GetList<LuckySection>();
        }
        int all = RedWithdrawData.Instance.redData.redIcon;
        // Scanned from the end, so with ascending redIcon thresholds the highest one reached is
        // returned. Totals below all thresholds get row 0.
        for (int i = luckySections.Count - 1; i >= 0; i--)
        {
            if (all >= luckySections[i].redIcon)
            {
                return luckySections[i];
            }
        }
        return luckySections[0];
    }

    public float GetVoucherPro()
    {

        var redData = RedWithdrawData.Instance.redData;
        var haveWithdraw = redData.withdrawRmb;
        // Progress is stored as a fraction and compared as a percentage, so 0.42 becomes 42.
        float curPro = redData.voucherPro * 100;
        // Picks the schedule line for today's next voucher: todayVucher plus 2, or plus 1 on first
        // login.
        int times = RedWithdrawData.Instance.redDayData.todayVucher + 2;

        if (firstLogin)
        {
            times -= 1;
        }
        List<RedSchduleSection> sections = redSchduleSections.FindAll(x => {
            return x.linesId == times;
        });

        if (sections.Count <= 0)
        {
            return 0;
        }
        sections.Sort((RedSchduleSection x, RedSchduleSection y) => {
            return x.progressAlue.CompareTo(y.progressAlue);
        });
        float min = 0;
        float max = 0;

        // Uses the highest row whose progressAlue the current progress reaches. If none is
        // reached, min and max stay 0 and Next(0, 0) makes the result 0.
        for (int i = sections.Count - 1; i >= 0; i--)
        {
            if (curPro >= sections[i].progressAlue)
            {
                min = sections[i].min[_valueLevel];
                max = sections[i].max[_valueLevel];
                break;
            }
        }

        // Bounds are in hundredths and the draw is scaled by 1/10000, so min 1.5 and max 3 give
        // 150 to 299, which is 0.015 to 0.0299.
        float voucherPro = (random.Next((int)(min * 100), (int)(max * 100))) / 10000f;
        float videoDamping = GetVideoDamping(CenterManager.centerData.vedioNum);
        float withdrawDamping = GetWithdrawDamping(haveWithdraw);
        Debug.Log("ecpm ____红包进度当前值" + voucherPro * videoDamping * withdrawDamping);
        float result = voucherPro * videoDamping * withdrawDamping * AdControl.curEcpm.ratio_cgtx * CenterManager.centerData.redRate;

        Debug.Log("ecpm ____红包进度后面值" + result);
        // When this draw would reach the full bar, 0.09, 0.10 or 0.11 is added, scaled by the same
        // eCPM ratio and redRate.
        if (result + RedWithdrawData.Instance.redData.voucherPro >= 1.0f)
        {
            extraValue = ((float)(random.Next(9, 12))) / 100;
            Debug.Log("ecpm ____额外进度当前值" + extraValue);
            extraValue = extraValue * AdControl.curEcpm.ratio_cgtx * CenterManager.centerData.redRate;
            Debug.Log("ecpm ____额外进度后面值" + extraValue);
            result += extraValue;
            Debug.Log("extraValue:" + extraValue);
        }
        return result;
    }

    private float GetVideoDamping(int videos)
    {
        // The first row with min ≤ videos < max gives scale as a percent, e.g. 80 becomes 0.8. No
        // match means no damping (1.0).
        for (int i = 0; i < videoDampings.Count; i++)
        {
            if (videoDampings[i].min <= videos && videos < videoDampings[i].max)
            {
                return ((float)(videoDampings[i].scale)) / 100;
            }
        }
        return 1.0f;
    }

    private float GetWithdrawDamping(float haveWithdraw)
    {

        // The same lookup, keyed by the amount already withdrawn.
        for (int i = 0; i < withdrawDampings.Count; i++)
        {
            if (withdrawDampings[i].min <= haveWithdraw && haveWithdraw < withdrawDampings[i].max)
            {
                return ((float)(withdrawDampings[i].scale)) / 100;
            }
        }
        return 1.0f;
    }

    public bool IsRestrictWD(float rmb)
    {
        if (dynamicReds == null)
        {
            dynamicReds = mConfigData.GetList<DynamicRedConfig>();
        }

        // Withdrawal is restricted once today's total plus this amount reaches the dayWD of row
        // _valueLevel + 1. With dayWD 10 and 6 already withdrawn, asking for 4 returns true.
        if (mConfigData.Get<DynamicRedConfig>(_valueLevel + 1).dayWD > RedWithdrawData.Instance.redDayData.todayWithdrawRmb + rmb)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    private int GetDynamicValue(int videos, float v)
    {
        if (dynamicReds == null)
        {
            dynamicReds = mConfigData.GetList<DynamicRedConfig>();
        }

        // With at least valueVideo (20) videos the value2 thresholds apply, otherwise value1. The
        // highest-index row whose threshold v reaches gives its id.
        if (videos >= valueVideo)
        {
            for (int i = dynamicReds.Count - 1; i >= 0; i--)
            {
                if (v >= dynamicReds[i].value2)
                {
                    return dynamicReds[i].id;
                }
            }
        }
        else
        {
            for (int i = dynamicReds.Count - 1; i >= 0; i--)
            {
                if (v >= dynamicReds[i].value1)
                {
                    return dynamicReds[i].id;
                }
            }
        }
        //默认低价值用户的配置文件
        return _valueLevel + 1;

    }

    /// <summary>
    /// 静态值-1 ；动态值0-12
    /// -1不进入动态调控
    /// </summary>
    /// <param name="valueLevel"></param>
    public void SetDynamicConfig(string valueLevel)
    {
        // int.Parse throws on non-numeric input. -1 only sets isAdjustData and leaves the level
        // unchanged; any other number goes straight into _valueLevel.
        int lv = int.Parse(valueLevel);
        if (lv == -1)
        {
            isAdjustData = true;
        }
        else
        {
            _valueLevel = lv;
        }
        Debug.Log("动态值：" + lv);
    }
}
