/*
 * Offers a free car upgrade in exchange for watching an ad, showing the current car on the left
 * and the upgraded one on the right. SetData must be called with both car IDs and the seat before
 * the ad is played. The callback uses the stored seat and right-hand ID to upgrade that seat
 * through SeatPanel. The inherited isClick flag locks the video and close buttons while an ad is
 * pending. Two load failures in one showing close the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Telretor.Application.Managers;
/// <summary>
/// 免费升级挖掘机
/// </summary>
public class FreeCarLevelUpPanel : BasePanel
{
    public static FreeCarLevelUpPanel Instance;
    public Image leftCarImage;
    public Image rightCarImage;

    public TextMeshProUGUI leftNameText;
    public TextMeshProUGUI rightNameText;

    public TextMeshProUGUI leftLevelText;
    public TextMeshProUGUI rightLevelText;
    private int seatIndex;
    private int upCarId;
    private int adCount;
    public override void Init()
    {
        base.Init();
        Instance = this;
    }

    public void SetData(int leftCarId,int rightCarId, int seatIndex)
    {
        this.seatIndex = seatIndex;
        this.upCarId = rightCarId;
        leftCarImage.sprite = AtlasManager.Instance.GetSprite(AtlasType.CarAtlas, leftCarId.ToString());
        leftCarImage.SetNativeSize();
        rightCarImage.sprite = AtlasManager.Instance.GetSprite(AtlasType.CarAtlas, rightCarId.ToString());
        rightCarImage.SetNativeSize();
        leftNameText.text = LanguageData.Instance.GetText(CarData.Instance.GetName(leftCarId.ToString()));
        rightNameText.text = LanguageData.Instance.GetText(CarData.Instance.GetName(rightCarId.ToString()));
        // Car IDs are used directly as level numbers in the labels; for example, ID 5 shows Lv.5.
        leftLevelText.text = "Lv." + leftCarId;
        rightLevelText.text = "Lv." + rightCarId;
        // The offer time is recorded when the data is set, whether or not the player then watches
        // the ad.
        PlayerData.Instance.LastFreeCarUpgradeTS = Util.DateTime2TimeStamp(System.DateTime.Now);
    }

    public override void Show()
    {
        base.Show();
        adCount = 0;
        AdManager.Instance.SendPointType(AdPointType.FreeCarLevelUpStart);
    }
    public override void Hide()
    {
        base.Hide();
        AdManager.Instance.SendPointType(AdPointType.FreeCarLevelUpEnd);
    }

    public void CloseOnClick()
    {
        if(isClick)
            return;
        UIManager.Instance.HidePanel();
        AudioManager.Instance.PlaySound(SoundName.umenucl01);
        CollectInfoEvent.SendEvent(CollectEventType.Vehicle);
    }

    public void VideoOnClick()
    {
        if (isClick)
            return;
        isClick = true;
        AudioManager.Instance.PlaySound(SoundName.umenucl01);
        AdManager.Instance.PlayerAD(AdType.FreeCarLevelUp,VideoCallBack);
        CollectInfoEvent.SendEvent(CollectEventType.AD_FreeCarLevelUp_Click);
    }

    void VideoCallBack(bool result,bool isLoadfail)
    {
        if (result)
        {
            // The panel is hidden first, and then the car in seatIndex is upgraded to the upCarId
            // stored by SetData.
            UIManager.Instance.HidePanel();
            SeatPanel.Instance.BuyCarFreeLevelUp(seatIndex,upCarId);
            CollectInfoEvent.SendEvent(CollectEventType.FreeCarLevelUp, "CarId",upCarId.ToString());
            CollectInfoEvent.SendEvent(CollectEventType.AD_FreeCarLevelUp);
        }
        else
        {
            isClick = false;
            if (isLoadfail)
            {
                adCount++;
                if (adCount > 1)
                {
                    UIManager.Instance.HidePanel();
                }
            }
        }

    }

}
