/*
 * Bridges C# calls to methods on the current Unity activity by name, with zero, one or two string
 * arguments, but only when running on Android. CallAndroidHasFun first stores complete, close and
 * error callbacks in callDic under funcName plus a suffix. AndroidHelper.AndroidToUnityBack later
 * passes a type such as "showRwAd_complete" to CompleteCallback, which fires and clears the
 * matching callback. Outside Android and iPhone the complete callback runs at once, so play there
 * proceeds as if the ad had finished.
 */
using System.Collections.Generic;
using UnityEngine;
using Util;
using System;

public class AndroidControl : Singleton<AndroidControl>
{
	public delegate void Callback();

	bool m_IsInit;

	public void Init()
	{
		if(!m_IsInit)
		{
			m_IsInit = true;
		}
	}

	/// <summary>
	/// Each call overwrites all three slots for funcName, so a callback still waiting from an
	/// earlier request of the same name is replaced.
	/// </summary>
	public void CallAndroidHasFun(string funcName, string para, AndroidControl.Callback complete = null, AndroidControl.Callback close = null, AndroidControl.Callback error = null)
	{
		callDic[funcName + "_complete"] = complete;
		callDic[funcName + "_close"] = close;
		callDic[funcName + "_error"] = error;

		if (Application.platform == RuntimePlatform.Android)
		{
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			// Only the two ad calls honour AdControl.runPass.
			if (funcName == "showIntAd" || funcName == "showRwAd")
			{
				if (Singleton<AdControl>.Instance.runPass)
				{
                    CompleteCallback(funcName + "_complete");
					return;
				}
				AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
				// An empty para calls the no-argument Java method.
				if (para.Length > 0)
				{
					jo.Call(funcName, para);

				}
				else
				{
					jo.Call(funcName);

				}
			}
			else
			{
				AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
				if (para.Length > 0)
				{
					jo.Call(funcName, para);

				}
				else
				{
					jo.Call(funcName);

				}
			}
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			
		}
		else
		{
			// Fires completion directly, skipping the rewarded-ad bookkeeping in CompleteCallback.
			if (callDic[funcName + "_complete"] != null)
			{
                callDic[funcName + "_complete"]();
				callDic[funcName + "_complete"] = null;
			}
		}
	}

	public void CallAndroidNoCallBack(string funcName, string para = "")
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
			if (para.Length > 0)
			{
				jo.Call(funcName, para);

			}
			else
			{
				jo.Call(funcName);

			}
		}
	}

    /// <summary>
    /// para2 is sent only together with a non-empty para; otherwise the no-argument method is
    /// called.
    /// </summary>
    public void CallAndroidNoCallBack2(string funcName, string para = "", string para2 = "")
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            if (para.Length > 0)
            {
                jo.Call(funcName, para,para2);

            }
            else
            {
                jo.Call(funcName);

            }
        }
    }
    //广告回调统一
    public void CompleteCallback(string type)
    {
        DebugScript.Log(type+"________RUN");
        // Unknown or already-fired types are ignored, so a repeated reply does nothing.
        if (callDic.ContainsKey(type))
        {
            if (callDic[type] != null)
            {
                // A finished rewarded ad counts toward daily tasks, raises and saves
                // RunLightCtro.runLight.adTimes, and refreshes MainPage before the caller's
                // callback runs.
                if(type == "showRwAd_complete")
                {
                    CSingleton<DayTaskAchiCtro>.Instance.AddDayTaskSave(DayTaskAndAchiType.WatchView, 1);
                    EventSystem.Broadcast(Const.RefreshAchiPage, null);
                    RunLightCtro.runLight.adTimes++;
                    RunLightCtro.Save();
                    UIManager.Instance.GetBase<MainPage>().AutoAd();
                }
                callDic[type]();
                // Cleared after running, so each stored callback fires at most once.
                callDic[type] = null;
            }
        }
    }

    public Dictionary<string, Callback> callDic = new Dictionary<string, Callback>();


    public void CallAndroidOnEvent(string funcName, string para, string parb = null)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            // A null or empty parb selects the one-argument method.
            if (parb == null || parb.Equals(""))
            {
                jo.Call(funcName, para);

            }
            else
            {
                jo.Call(funcName, para, parb);
            }
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {

        }
        else
        {

        }
    }
}
