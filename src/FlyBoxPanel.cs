/*
 * Offers one of two randomly chosen rewards, paid for either with 20 jewels or by watching an ad.
 * Show picks the reward index and resets the ad-failure count. Both payment paths end in
 * GetReward, which grants the reward, hides the panel and reports the payment type. The inherited
 * isClick flag is set in VideoOnClick and blocks more video presses and the close button while an
 * ad is pending. It is cleared only when the ad result is a failure.
 */
using Telretor.Application.Managers;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class FlyBoxPanel : BasePanel
{
    public Image rewardImage;
    public TextMeshProUGUI rewardText;
    private int index;
    private int adCount;
    
    public override void Init()
    {
        base.Init();
    }
    public override void Show()
    {
        base.Show();
        adCount = 0;
        // Random.Range with integer bounds excludes the maximum, so index is 0 or 1, matching the
        // two branches of GetReward.
        index = Random.Range(0, 2);
        rewardText.text = LanguageData.Instance.GetText(FreeBonusData.Instance.GetDesc(index));
        AdManager.Instance.SendPointType(AdPointType.FlyBoxStart);
    }
    public override void Hide()
    {
        base.Hide();
        AdManager.Instance.SendPointType(AdPointType.FlyBoxEnd);
    }

    public void JewelOnClick()
    {
        if (PlayerData.Instance.Jewel >= 20)
        {
            PlayerData.Instance.Jewel -= 20;
            GetReward(BuyType.Jewel);
            CollectInfoEvent.SendEvent(CollectEventType.Airdrop_Y);
        }
        else
        {
            TipsPanel.Instance.ShowTips(LanguageData.Instance.GetText("DiamondUnEnoug"));
        }
    }
    
    private void GetReward(BuyType buyType)
    {
        if (index == 0)
        {
            // Index 0 sets the multiplier to 4 and adds 60 to its remaining time, so repeated wins
            // extend the duration but do not raise the multiplier.
            PlayerData.Instance.TurnEarnCoinPercent = 4f;
            PlayerData.Instance.TurnEarnCoinPercentTime += 60;
            TipsPanel.Instance.MarkShowHintId(4);
        }
        else
        {
            PlayerData.Instance.CarBoxNum+= 4;
            EventManager.Trigger("JudgeDropRichCar");
            TipsPanel.Instance.MarkShowHintId(2);
        }
        
        AudioManager.Instance.PlaySound(SoundName.GetAward);
        UIManager.Instance.HidePanel();
        CollectInfoEvent.SendEvent(CollectEventType.AirPackage, "BuyType", buyType.ToString(),"Reward",
            index == 0? "5speed":"4cars");
    }
    private void VideoCallback(bool result, bool isLoadFail)
    {
        if (result)
        {
            GetReward(BuyType.Video);
            CollectInfoEvent.SendEvent(CollectEventType.AD_AirDrop);
            MissionCheckMgr.Instance.CheckMission(MissionType.FlyBox, 1);
        }
        else
        {
            isClick = false;
            if (isLoadFail)
            {
                // Only load failures are counted, and the second one in a single showing closes
                // the panel. A failed result without a load failure leaves the panel open for
                // another try.
                adCount++;
                if (adCount > 1)
                {
                    UIManager.Instance.HidePanel();
                }
            }
        }
    }

    public void VideoOnClick()
    {
        if (isClick)
            return;
        isClick = true;
        AdManager.Instance.PlayerAD(AdType.FlyBox, VideoCallback);
        AudioManager.Instance.PlaySound(SoundName.umenucl01);
        CollectInfoEvent.SendEvent(CollectEventType.AD_AirDrop_Click);
    }
    
    public void CloseOnClick()
    {
        if (isClick)
            return;
        UIManager.Instance.HidePanel();
        AudioManager.Instance.PlaySound(SoundName.umenucl01);
        CollectInfoEvent.SendEvent(CollectEventType.Airdrop_N);
    }
}
