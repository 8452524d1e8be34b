/*
 * Handles ad requests. In test mode it plays no ad: it counts one AD mission step and reports
 * success at once. In every other mode it passes the request and the callback to the Android
 * bridge, which reports the result later.
 */
using System;


public class AdManager : MonoSingletonBase<AdManager>
{
    public override void Init()
    {
        DontDestroyOnLoad(gameObject);
    }
    /// <summary>
    /// 视频结果回调，true 成功播放,false 未成功播放,第二个参数为播放失败
    /// </summary>
    public void PlayerAD(AdType adType,Action<bool,bool> callback = null)
    {
        // In test mode with a null callback, nothing happens, and no mission step is counted
        // either.
        if (BuildSetting.Instance.IsTestMode) 
        {
            if (callback != null)
            {
                MissionCheckMgr.Instance.CheckMission(MissionType.AD, 1);
                callback(true,false);
            }
            return;
        }
        AndroidManager.Instance.ShowAds(adType, callback);
    }

    public void SendPointType(AdPointType pointType)
    {
        AndroidManager.Instance.SendPointType(pointType);
    }

}
