/*
 * Presents the car at PlayerData.MaxCarId as a new unlock, with its sprite, localized name and
 * control bonus, and sends a CarUnLock event on every Show. The player can close, confirm, or
 * watch an ad for 25 jewels, and the isClick flag gates these buttons while an action is pending.
 * For MaxCarId above 7 the confirm button is hidden. After a rewarded ad, the ad button then gives
 * way to one that starts a level through MainPanel.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class CarUpgradePanel : BasePanel
{
    public Image carImage;           // 展示车辆图片
    public TextMeshProUGUI nameText;        // 名称
    public TextMeshProUGUI descText;        // 描述
    public GameObject adBtn;
    public GameObject sureBtn;
    public GameObject startBtn;       // 开始游戏按钮
    private int adCount;

    public override void Init() {
        
        base.Init();
    }

    public override void Show() {
        base.Show();

        adCount = 0;
        
        carImage.sprite = AtlasManager.Instance.GetSprite(AtlasType.CarAtlas,PlayerData.Instance.MaxCarId.ToString());
        carImage.SetNativeSize();
        nameText.text = LanguageData.Instance.GetText(CarData.Instance.GetName(PlayerData.Instance.MaxCarId.ToString()));
        // Example: MaxCarId 4 gives 0.05*4*100 = 20; G7 limits the float to seven significant
        // digits before "%" is appended.
        float num = 0.05f * PlayerData.Instance.MaxCarId * 100;
        descText.text = string.Format(LanguageData.Instance.GetText("CarOperate"),num.ToString("G7"))+"%";
        
        CollectInfoEvent.SendEvent(CollectEventType.CarUnLock, "CarId", PlayerData.Instance.MaxCarId.ToString());

        
        // Confirm is offered only while MaxCarId is 7 or less.
        sureBtn.SetActive(PlayerData.Instance.MaxCarId <= 7);
        startBtn.SetActive(false);
        adBtn.SetActive(true);
    }

    public void GetOnClick() {
        if (isClick) {
            return;
        }
        isClick = true;
        UIManager.Instance.HidePanel();
        AudioManager.Instance.PlaySound(SoundName.umenucl01);
    }

    private void VideoCallback(bool result, bool isLoadFail) {
        if (result) {
            PlayerData.Instance.Jewel += 25;
            CollectInfoEvent.SendEvent(CollectEventType.AD_UnLockNewCar);
            // Above car 7 the panel stays open and the start button replaces the ad button;
            // otherwise the reward closes it.
            if (PlayerData.Instance.MaxCarId > 7) {
                adBtn.SetActive(false);
                startBtn.SetActive(true);
            }
            else {
                UIManager.Instance.HidePanel();
            }
        }
        else if(isLoadFail) {
            // The second load failure since Show closes the panel without a reward.
            adCount++;
            if (adCount > 1) {
                isClick = true;
                UIManager.Instance.HidePanel();
            }
        }
        isClick = false;
    }

    public void VideoOnClick() {
        if (isClick) {
            return;
        }
        isClick = true;
        AdManager.Instance.PlayerAD(AdType.CarUpgrade, VideoCallback);
        AudioManager.Instance.PlaySound(SoundName.umenucl01);
        CollectInfoEvent.SendEvent(CollectEventType.AD_UnLockNewCar_Click);
    }

    public void CloseOnClick() {
        if (isClick) {
            return;
        }
        UIManager.Instance.HidePanel();
        AudioManager.Instance.PlaySound(SoundName.umenucl01);
        CollectInfoEvent.SendEvent(CollectEventType.New_Car);
    }

    public void StartGameOnclick() {
        // Unlike the other buttons, this one sets isClick without checking it first.
        isClick = true;
        MainPanel.Instance.LevelOnClick(false);
    }
}
