/*
 * Wraps the game's ad, banner, vibration and analytics calls to the Android activity. Each call
 * goes through AndroidControl, and most of them are gated on isShowAd. Interstitial and rewarded
 * ads hand over success callbacks that AndroidControl stores and fires later; when ads are off,
 * the success callback runs at once so the caller carries on. Per-slot backend settings arrive
 * through AndroidHelper.CallBackExtraParams into extraDic, and ShowPicDeal uses them to space
 * interstitials out. Reported ecpm values drive GetCurConfig, which picks curEcpm from StaticData
 * tables, and the UM*Save methods deduplicate analytics events against the saved maiDian list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using DG.Tweening;
using UnityEngine;
using EasyExcelGenerated;
using Util;

public class AdControl : Singleton<AdControl>
{
    AdModel m_AdInfo;

    bool m_IsInit;
	/// <summary>
	/// When false, every ad and native call here returns early, but ShowIntAd and ShowRwAd still
	/// run their success callback so game flow continues.
	/// </summary>
	public bool isShowAd;
	/// <summary>
	/// Read by AndroidControl.CallAndroidHasFun: on Android, interstitial and rewarded requests
	/// then complete at once through CompleteCallback without reaching the activity.
	/// </summary>
	public bool runPass;
    /// <summary>
    /// Set by AndroidHelper.ChangeUp, which makes it true only for the string "1".
    /// </summary>
    public bool isUp;
    //ecpm广告配置
    public static EcpmConfig curEcpm;
    //自定义后台配置
    List<string> extraParams;
    /// <summary>
    /// Keyed by slot name, filled by AndroidHelper.CallBackExtraParams and read by ShowPicDeal.
    /// </summary>
    public Dictionary<string,ParamsData> extraDic;
    protected override void Init()
	{
        isShowAd = true;
        isUp = true;
        m_AdInfo = new AdModel();
        // GetAdInfo requests each of these keys, and the replies land in extraDic.
        extraParams = new List<string>();
        //TX
        extraParams.Add("tx_half");
        //每日挑战
        extraParams.Add("daily_half");
        extraParams.Add("cqg_half");
        extraParams.Add("dddzp_half");
        extraParams.Add("cdgl_half");
        extraParams.Add("xjfh_half");
        extraParams.Add("dkrl_half");
        extraParams.Add("task_half");
        extraParams.Add("storehouse_half");
        extraDic = new Dictionary<string,ParamsData>();
    }
    /// <summary>
    /// Last single-ad ecpm, overwritten by AndroidHelper.GetEcpm.
    /// </summary>
    public static float oneEcpm = 80;
	public void ShowIntAd(string id, AndroidControl.Callback succ = null, AndroidControl.Callback fail = null)
	{
        if(!isShowAd)
		{
			if(succ != null)
            {
                succ();
            }
			return;
		}
        // When offline the interstitial is skipped and counted as a success; ShowRwAd has no such
        // check.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            if (succ != null)
            {
                succ();
            }
            return;
        }
        // Android keeps the callbacks in callDic under keys such as "showIntAd_complete" until
        // CompleteCallback fires them.
        Singleton<AndroidControl>.Instance.CallAndroidHasFun("showIntAd", id, succ, fail);
    }


    public void ShowRwAd(string id, AndroidControl.Callback complete, AndroidControl.Callback close = null, AndroidControl.Callback fail = null)
    {
        if (!isShowAd)
        {
            if (complete != null)
            {
                complete();
            }
            return;
        }
		Singleton<AndroidControl>.Instance.CallAndroidHasFun("showRwAd", id, complete, close, fail);
	}

	public void ShowSplash()
	{
		if(!isShowAd) return; 
		Singleton<AndroidControl>.Instance.CallAndroidNoCallBack("showSplashAd");
	}

	public void ShowBanner()
	{
		if(!isShowAd) return; 
        // The banner stays hidden until the guide is finished.
        if(!GuideCtro.guideData.isGuided) return;
        Singleton<AndroidControl>.Instance.CallAndroidNoCallBack("showBanner");
	}

	public void HideBanner()
	{
		if(!isShowAd) return; 
		Singleton<AndroidControl>.Instance.CallAndroidNoCallBack("hideBanner");
	}

	public void showMessageAdWithDP()
	{
		if(!isShowAd) return; 
		Singleton<AndroidControl>.Instance.CallAndroidNoCallBack("showMessageAdWithDP", "msg");
	}

	public void hideMessageAd()
	{
		if(!isShowAd) return;
		Singleton<AndroidControl>.Instance.CallAndroidNoCallBack("hideMessageAd");
	}

	public void vibrate()
	{
		if(!isShowAd) return;
		Singleton<AndroidControl>.Instance.CallAndroidNoCallBack("vibrate");
	}

    /// <summary>
    /// On Android the native side is asked for the key's settings. On other platforms a fixed
    /// "3#2#" + key reply goes straight to CallBackExtraParams, which gives start 3 and interval 2.
    /// </summary>
    public void GetExtraParams(string key)
    {
		if(!isShowAd) return;
        if (Application.platform == RuntimePlatform.Android)
        {
            Singleton<AndroidControl>.Instance.CallAndroidHasFun("GetExtraParams", key);
        }
        else
        {
            AndroidHelper.mThis.CallBackExtraParams("3#2#" +key);
        }
    }
    public void GetAdInfo()
    {
        for(int i=0;i<extraParams.Count;i++)
        {
            GetExtraParams(extraParams[i]);
        }
    }

    /// <summary>
    /// Counts unlocked plots whose key contains "Veg". Once that count reaches startParse, an
    /// interstitial shows on the first call and then every intervalParse calls. With interval 3,
    /// calls 1, 4 and 7 show, as times runs 0, 1, 2, 3 and resets to 0. An interval of 1 shows on
    /// every call; an interval of 0 never resets, so only the first call shows.
    /// </summary>
    public void ShowPicDeal(string key)
    {
        if (!isShowAd) return;
        int unlockedVegPlots = 0;
        foreach(var l in MainPlayManager.playData.plotDic)
        {
            if (l.Key.ToString().Contains("Veg") && !l.Value.isLock) unlockedVegPlots++;
        }

        // The key must already be in extraDic, or the indexer throws.
        if (unlockedVegPlots >= extraDic[key].startParse)
        {
            //显示 
            if(extraDic[key].times == 0)
            {
                Debug.Log("插屏展示" + key);
                ShowIntAd(key);
            }
            extraDic[key].times++;
            if(extraDic[key].times == extraDic[key].intervalParse)
            {
                extraDic[key].times = 0;
            }
        }
    }
    public void isFir()
	{
		if(!isShowAd) return;
		Singleton<AndroidControl>.Instance.CallAndroidNoCallBack("changeState");
	}


	public void ToAndroidAwake()
	{
		if(!isShowAd) return;
		Singleton<AndroidControl>.Instance.CallAndroidNoCallBack("startAwake");
	}

	public void ToYin()
	{
		if (!isShowAd) return;
		Singleton<AndroidControl>.Instance.CallAndroidNoCallBack("ShowYin", "");
	}

	public void ToUser()
	{
		if(!isShowAd) return;
		Singleton<AndroidControl>.Instance.CallAndroidNoCallBack("ShowUser");
	}

    public void ToChangUp()
    {
        if (!isShowAd) return;
        Singleton<AndroidControl>.Instance.CallAndroidNoCallBack("toChangUp");
        Singleton<AndroidControl>.Instance.CallAndroidNoCallBack("openLog");
    }

    //统计
    public void UMStatistics(string id,string num = "")
	{
		if(!isShowAd) return;

        // Each event goes to both native counters, then is stored locally through UmengUtill. An
        // empty num is passed as null so CallAndroidOnEvent uses its one-argument form.
        Singleton<AndroidControl>.Instance.CallAndroidOnEvent("umengOnEvent", id, num == "" ? null : num);
        Singleton<AndroidControl>.Instance.CallAndroidOnEvent("meCountEvent", id, num == "" ? null :num);

        if (num == "")
            UmengUtill.SaveUmeng(id);
        else
            UmengUtill.SaveUmeng(id, num);
    }

    public void GetCurConfig(float ecpm)
    {
        // The login tier is the last loginList entry not above loginTimes, or 1 if there is none,
        // so loginList should be ascending and ecpmDic must hold that tier.
        int loginThreshold = 1;
        for (int i = 0; i < CSingleton<StaticData>.Instance.loginList.Count; i++)
        {
            if (CenterManager.centerData.loginTimes >= CSingleton<StaticData>.Instance.loginList[i])
            {
                loginThreshold = CSingleton<StaticData>.Instance.loginList[i];
            }
        }
        List<EcpmConfig> list = CSingleton<StaticData>.Instance.ecpmDic[loginThreshold];
        // Keeps the last entry whose EcpmMin is below ecpm and stops at the first that is not, so
        // entries must be sorted by EcpmMin. With EcpmMin 0, 50 and 100 and an ecpm of 80, the 50
        // entry wins. If ecpm does not exceed the first minimum, curEcpm keeps its old value.
        for(int i=0;i < list.Count;i++)
        {
            if (ecpm > list[i].EcpmMin)
            {
                curEcpm = list[i];
            }
            else
                break;
        }
    }
	
    /// <summary>
    /// Sends at most once per game-clock day for each s + par, recorded in the saved maiDian list
    /// under s + par + the date as yyyyMMdd.
    /// </summary>
    public void UMDaySave(string s,string par = "")
    {
		DateTime t = GameClock.GetGameTime;
        if (!CenterManager.centerData.maiDian.Contains(s + par + t.ToString("yyyyMMdd")))
        {
            Singleton<AdControl>.Instance.UMStatistics(s, par);
            CenterManager.centerData.maiDian.Add(s + par + t.ToString("yyyyMMdd"));
            // Saved at once so the mark survives a restart.
            CenterManager.SavePlayData();
        }
        
    }

    /// <summary>
    /// Sends once ever for each s + par combination; no date goes into the mark.
    /// </summary>
    public void UMParsSave(string s, string par = "")
    {
        if (!CenterManager.centerData.maiDian.Contains(s + par))
        {
            Singleton<AdControl>.Instance.UMStatistics(s, par);
            CenterManager.centerData.maiDian.Add(s + par);
            CenterManager.SavePlayData();
        }
    }

    /// <summary>
    /// Sends once ever per s alone. par is sent the first time but left out of the mark, so a later
    /// call with another par is dropped.
    /// </summary>
    public void UMKeySave(string s,string par = "")
    {
        if (!CenterManager.centerData.maiDian.Contains(s))
        {
            Singleton<AdControl>.Instance.UMStatistics(s, par);
            CenterManager.centerData.maiDian.Add(s);
            CenterManager.SavePlayData();
        }
    }



    /// <summary>
    /// Sends on every call and keeps no record.
    /// </summary>
    public void UMTimesSave(string s, string par = "")
    {
        Singleton<AdControl>.Instance.UMStatistics(s, par);
    }
}

/// <summary>
/// Spacing rule for one interstitial slot. startParse is the unlocked-plot threshold, intervalParse
/// the spacing in calls, and times the counter that ShowPicDeal advances. The defaults of 1 and 1
/// show on every call once one plot is unlocked.
/// </summary>
public class ParamsData
{
    public int startParse;
    public int intervalParse;
    public int times;
    public ParamsData(int s=1,int i=1)
    {
        startParse = s;
        intervalParse = i;
        times = 0;
    }
}
/// <summary>
/// Plain holder of flags and an SDK string; AdControl creates one in Init.
/// </summary>
public class AdModel
{
    bool m_IsRedEnvelope;
    bool m_IsChannel;
    bool m_IsLoad;
    public bool IsLoad
    {
        get
        {
            return m_IsLoad;
        }

        set
        {
            m_IsLoad = value;
        }
    }

    public bool IsRedEnvelope
    {
        get
        {
            return m_IsRedEnvelope;
        }

        set
        {
            m_IsRedEnvelope = value;
        }
    }
    public bool IsChannel
    {
        get
        {
            return m_IsChannel;
        }

        set
        {
            m_IsChannel = value;
        }
    }

    string m_SDKInfo = "";
    public string SDKInfo
    {
        get { return m_SDKInfo; }
        set { m_SDKInfo = value; }
    }
}
