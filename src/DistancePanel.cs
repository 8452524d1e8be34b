/*
 * Shows the result screen after a distance run, using the run data from GamePanel's progress. It
 * updates the best distance, takes rank and a coin multiplier from GameTimeData, and reports
 * missions plus a distance-bucket event. Rewards are one jewel per 500 m and the collected coins
 * scaled by the car's earn speed. A normal claim pays the base amount and an ad claim pays five
 * times as much. Either one plays a fly-in animation and reloads MainScene one second later. The
 * claim button appears two seconds after Show, and isClick blocks repeat claims.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class DistancePanel : BasePanel
{
    public TextMeshProUGUI maxDistanceText;   // 历史最高记录
    public TextMeshProUGUI moveDistanceText;  // 前行米数
    public TextMeshProUGUI rankText;          // 超越玩家排位
    public TextMeshProUGUI jewelCountText;    // 钻石
    public TextMeshProUGUI coinText;          // 车速
    public TextMeshProUGUI coinNumText;    // 现金双倍
    public Transform getBtnTransform;            // 领取按钮
    public GameObject getBtn;
    public GameObject maxDistancePart;    // 展示为 历史最高记录 的部分
    public GameObject newDistancePart;    // 展示为 创造新纪录 的部分

    private int jewelCount;
    private decimal coinCount;
    private int adCount;
    private float coinNum;
    
    
    public override void Show() {
        base.Show();
        
        adCount = 0;
        
        SetData();
    }

    private void SetData() {
        
        // 比较设置完整距离
        int distance = GamePanel.Instance.progress.distance;
        // Only a strictly greater distance counts as a record; then the record text is not
        // rewritten and the new-record part is shown instead.
        if (distance > PlayerData.Instance.MaxDistance) {
            PlayerData.Instance.MaxDistance = distance;
            AudioManager.Instance.PlaySound(SoundName.Celebrate);
            maxDistancePart.SetActive(false);
            newDistancePart.SetActive(true);
        }
        else {
            maxDistanceText.text = string.Format(LanguageData.Instance.GetText("HighestRecord"),PlayerData.Instance.MaxDistance);
            AudioManager.Instance.PlaySound(SoundName.Finish);
            maxDistancePart.SetActive(true);
            newDistancePart.SetActive(false);
        }
        moveDistanceText.text = string.Format(LanguageData.Instance.GetText("Dis"), distance);

        int id = GameTimeData.Instance.getIdByDistance(distance);
        int rank = GameTimeData.Instance.getRank(id);
        // Coin multiplier for this distance; its label's parent is shown only when it is above 1.
        coinNum = GameTimeData.Instance.getNum(id);
        rankText.text = rank+"%" ;
        coinNumText.transform.parent.gameObject.SetActive(coinNum > 1);
        coinNumText.text = "x"+coinNum;

        // Integer division: 1499 m gives 2 jewels and anything under 500 m gives 0.
        jewelCount = distance / 500;
        jewelCountText .text= jewelCount.ToString();
        // Collected coins times the car's earn speed; the claim handlers multiply this by coinNum.
        coinCount = GamePanel.Instance.progress.coinCount * CarHelper.Instance.GetCarEarnSpeed();
        coinText.text = GamePanel.Instance.progress.coinCount+"x"+(Util.Format(CarHelper.Instance.GetCarEarnSpeed())+LanguageData.Instance.GetText("speedDesc"));
        getBtn.SetActive(false);
        // Delays the claim button by 2 s.
        Invoke(nameof(ShowGetBtn),2f);
        MissionCheckMgr.Instance.CheckDisctanceMission(MissionType.DistanceGameKill, Progress.killCount);
        MissionCheckMgr.Instance.CheckDisctanceMission(MissionType.CollectCoin, GamePanel.Instance.progress.coinCount);
        MissionCheckMgr.Instance.CheckDisctanceMission(MissionType.DistanceGameMove, distance);

        string distanceRange = string.Empty;
        // Upper bounds are exclusive, so exactly 1000 m falls in "1k~2k" and 10000 m in "10k~max".
        if (distance < 500) {
            distanceRange = "0~500";
        } else if (distance < 1000) {
            distanceRange = "500~1k";
        } else if (distance < 2000) {
            distanceRange = "1k~2k";
        } else if (distance < 3000) {
            distanceRange = "2k~3k";
        } else if (distance < 4000) {
            distanceRange = "3k~4k";
        } else if (distance < 5000) {
            distanceRange = "4k~5k";
        } else if (distance < 10000) {
            distanceRange = "5k~10k";
        } else {
            distanceRange = "10k~max";
        }
        CollectInfoEvent.SendEvent(CollectEventType.EndLess, "Distance", distanceRange);
    }

    /// <summary>
    /// 延迟显示
    /// </summary>
    private void ShowGetBtn() {
        getBtn.gameObject.SetActive(true);
    }

    /// <summary>
    /// 普通领取点击
    /// </summary>
    public void GetOnclick() {
        if (isClick) {
            return;
        }
        isClick = true;
        AudioManager.Instance.PlaySound(SoundName.umenucl01);
        AnimationGetAward();
        PlayerData.Instance.Jewel += jewelCount;
        // Normal claim: jewelCount jewels plus coinCount multiplied by the distance multiplier.
        PlayerData.Instance.Coin += coinCount*(decimal)coinNum;
        CollectInfoEvent.SendEvent(CollectEventType.Ordinary);
    }
    
    /// <summary>
    /// 视频领取点击
    /// </summary>
    public void AdOnclick() {
        if (isClick) {
            return;
        }
        isClick = true;
        
        AdManager.Instance.PlayerAD(AdType.DistanceFinish,VideoCallBack);
        CollectInfoEvent.SendEvent(CollectEventType.AD_DistanceFinish_Click);
    }
    
    /// <summary>
    /// 视频领取回调
    /// </summary>
    /// <param name="result"></param>
    /// <param name="isLoadFail"></param>
    private void VideoCallBack(bool result, bool isLoadFail) {
        if (result) {
            // A watched ad pays five times the normal claim for both jewels and coins.
            PlayerData.Instance.Jewel += jewelCount * 5;
            PlayerData.Instance.Coin += coinCount*(decimal)coinNum * 5;
            AnimationGetAward();
            CollectInfoEvent.SendEvent(CollectEventType.AD_DistanceFinish);
        }
        else {
            // Any failure clears isClick so the ad can be retried. The second load failure since
            // Show instead pays the base jewelCount and coinCount, without coinNum, and ends the
            // screen.
            isClick = false;
            if (isLoadFail) {
                adCount++;
                if (adCount > 1) {
                    isClick = true;
                    PlayerData.Instance.Jewel += jewelCount;
                    PlayerData.Instance.Coin += coinCount;
                    AnimationGetAward();
                }
            }
        }
    }

    /// <summary>
    /// 播放动画
    /// </summary>
    private void AnimationGetAward() {
        // 获取奖励飞行动画
        InfoBar bar = transform.GetComponentInChildren<InfoBar>();
        if (bar != null) {
            bar.PlayGetJewelAnimation(getBtnTransform.transform.position);
            bar.PlayGetCoinAnimation(getBtnTransform.transform.position);
        }

        // The scene load waits 1 s so the fly-in and award sound can play; the ticket and
        // offline-time fields are written right after the load is requested.
        var sequence = DOTween.Sequence();
        sequence.PrependInterval(1f)
            .AppendCallback(() => {
                SceneManager.LoadScene("MainScene");
                PlayerData.Instance.TicketCount = 0;
                PlayerData.Instance.TicketTS = 600;      // 回来设置十分钟后过期
                PlayerData.Instance.OfflineTS = Util.DateTime2TimeStamp(System.DateTime.Now);      // 离线时间记录
            });
        AudioManager.Instance.PlaySound(SoundName.GetAward);
    }
}
