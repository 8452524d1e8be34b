/*
 * Offers the same calls as the Android bridge, but calls no native code. ShowAds only stores the
 * callback, and AdsCallBack reports the result strings to it. Unlike the Android bridge, a
 * "Success" result here counts no mission step.
 */
using System;
using UnityEngine;

public class IOSManager : MonoSingletonBase<IOSManager>
{
    Action<bool, bool> adsAction;
    public override void Init()
    {
        DontDestroyOnLoad(gameObject);
        gameObject.name = "IOSManager";
    }

    public void SendEvent(string eventName, string eventParam)
    {        
    }
    /// <summary>
    /// This overload clears the stored callback, so a later result reports to no one.
    /// </summary>
    public void ShowAds(AdType adsType)
    {
        adsAction = null;
        adsType.ToString();
    }
    public void ShowAds(AdType adsType, Action<bool,bool> adsCB)
    {
		adsAction = adsCB;
        adsType.ToString();
    }
    public void SendPointType(AdPointType pointType)
    {
    }

    public void AdsCallBack(string result)
    {
        if (result.CompareTo("Success") == 0)
        {
            if (adsAction != null)
            {
                adsAction(true,false);
            }
        }
        else if (result.CompareTo("LoadFail") == 0) 
        {
            if (adsAction != null)
            {
                adsAction(true,true);
            }
        }
        else
        {
            if (adsAction != null)
            {
                adsAction(false,false);
            }
        }
    }
    public void Vibrate(int style) 
	{
	}
}
