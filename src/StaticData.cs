/*
 * Holds the game's configuration tables. InitInfo calls Load on the EasyExcel data manager and
 * then reads each table's rows. It indexes them into public lookups by id, by type or by day,
 * which callers read directly. InitInfo has to run before these dictionaries or lists hold
 * anything. The GetInfo helpers read straight from the same manager.
 */
using System;
using System.Collections.Generic;
using EasyExcel;
using EasyExcelGenerated;
using Spine;
using UnityEngine;
using DG.Tweening;
using Random = UnityEngine.Random;
using EventType = UnityEngine.EventType;

public class StaticData : CSingleton<StaticData>
{
    /// <summary>
    /// The single data manager owned by this singleton; every lookup helper below reads from it.
    /// </summary>
    private readonly EEDataManager _eeDataManager = new EEDataManager();
    public Dictionary<string, GlobalConfig> globalDic = new Dictionary<string, GlobalConfig>();
    public Dictionary<string, UpVegConfig> upVegConfigDic = new Dictionary<string, UpVegConfig>();
    public Dictionary<int, List<EquipConfig>> equipTypeDic = new Dictionary<int, List<EquipConfig>>();
    public Dictionary<DuBaiMainType,Dictionary<DuBaiType,List<CustomerTalkConfig>>> duDic= new Dictionary<DuBaiMainType,Dictionary<DuBaiType,List<CustomerTalkConfig>>>();
    public Dictionary<string,FoodConfig> foodDicByVid = new Dictionary<string, FoodConfig>();
    public Dictionary<int,List<EcpmConfig>> ecpmDic = new Dictionary<int, List<EcpmConfig>>();

    public List<int> loginList = new List<int>();
    

    public Dictionary<int,List<SignInConfig>> signDic = new Dictionary<int, List<SignInConfig>>();
    public List<int> signLoginDay = new List<int>();
    

    public void InitInfo()
    {
        _eeDataManager.Load();
        var Gconfigs = GetInfoList<GlobalConfig>();
        for (int i = 0; i < Gconfigs.Count; i++)
        {
            // If a row repeats an ID, the first one is kept and the later ones are skipped.
            if (!globalDic.ContainsKey(Gconfigs[i].ID))
            {
                globalDic.Add(Gconfigs[i].ID, Gconfigs[i]);
            }
        }
        var upConfig = GetInfoList<UpVegConfig>();
        for (int i = 0; i < upConfig.Count; i++)
        {
            if (!upVegConfigDic.ContainsKey(upConfig[i].Id))
            {
                upVegConfigDic.Add(upConfig[i].Id, upConfig[i]);
            }
        }
        var equipConfig = GetInfoList<EquipConfig>();
        for (int i = 0; i < equipConfig.Count; i++)
        {
            // Rows are grouped by EquipType into lists that keep table order.
            if (!equipTypeDic.ContainsKey(equipConfig[i].EquipType))
            {
                var l = new List<EquipConfig>();
                l.Add(equipConfig[i]);
                equipTypeDic.Add(equipConfig[i].EquipType,l);
            }
            else
            {
                equipTypeDic[equipConfig[i].EquipType].Add(equipConfig[i]);
            }
        }
        var duConfig = GetInfoList<CustomerTalkConfig>();
        for (int i = 0; i < duConfig.Count; i++)
        {
            // Two-level grouping, first by MainType and then by Type, both cast to enums. For
            // example, rows with (main, type) of (1,2), (1,2) and (1,3) give one main entry that
            // holds a list of 2 rows and a list of 1 row.
            if (!duDic.ContainsKey((DuBaiMainType)duConfig[i].MainType))
            {
                var typeDic = new Dictionary<DuBaiType, List<CustomerTalkConfig>>();
                var l = new List<CustomerTalkConfig>();
                l.Add(duConfig[i]);
                typeDic.Add((DuBaiType)duConfig[i].Type, l);
                duDic.Add((DuBaiMainType)duConfig[i].MainType, typeDic);
            }
            else
            {
                if (!duDic[(DuBaiMainType)duConfig[i].MainType].ContainsKey((DuBaiType)duConfig[i].Type))
                {
                    var l = new List<CustomerTalkConfig>();
                    l.Add(duConfig[i]);
                    duDic[(DuBaiMainType)duConfig[i].MainType].Add((DuBaiType)duConfig[i].Type,l);
                }
                else
                {
                    duDic[(DuBaiMainType)duConfig[i].MainType][(DuBaiType)duConfig[i].Type].Add(duConfig[i]);
                }
            }
        }
        var foodConfig = GetInfoList<FoodConfig>();

        for (int i = 0; i < foodConfig.Count; i++)
        {
            // This Add has no key check, so two rows with the same VegId throw ArgumentException
            // and stop InitInfo.
            foodDicByVid.Add(foodConfig[i].VegId,foodConfig[i]);
        }
        var ecpmConfig = GetInfoList<EcpmConfig>();
        for (int i = 0; i < ecpmConfig.Count; i++)
        {
            if (!ecpmDic.ContainsKey(ecpmConfig[i].day))
            {
                // loginList gets each distinct day once, in order of first appearance, so it
                // matches the keys of ecpmDic.
                loginList.Add(ecpmConfig[i].day);
                ecpmDic.Add(ecpmConfig[i].day,new List<EcpmConfig>());
            }
            ecpmDic[ecpmConfig[i].day].Add(ecpmConfig[i]);
        }
        var signInConfig = GetInfoList<SignInConfig>();
        for (int i = 0; i < signInConfig.Count; i++)
        {
            if (!signDic.ContainsKey(signInConfig[i].CirTimes))
            {
                // signLoginDay gets each distinct CirTimes once, in first-seen order, matching the
                // keys of signDic.
                signLoginDay.Add(signInConfig[i].CirTimes);
                signDic.Add(signInConfig[i].CirTimes,new List<SignInConfig>());
            }
            signDic[signInConfig[i].CirTimes].Add(signInConfig[i]);
        }
    }

    public List<T> GetInfoList<T>() where T : EERowData
    {
        return _eeDataManager.GetList<T>();
    }

    /// <summary>
    /// The int and string overloads both forward to the manager's Get with the given id.
    /// </summary>
    public T GetInfo<T>(int id) where T : EERowData
    {
        return _eeDataManager.Get<T>(id);
    }

    public T GetInfo<T>(string id) where T : EERowData
    {
        return _eeDataManager.Get<T>(id);
    }

    /// <summary>
    /// Ids whose lookup returns null are skipped. The result keeps request order but can be shorter
    /// than idList.
    /// </summary>
    public  List<T> GetInfoListInId<T> (List<int> idList) where T : EERowData
    {
        var configList = new List<T>();
        foreach (var id in idList)
        {
            var data = GetInfo<T>(id);
            if (data != null)
                configList.Add(data);
        }
        return configList;
    }

    public float[] GetGlobal(string s)
    {
        // The row is used without a null check, so if GetInfo returns null for this id, a
        // NullReferenceException is thrown here.
        return GetInfo<GlobalConfig>(s).FloatVal;
    }
}
