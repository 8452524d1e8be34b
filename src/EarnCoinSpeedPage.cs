/*
 * Shows the remaining time of the coin-earning speed boost as text and a fill bar, kept current
 * through PlayerData's EarnCoinSpeedTimeChange event that Init subscribes to. The boost can be
 * extended by 150 s for 10 jewels or by a rewarded ad; isClick blocks a second ad request until
 * the callback returns.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class EarnCoinSpeedPage : MonoBehaviour
{
    public Image progress;
    public TextMeshProUGUI remainTime;
    private bool isClick;

    public void Init() {
        EarnCoinSpeedTimeChange(PlayerData.Instance.EarnCoinSpeedTime);
        PlayerData.Instance.EarnCoinSpeedTimeChange += EarnCoinSpeedTimeChange;
        isClick = false;
    }

    /// <summary>
    /// 加速道具剩余时长变化 进度条变化
    /// </summary>
    /// <param name="second"></param>
    private void EarnCoinSpeedTimeChange(float second) {
        remainTime.text = Util.Seconds2Minute(second);
        // Fill is relative to 1800 s: 900 s left gives 0.5; Unity clamps fillAmount to 0..1, so
        // longer times show a full bar.
        progress.fillAmount = second / 1800f;
    }

    /// <summary>
    /// 增加 金钱加速 小时
    /// </summary>
    private void GetReward(BuyType buyType) {
        // Sets the speed to 1 and adds 150 s to the remaining time, so repeated purchases stack.
        PlayerData.Instance.EarnCoinSpeed = 1f;
        PlayerData.Instance.EarnCoinSpeedTime += 150f;
        CollectInfoEvent.SendEvent(CollectEventType.DoubleEarning, "BuyType", buyType.ToString());
    }
    
    public void JewelOnClick() {
        // Jewels are checked before the 10 are deducted; short balances get a tip, and the click
        // sound plays in both cases.
        if (PlayerData.Instance.Jewel >= 10) {
            PlayerData.Instance.Jewel -= 10;
            GetReward(BuyType.Jewel);
            CollectInfoEvent.SendEvent(CollectEventType.Profit_Y);
        }
        else {
            TipsPanel.Instance.ShowTips(LanguageData.Instance.GetText("DiamondUnEnoug"));
        }
        AudioManager.Instance.PlaySound(SoundName.umenucl01);
    }

    public void VideoOnClick() {
        if (isClick) {
            return;
        }
        isClick = true;
        AdManager.Instance.PlayerAD(AdType.EarnCoinSpeed, VideoCallBack);
        AudioManager.Instance.PlaySound(SoundName.umenucl01);
        CollectInfoEvent.SendEvent(CollectEventType.AD_DoubleEarning_Click);
    }
    
    /// <summary>
    /// 视频看完回调
    /// </summary>
    /// <param name="result"></param>
    /// <param name="isLoadFail">是否加载 广告 失败</param>
    private void VideoCallBack(bool result,bool isLoadFail) {
        if (result) {
            GetReward(BuyType.Video);
            CollectInfoEvent.SendEvent(CollectEventType.AD_DoubleEarning);
        }
        else if(isLoadFail) {
            TipsPanel.Instance.ShowTips("广告播放失败");
        }

        // Cleared after every outcome, success or failure, so the button works again.
        isClick = false;
    }
}
