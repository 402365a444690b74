/*
 * Keeps one persistent player record (sound, music and vibration toggles, login and video
 * counters, rates and running withdrawal totals) and loads it from "CenterData.dat" at startup. If
 * nothing is stored, the record falls back to the constructor defaults. CenterManager.centerData
 * is a static shared by every caller and stays null until ForChu runs. SavePlayData writes the
 * whole record back, and AddWx calls it right away.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CenterData
{
    public List<string> maiDian;//细节打点记录
    //设置
    public bool openBg;
    public bool openSound;
    public bool openVibrate;
    public bool isGetFuWu;
    //游戏信息
    public DateTime inGameDate;//进入游戏日期

    public bool firstLogin;

    public int vedioNum;
    public int loginTimes;
    public float ecpm;
    

    public float redRate;//金币转化率

    public float addLtv;//玩法加成涨幅

    public float getWx;//累计提现金额
    public int getTimes;//累计提现次数
    public CenterData()
    {
        maiDian = new List<string>();
        //设置
        openBg = true;
        openSound = true;
        openVibrate = true;
        isGetFuWu = false;
        //游戏信息
        inGameDate = new DateTime(2000, 1, 1);
        firstLogin = true;
        
        vedioNum = 0;
        loginTimes = 0;

        ecpm = 80;
        redRate = 1;
        addLtv = 0;

        getWx = 0;
        getTimes = 0;
    }
}

public class CenterManager : CSingleton<CenterManager>
{
    /// <summary>
    /// Shared by every reader, such as MainGame.Awake and MainPlayManager.AddRew, so ForChu must
    /// run before any of them.
    /// </summary>
    public static CenterData centerData;
    //存档加载
    public void ForChu()
    {
        centerData = BayatGames.SaveGamePro.SaveGame.Load<CenterData>("CenterData.dat");
        // A missing or unreadable save leaves null, and a fresh CenterData with default values
        // takes its place.
        if (null == centerData)
        {
            centerData = new CenterData();
        }
    }
    //存档保存
    public static void SavePlayData()
    {
        BayatGames.SaveGamePro.SaveGame.Save<CenterData>("CenterData.dat", centerData);
    }

    public static void AddWx(float amount)
    {
        // Adds the amount, counts one more withdrawal and saves at once, so both totals survive a
        // quit straight after.
        centerData.getWx += amount;
        centerData.getTimes++;
        SavePlayData();
        Debug.Log("提现getWx" + amount + "-------------提现总金额：" + centerData.getWx);
    }
}
