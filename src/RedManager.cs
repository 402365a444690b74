/*
 * Computes the red envelope reward from three configured tables: ecpm, ad count and total
 * withdrawn. It caps the reward at 1200 and may lower the wallet's needAd count.
 */
using System.Collections.Generic;
using UnityEngine;
using EasyExcelGenerated;
using DG.Tweening;

public class RedManager : CSingleton<RedManager> {

    private List<RedSection> redList = new List<RedSection>();

    private RedSection redConfig;

    public int redRew = 0;

    /// <summary>
    /// Holds the wallet's needAd as it was just before the last RandomRew call could lower it.
    /// </summary>
    public int oldNeedAd = 3;

    public int RandomRew(RedIn t) {

        // Until the guide is finished, the reward is a fixed 1888 and needAd is left untouched.
        if (!GuideCtro.guideData.isGuided)
        {
            redRew = 1888;
            return redRew;
        }

        float bate = 1;
        float addNum = 0;
        {
            List<WalletEcpm>  ecpmList=  CSingleton<StaticData>.Instance.GetInfoList<WalletEcpm>();
            // Each table is sorted by its threshold in descending order, so the first match is the
            // highest tier reached. If none match, the multipliers stay 1 and the constant stays
            // 0.
            ecpmList.Sort((WalletEcpm p1, WalletEcpm p2) => { return p2.EcpmMin.CompareTo(p1.EcpmMin); });

            for (int i = 0; i < ecpmList.Count; i++)
            {
                if (AdControl.oneEcpm > ecpmList[i].EcpmMin)
                {
                    Debug.Log("当前的实时ecpm " + AdControl.oneEcpm + " ecpm 奖励系数 = " + ecpmList[i].RewNum + "------ecpm 常数 = " + ecpmList[i].NorNum);
                    bate = ecpmList[i].RewNum;
                    addNum = ecpmList[i].NorNum;
                    break;
                }
            }
        }

        float viBate = 1;
        {
            List<WalletVedio> viList = CSingleton<StaticData>.Instance.GetInfoList<WalletVedio>();
            viList.Sort((WalletVedio p1, WalletVedio p2) => { return p2.VedioMin.CompareTo(p1.VedioMin); });
            for (int i = 0; i < viList.Count; i++)
            {
                if (RunLightCtro.runLight.adTimes >= viList[i].VedioMin)
                {
                    Debug.Log("ecpm 频次系数 = " + viList[i].GetNum);
                    viBate = viList[i].GetNum;
                    break;
                }
            }

        }

        float withBate = 1;
        {
            List<WalletWx> withList = CSingleton<StaticData>.Instance.GetInfoList<WalletWx>();
            withList.Sort((WalletWx p1, WalletWx p2) => { return p2.WxMin.CompareTo(p1.WxMin); });
            for (int i = 0; i < withList.Count; i++)
            {
                if (WalletCtro.walletData.allGet >= withList[i].WxMin)
                {
                    Debug.Log("ecpm 提现系数 = " + withList[i].GetNum);
                    withBate = withList[i].GetNum;
                    break;
                }
            }
        }

        // The ecpm constant drops by one per ad watched and never goes below 0. For example,
        // addNum 5 with adTimes 3 gives 3, and with adTimes 7 it gives 0.
        float tempNor = (addNum - (RunLightCtro.runLight.adTimes - 1)) <= 0 ? 0 : (addNum - (RunLightCtro.runLight.adTimes - 1));

        Debug.Log("ecpm 常数 = " + tempNor + "视频数" + RunLightCtro.runLight.adTimes);

        // With both rate multipliers at 1, ecpm 100, bate 2 and tempNor 3, this gives 500. A
        // redRate of 0.8 then gives 400.
        redRew = (int)(viBate * withBate * AdControl.oneEcpm * (bate + tempNor));

        redRew = (int)(redRew *  CenterManager.centerData.redRate);

        if (redRew > 1200)
        {
            redRew = 1200;
        }
        // Ads still needed to reach diNum×10000 after this reward, rounded up and never below 0. A
        // redRew of 0 tells nothing of the ads needed, so needAd is then left as it is.
        int needAd = (int)(Mathf.Ceil(((WalletCtro.walletData.diNum * 10000f) - (WalletCtro.walletData.money + redRew)) / redRew));

        if (needAd < 0) {
            needAd = 0;
        }
        oldNeedAd = WalletCtro.walletData.needAd;
        // needAd is only ever lowered here, never raised.
        if (redRew > 0 && needAd < WalletCtro.walletData.needAd) {
            WalletCtro.walletData.needAd = needAd; 
        }
        return redRew;
    }
}
