/*
 * Calls into the current Android activity through Unity's Java interop. Init looks up the activity
 * once, and the other methods call Java methods on it by name, logging any exception. Init must
 * run before any other call, because androidJO is set only there. Ad results come back as a string
 * through AdsCallBack, which reports them to the callback that ShowAds stored.
 */
using System;
using UnityEngine;
public class AndroidManager : MonoSingletonBase<AndroidManager>
{
    Action<bool, bool> adsAction;
    private AndroidJavaClass androidJC;
    private AndroidJavaObject androidJO;
    public override void Init()
    {
        DontDestroyOnLoad(gameObject);
        gameObject.name = "AndroidManager";
        androidJC = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        androidJO = androidJC.GetStatic<AndroidJavaObject>("currentActivity");
    }

    public void SendEvent(string eventName, string eventParam)
    {
        try
        {
            // A failed Java call is only logged, so the caller learns nothing about it.
            androidJO.Call("SendEvent", eventName, eventParam);
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
        }
    }
    public void ShowAds(AdType adsType,Action<bool,bool> adsCB)
    {
        // Only the latest callback is kept. If the Java call throws, the error is logged and the
        // callback is told the ad failed to load.
        adsAction = adsCB;
        try
        {      
            androidJO.Call("ShowAds", adsType.ToString());
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
            adsCB?.Invoke(false, true);
        }
    }
    public void ShowBanner(AdType adsType, PanelType panelType)
    {
    }

    public void SendPointType(AdPointType pointType)
    {
    }

    /// <summary>
    /// Result strings map to callback flags as follows: "Success" gives (true,false) and also
    /// counts one AD mission step, "LoadFail" gives (false,true), and any other text gives
    /// (false,false). The stored callback is not cleared afterwards, so a repeated result invokes
    /// it again.
    /// </summary>
    public void AdsCallBack(string result)
    {
        if (result.CompareTo("Success") == 0)
        {
            MissionCheckMgr.Instance.CheckMission(MissionType.AD, 1);
            if (adsAction != null)
            {
                adsAction(true,false);
            }
        }
        else if (result.CompareTo("LoadFail") == 0)
        {
            if (adsAction != null)
            {
                adsAction(false,true);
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
        try
        {
            androidJO.Call("Vibrate", style);
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
        }
    }
}
