/*
 * Holds the saved wheel and order state in the static runLight, stored as RunLight.dat.
 * runLight.order counts orders reached and runLight.runIndex counts spins used, so their
 * difference is the spins left, while vegDic holds crop counts for the current order only. AddVeg
 * raises a count, ResetData starts the next order, and CaculDeal may set rewOrder, which
 * RunLightScript uses in place of a random result.
 */
using BayatGames.SaveGamePro;
using UnityEngine;

public class RunLightCtro : CSingleton<RunLightCtro>
{
    public static RunLightData runLight = new RunLightData(); //动画相关数据
    public static MainOrder mainOrder;
    public bool isGo;
    public int rewOrder = -1;//联盟推荐订单
    public float[] numArr = { 2f, 1.5f, 1f, 0.5f, 0.3f };//减去已有的vLtV/1000 * CashReward 结果
    /// <summary>
    /// rewInd is read at the same index as numArr, so both need the same length.
    /// </summary>
    public int[] rewInd = { 6, 8, 5, 3, 2 };//Order的下标
    public void ForChu()
    {
        RunLightData data = SaveGame.Load<RunLightData>("RunLight.dat");
        // A null load keeps the default data.
        if (data != null)
        {
            runLight = data;
        }
    }

    public static void Save()
    {
        SaveGame.Save<RunLightData>("RunLight.dat", runLight);
    }

    /// <summary>Past the last order row the last row stays, as MainOrder and OrderPage read it.</summary>
    static EasyExcelGenerated.OrderConfig LastOrder()
    {
        var cs = CSingleton<StaticData>.Instance.GetInfoList<EasyExcelGenerated.OrderConfig>();
        return cs[cs.Count - 1];
    }

    public void InitData()
    {
        // Only an empty vegDic is filled, so counts loaded from the save survive.
        if (runLight.vegDic.Keys.Count == 0)
        {
            var o = CSingleton<StaticData>.Instance.GetInfo<EasyExcelGenerated.OrderConfig>(runLight.order) ?? LastOrder();
            for (int i = 0; i < o.VegId.Length; i++)
            {
                if (!runLight.vegDic.ContainsKey(o.VegId[i]))
                {
                    runLight.vegDic.Add(o.VegId[i], 0);
                }
            }
        }
    }


    public void ResetData()
    {
        runLight.vegDic.Clear();
        if (runLight.vegDic.Keys.Count == 0)
        {
            var o = CSingleton<StaticData>.Instance.GetInfo<EasyExcelGenerated.OrderConfig>(runLight.order) ?? LastOrder();
            for (int i = 0; i < o.VegId.Length; i++)
            {
                if (!runLight.vegDic.ContainsKey(o.VegId[i]))
                {
                    runLight.vegDic.Add(o.VegId[i], 0);
                }
            }
        }
    }


    public void AddVeg(string vegId)
    {
        if (GuideCtro.guideData.isGuided)
        {
            if (runLight.vegDic.ContainsKey(vegId))
            {
                runLight.vegDic[vegId] += 1;
                Save();
            }
        }
        else
        {
            // Before the guide is done a crop can only go from 0 to 1.
            if (runLight.vegDic.ContainsKey(vegId) && runLight.vegDic[vegId] == 0)
            {
                runLight.vegDic[vegId] += 1;
                Save();
            }
        }
        // Broadcasts on every call, even when no count changed.
        EventSystem.Broadcast(EventEnum.MainOrderRefresh);
    }

    public bool HasDing(string s)
    {
        EasyExcelGenerated.OrderConfig config = CSingleton<StaticData>.Instance.GetInfo<EasyExcelGenerated.OrderConfig>(RunLightCtro.runLight.order) ?? LastOrder();
        if (config == null)
        {
            return false;
        }

        for (int i = 0; i < config.VegId.Length; i++)
        {
            if (config.VegId[i] == s)
            {
                return true;
            }
        }
        return false;
    }

    public void CaculDeal()
    {
        var cs = CSingleton<StaticData>.Instance.GetInfoList<EasyExcelGenerated.OrderEcpmConfig>();
        // Rows sort by EcpmMin descending. Each row with EcpmMin below the current ecpm is tried
        // in turn until a value beats a threshold.
        cs.Sort((EasyExcelGenerated.OrderEcpmConfig p1, EasyExcelGenerated.OrderEcpmConfig p2) => p2.EcpmMin.CompareTo(p1.EcpmMin));
        for (int i = 0; i < cs.Count; i++)
        {
            if(CenterManager.centerData.ecpm > cs[i].EcpmMin)
            {
                // E.g. addLtv 2000, CashReward 1, getWx 0.5 and money 3000 give 2 - 0.5 - 0.3 =
                // 1.2, which first beats 1 at j = 2, so rewOrder becomes 5. With no threshold
                // beaten, rewOrder keeps its old value.
                float ff = CenterManager.centerData.addLtv/1000f * cs[i].CashReward - CenterManager.centerData.getWx - WalletCtro.walletData.money/10000f;
                Debug.Log("ecpm LTV = " + ff);
                for (int j = 0; j < numArr.Length; j++)
                {
                    if (ff > numArr[j])
                    {
                        rewOrder = rewInd[j];
                        return;
                    }
                }
            }
        }
    }
}
