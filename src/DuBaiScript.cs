/*
 * Speech bubble for a customer. Lines come from StaticData.duDic by main type, subtype and index.
 * GridManager holds the shared rotation: duMainDic is the position in the main type's subtype
 * order (duTypeDic), and duDic is the next line within each subtype. Each shown line advances both
 * counters with wraparound, so successive customers cycle through subtypes and lines. With isAuto
 * the bubble hides after the time set for the customer's type.
 */
using DG.Tweening;
using EasyExcelGenerated;
using System;
using UnityEngine;
using UnityEngine.UI;

public class DuBaiScript : MonoBehaviour
{
    public Text talkTF;
    public Customer cus;
    void Start()
    {

    }

    public void ShowTalk(DuBaiMainType t, bool isAuto = false)
    {
        // Resolves the subtype as duTypeDic[t][duMainDic[t]], then takes that subtype's line at
        // duDic[subtype].
        CustomerTalkConfig talkConfig = StaticData.Instance.duDic[t][(DuBaiType) GridManager.Instance.duTypeDic[t][GridManager.Instance.duMainDic[t]]][GridManager.Instance.duDic[(DuBaiType)GridManager.Instance.duTypeDic[t][GridManager.Instance.duMainDic[t]]]];
        // NeedGet 0 means plain text; otherwise the line has a placeholder, filled for Run with a
        // locked equipment name and for other types with the customer's vegetable name.
        if (talkConfig.NeedGet == 0)
        {
            talkTF.text = talkConfig.Talk;
        }
        else if( t == DuBaiMainType.Run)
        {
            if (GridManager.Instance.duTypeDic[t][GridManager.Instance.duMainDic[t]] == (int)DuBaiType.NoEquip)
            {
                string equipName = MainTaskPage.mThis.GetLockEquip();
                if(equipName != "")
                {
                    talkTF.text = string.Format(talkConfig.Talk, equipName);

                }
                else
                {
                    // With no locked equipment the line cannot be filled, so the subtype position
                    // is advanced and wrapped before the call repeats.
                    GridManager.Instance.duMainDic[t]++;
                    if (GridManager.Instance.duMainDic[t] == StaticData.Instance.duDic[t].Count)
                    {
                        GridManager.Instance.duMainDic[t] = 0;
                    }
                    // The recursion shows the next subtype's line and advances the counters.
                    ShowTalk(t,isAuto);
                    return;
                }
            }
        }
        else
        {
            talkTF.text = string.Format(talkConfig.Talk, cus.pao.vConfig.Name);
            
        }
        gameObject.SetActive(true);
        // The subtype is recomputed from duMainDic, which has not moved yet, so it matches the
        // line just shown.
        GridManager.Instance.duDic[(DuBaiType)GridManager.Instance.duTypeDic[t][GridManager.Instance.duMainDic[t]]]++;
        if (GridManager.Instance.duDic[(DuBaiType)GridManager.Instance.duTypeDic[t][GridManager.Instance.duMainDic[t]]] == StaticData.Instance.duDic[t][(DuBaiType)GridManager.Instance.duTypeDic[t][GridManager.Instance.duMainDic[t]]].Count)
        {
            GridManager.Instance.duDic[(DuBaiType)GridManager.Instance.duTypeDic[t][GridManager.Instance.duMainDic[t]]] = 0;
        }
        // Wraps at the number of subtypes stored for t, e.g. 3 subtypes go 0, 1, 2, 0.
        GridManager.Instance.duMainDic[t]++;
        if (GridManager.Instance.duMainDic[t] == StaticData.Instance.duDic[t].Count)
        {
            GridManager.Instance.duMainDic[t] = 0;
        }
        if(isAuto)
        TimerSystem.Instance.AddTimeTask(()=> { HideTalk(); }, GridManager.Instance.talkHideTimeList[(int)cus.type], 1, false, PETimeUnity.Second);
    }

    public void ShowSpecialTalk(DuBaiMainType t, DuBaiType dt,bool isAuto = false)
    {
        // The subtype is given directly, yet duMainDic[t] is still advanced below, so the regular
        // rotation moves on too.
        CustomerTalkConfig talkConfig = StaticData.Instance.duDic[t][dt][GridManager.Instance.duDic[dt]];
        if (talkConfig.NeedGet == 0)
        {
            talkTF.text = talkConfig.Talk;
        }
        else if (t == DuBaiMainType.NoBuy)
        {
            talkTF.text = string.Format(talkConfig.Talk, StaticData.Instance.GetInfo<VegConfig>(cus.pao.fConfig.VegId).Name);
        }
        gameObject.SetActive(true);
        GridManager.Instance.duDic[dt]++;
        if (GridManager.Instance.duDic[dt] == StaticData.Instance.duDic[t][dt].Count)
        {
            GridManager.Instance.duDic[dt] = 0;
        }
        GridManager.Instance.duMainDic[t]++;
        if (GridManager.Instance.duMainDic[t] == StaticData.Instance.duDic[t].Count)
        {
            GridManager.Instance.duMainDic[t] = 0;
        }
        if(isAuto)
        TimerSystem.Instance.AddTimeTask(() => { HideTalk(); }, GridManager.Instance.talkHideTimeList[(int)cus.type], 1, false, PETimeUnity.Second);
    }

    public void HideTalk()
    {
        gameObject.SetActive(false);
        
    }
}
