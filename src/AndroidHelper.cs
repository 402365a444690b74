/*
 * Unity-side receiver for string messages such as ad results, ecpm values and backend settings.
 * The messages are handled by public methods on a GameObject named AndroidHelper. AutoInit creates
 * that object at load and keeps it across scenes, and Awake publishes it as mThis. The handlers
 * forward results into AndroidControl and AdControl, or write values into CenterManager.centerData
 * and save it.
 */
using UnityEngine;
using System;
using Util;

public class AndroidHelper : MonoBehaviour
{
    public static AndroidHelper mThis;

    void Awake()
    {
        mThis = this;
    }

    [RuntimeInitializeOnLoadMethod]
    static void AutoInit()
    {
        GameObject gameobject = new GameObject("AndroidHelper");
        gameobject.AddComponent<AndroidHelper>();
        DontDestroyOnLoad(gameobject);
    }

    //广告成功
    public void AndroidToUnityBack(string type)
    {
        Singleton<AndroidControl>.Instance.CompleteCallback(type);
    }
    //广告失败给出提示
    public void ShowTipForAD(string tip)
    {
        DebugScript.Log("失败调用提示成功");
        TipScript.mThis.ShowTipTwo(tip);
        
    }

    /// <summary>
    /// The format is start#interval#key, so "3#2#cqg_half" stores start 3 and interval 2 under
    /// cqg_half. A string with no '#' is itself the key and gets the defaults 1 and 1. Non-numeric
    /// parts make int.Parse throw.
    /// </summary>
    public void CallBackExtraParams(string s)
    {
        //结构      开始数值前#展示间隔#配置key
        if(!s.Contains("#"))
        {
            Singleton<AdControl>.Instance.extraDic[s] = new ParamsData();
            DebugScript.Log(s + Singleton<AdControl>.Instance.extraDic[s].startParse+ "=========" + Singleton<AdControl>.Instance.extraDic[s].intervalParse);
            return;
        }
        string[] arr = s.Split('#');
        Singleton<AdControl>.Instance.extraDic[arr[2]] = new ParamsData(int.Parse(arr[0]),int.Parse(arr[1]));
        DebugScript.Log(arr[2] + Singleton<AdControl>.Instance.extraDic[arr[2]].startParse + "=========" + Singleton<AdControl>.Instance.extraDic[arr[2]].intervalParse);
    }


    public void ShowAwake()
    {
        //如果未授权不显示
        if(GuideCtro.guideData.isGuided)
        UIManager.Instance.GetBase<RedPage>().ShowRed(RedIn.Food);
    }

    /// <summary>
    /// Each reported ecpm is added to the saved lifetime total addLtv and also selects curEcpm.
    /// </summary>
    public void GetEcpm(string ecpm)
    {
        float n = float.Parse(ecpm);
        AdControl.oneEcpm = n;
        UIManager.Instance.GetBase<MainPage>().ecpm.text = "" + n;
        CenterManager.centerData.addLtv += n;
        CenterManager.SavePlayData();
        Singleton<AdControl>.Instance.GetCurConfig(n);
        UnityEngine.Debug.Log("ecpm 总ecpm获得数：" + CenterManager.centerData.addLtv + "----------单词广告ecpm" +ecpm);
    }

    public void GetAverEcpm(string ecpm)
    {
        // An empty string falls back to 80, the same default as AdControl.oneEcpm.
        CenterManager.centerData.ecpm = ecpm ==""?80:float.Parse(ecpm);
        CSingleton<RunLightCtro>.Instance.CaculDeal();
    }

    public void ChangeUp(string up)
    {
        Singleton<AdControl>.Instance.isUp = up=="1"?true:false;
    }
    public void OpenLog(string open)
    {
        Debug.unityLogger.logEnabled = open == "1" ? true : false;
    }

    public void desGetEcpm()
    {
        // Picks curEcpm as if an ecpm of 80 had been reported.
        Singleton<AdControl>.Instance.GetCurConfig(80);
    }

    public void GetDyn(string rate)
    {
        // An empty string falls back to a rate of 1.
        CenterManager.centerData.redRate = rate == ""? 1:float.Parse(rate);
        CenterManager.SavePlayData();
    }

}
