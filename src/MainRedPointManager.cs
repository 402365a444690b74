using System.Collections.Generic;
using EasyExcelGenerated;
using UnityEngine;

/// <summary>
/// The red points of the main screen's buttons: sign-in, clock-in, customers, equipment and daily
/// tasks. Pages push a state with RefreshRedPoint when they close; AllRefresh recomputes them all.
/// </summary>
public class MainRedPointManager : MonoSingleton<MainRedPointManager>
{
    public GameObject signInRed;
    public GameObject clockInRed;
    public GameObject customerRed;
    public GameObject equipRed;
    public GameObject dayTaskAchiRed;

    public void RefreshRedPoint(RedPointType type, bool show)
    {
        GameObject red = null;
        switch (type)
        {
            case RedPointType.SignIn: red = signInRed; break;
            case RedPointType.ClockInPage: red = clockInRed; break;
            case RedPointType.CustomerPage: red = customerRed; break;
            case RedPointType.EquipPage: red = equipRed; break;
            case RedPointType.DayTaskAchiPage: red = dayTaskAchiRed; break;
        }
        if (red != null)
        {
            red.SetActive(show);
        }
    }

    public void AllRefresh()
    {
        RefreshRedPoint(RedPointType.SignIn, CSingleton<SignInCtro>.Instance.MainRefreshRedPoint());
        RefreshRedPoint(RedPointType.ClockInPage, CSingleton<ClockInCtro>.Instance.MainRedPoint());
        RefreshRedPoint(RedPointType.CustomerPage, CustomerMainRedPoint());
        RefreshRedPoint(RedPointType.EquipPage, EquipManagerRedPoint());
        RefreshRedPoint(RedPointType.DayTaskAchiPage, CSingleton<DayTaskAchiCtro>.Instance.MainRedPoint());
    }

    /// <summary>
    /// An unlocked customer whose reward is not yet taken (as CustomerItem shows it).
    /// </summary>
    public bool CustomerMainRedPoint()
    {
        foreach (CustomerData d in MainPlayManager.playData.customerDic.Values)
        {
            if (!d.isLock && !d.prizeState) return true;
        }
        return false;
    }

    /// <summary>
    /// A locked piece of equipment of the equipment tab that can be unlocked and bought with coins
    /// now (as EquipUiItem shows it; video items never count).
    /// </summary>
    public bool EquipManagerRedPoint()
    {
        StaticData sd = CSingleton<StaticData>.Instance;
        foreach (DetailListConfig row in sd.GetInfoList<DetailListConfig>())
        {
            if (row.MainType != (int)EquipUiType.Equip) continue;
            if (!MainPlayManager.playData.equipBuyDic.TryGetValue((EquipType)row.Type, out List<EquipBaseData> list)) continue;
            foreach (EquipBaseData d in list)
            {
                EquipConfig c = sd.GetInfo<EquipConfig>(d.equipId);
                if (d.isLock && c != null && c.IsVedio != 1 && CanUnlock(c) && MainPlayManager.playData.coin >= c.CostNum)
                {
                    return true;
                }
            }
        }
        return false;
    }

    // EquipUiItem.IsCanUnlock on a config.
    bool CanUnlock(EquipConfig c)
    {
        StaticData sd = CSingleton<StaticData>.Instance;
        for (int i = 0; i < c.LockCond.Length; i++)
        {
            switch ((LockType)c.LockCond[i])
            {
                case LockType.Equip:
                    if (c.LockCondNum[i] == 0) break;
                    EquipConfig need = sd.GetInfo<EquipConfig>(c.LockCondNum[i]);
                    if (need == null || Helper.GetDataByList((EquipType)need.EquipType, need.Id).isLock) return false;
                    break;
                case LockType.Star:
                    if (c.LockCondNum[i] > MainPlayManager.playData.starNum) return false;
                    break;
                case LockType.Video:
                    if (c.LockCondNum[i] > MainPlayManager.playData.videoNum) return false;
                    break;
            }
        }
        return true;
    }

    /// <summary>
    /// An unlocked crop below max level whose next upgrade the stock and coins cover (VegUpItem).
    /// </summary>
    public bool UpVegRedPoint()
    {
        StaticData sd = CSingleton<StaticData>.Instance;
        foreach (VegData v in MainPlayManager.playData.vegDic.Values)
        {
            if (v.isLock) continue;
            UpVegConfig up = sd.GetInfo<UpVegConfig>(v.vegId + "_" + v.level);
            if (up == null || sd.GetInfo<UpVegConfig>(v.vegId + "_" + (v.level + 1)) == null) continue;
            if (v.vegNum >= up.UpCostVeg && MainPlayManager.playData.coin >= up.UpCostMon) return true;
        }
        return false;
    }

    /// <summary>
    /// An unlocked dish below max level whose next upgrade the crop stock and coins cover
    /// (FoodUpItem).
    /// </summary>
    public bool UpFoodRedPoint()
    {
        StaticData sd = CSingleton<StaticData>.Instance;
        foreach (FoodData f in MainPlayManager.playData.foodDic.Values)
        {
            if (f.isLock) continue;
            UpFoodConfig up = sd.GetInfo<UpFoodConfig>(f.foodId + "_" + f.level);
            if (up == null || sd.GetInfo<UpFoodConfig>(f.foodId + "_" + (f.level + 1)) == null) continue;
            FoodConfig config = sd.GetInfo<FoodConfig>(f.foodId);
            if (config == null || !MainPlayManager.playData.vegDic.TryGetValue(config.CostVeg[0], out VegData veg)) continue;
            if (veg.vegNum >= up.UpCostVeg && MainPlayManager.playData.coin >= up.UpCostMon) return true;
        }
        return false;
    }
}
