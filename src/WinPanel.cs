/*
 * Victory screen. Show computes the rewards, advances the stored level and area progress, sends
 * analytics and builds the nine-row leaderboard, and the collect button appears two seconds later.
 * Collecting grants the base reward, while a completed ad grants five times as much. Either path
 * animates the gain and loads MainScene one second later. isClick stops a second grant while one
 * is under way.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Telretor.Application.Managers;

public class WinPanel : BasePanel
{
    public TextMeshProUGUI jewelCountTxt;
    public TextMeshProUGUI coinCountTxt;
    public Transform getBtnTransform;
    public Transform adBtnTransform;
    public Transform rankItemContainer;

    public int winLevel;///<闯关成功的目标关卡

    /// <summary>
    /// Jewels per win. The ad path multiplies both rewards by adRewardTimes.
    /// </summary>
    private int rewardCount = 2;
    private int adRewardTimes = 5;

    private decimal rewardCoinCount;

    private int rankIndex;

    /// <summary>
    /// Counts ad load failures since Show. The second failure falls back to the base reward.
    /// </summary>
    int adCount = 0;


    public override void Init()
    {
        base.Init();
    }

    public override void Show()
    {
        base.Show();
        SetData();
        adCount = 0;
        AdManager.Instance.SendPointType(AdPointType.WinStart);
        AudioManager.Instance.StopAll();
        AudioManager.Instance.PlaySound(SoundName.Victory01);
        // Cleared only after SetData has used killCount for the leaderboard and the EndPlay event,
        // so the next race starts from zero.
        Progress.killCount = 0;
        Progress.reviveCount = 0;
    }

    public override void Hide()
    {
        base.Hide();
        AdManager.Instance.SendPointType(AdPointType.WinEnd);
    }

    void SetData()
    {
        // winLevel keeps the level just won, before GameLevel is incremented below.
        winLevel = PlayerData.Instance.GameLevel;
        jewelCountTxt.text = "x" + rewardCount;
        coinCountTxt.text = GamePanel.Instance.progress.coinCount + "x" + Util.Format(CarHelper.Instance.GetCarEarnSpeed()) + "/秒";
       
        switch (CharactersManager.GetPlayerPosition())
        {
            case 1:
                // With coinCount 10 and earn speed 3, first place gets 5 * 3 * 2 = 30, second 22.5
                // and the others 15.
                rewardCoinCount = (GamePanel.Instance.progress.coinCount / 2) * CarHelper.Instance.GetCarEarnSpeed() * 2;
                break;
            case 2:
                rewardCoinCount = (GamePanel.Instance.progress.coinCount / 2) * CarHelper.Instance.GetCarEarnSpeed() * 1.5m;
                break;
            default:
                rewardCoinCount = (GamePanel.Instance.progress.coinCount / 2) * CarHelper.Instance.GetCarEarnSpeed();
                break;
        }
        int gameLevel = PlayerData.Instance.GameLevel + 1;
        // With MaxLevel at 3000, a win at level 3000 leaves GameLevel at 3000.
        gameLevel = Mathf.Clamp(gameLevel, 1, MaxLevel);
        PlayerData.Instance.GameLevel = gameLevel;
        // The race counts towards the next area, in the slot that GameSceneBar reads for this one.
        if (PlayerData.Instance.GameScene < PlayerData.Instance.SceneFinishCountList.Count)
            PlayerData.Instance.SceneFinishCountList[PlayerData.Instance.GameScene]++;

        CollectInfoEvent.SendEvent(CollectEventType.PassStage, new string[] { "GameLevel", winLevel.ToString() });

        // A race win marks the guide finished; the Guide event is sent only the first time.
        if (!PlayerData.Instance.IsFinshGuide)
        {
            CollectInfoEvent.SendEvent(CollectEventType.Guide, new string[] { "GuideStep", "FinishGuideStage" });
            PlayerData.Instance.IsFinshGuide = true;
        }

        setRank();

        CollectInfoEvent.SendEvent(CollectEventType.EndPlay, new string[] { "Kill", Progress.killCount.ToString(), "Revive", Progress.reviveCount.ToString(), "Rank", rankIndex.ToString() });
        getBtnTransform.gameObject.SetActive(false);
        // Invoke runs on scaled time, so the leaderboard's half-speed phase lengthens this
        // two-second delay.
        Invoke("ShowAdBtn", 2);
    }

    void ShowAdBtn()
    {
        getBtnTransform.gameObject.SetActive(true);
    }

    void setRank()
    {
        rankIndex = CharactersManager.GetPlayerPosition();
        for (int i = 0; i < 9; i++)
        {
            string name = null;
            // Rows up to and including the player's take names from CharactersManager.characters
            // in order; rows below the player get random names.
            if (i + 1 > rankIndex)
            {
                name = PlayerNameData.Instance.getRandomName();
            }
            else
            {
                name = CharactersManager.characters[i].aiName;
            }

            rankItemContainer.GetChild(i).GetComponent<RankItem>().SetData(i + 1, name);
        }
        rankAnimation();
    }

    void rankAnimation()
    {
        int idx = CharactersManager.GetPlayerPosition();
        // Top-three finishes use 0.2 s per row step, and the rest 0.3 s.
        float disTime = idx < 4 ? 0.2f : 0.3f;
        for (int i = 0; i < 9; i++)
        {
            RankItem rankItem = rankItemContainer.GetChild(i).GetComponent<RankItem>();
            // Rows above the player are not animated and stay where SetData placed them.
            if (i + 1 == idx)
            {
                rankItem.RankMove(true, i, disTime);
            }
            else if (i + 1 > idx)
            {
                rankItem.RankMove(false, i, disTime);
            }

        }
    }

    public void GetAwardOnclick()
    {
        if (isClick)
            return;
        isClick = true;
        PlayerData.Instance.Jewel += rewardCount;
        PlayerData.Instance.Coin += rewardCoinCount;
        AnimationGetAward();
        AudioManager.Instance.PlaySound(SoundName.umenucl01);
        CollectInfoEvent.SendEvent(CollectEventType.General);
    }

    public void AdOnClick()
    {
        if (isClick)
            return;
        isClick = true;
        AudioManager.Instance.PlaySound(SoundName.umenucl01);
      
        // isClick stays set until the callback runs, so neither button can fire again meanwhile.
        AdManager.Instance.PlayerAD(AdType.WinLevelGame, VideoCallBack);
        CollectInfoEvent.SendEvent(CollectEventType.AD_StageEnd_Click);
    }

    void VideoCallBack(bool result, bool isLoadFail)
    {
        if (result)
        {
            PlayerData.Instance.Jewel += rewardCount * adRewardTimes;
            PlayerData.Instance.Coin += rewardCoinCount * adRewardTimes;
            
            AnimationGetAward();
            
            CollectInfoEvent.SendEvent(CollectEventType.AD_StageEnd);
        }
        else
        {
            // A declined or failed ad re-enables both buttons. On the second load failure since
            // Show, the base reward is granted instead and the buttons stay locked.
            isClick = false;
            if (isLoadFail)
            {
                adCount++;
                if (adCount > 1)
                {
                    isClick = true;
                    PlayerData.Instance.Jewel += rewardCount;
                    PlayerData.Instance.Coin += rewardCoinCount;
                    AnimationGetAward();
                }
            }
        }
    }

    void AnimationGetAward()
    {
        // Restores normal speed in case the leaderboard's slow motion is still active when the
        // reward is taken.
        Time.timeScale = 1;
        InfoBar infoBar = transform.GetComponentInChildren<InfoBar>();
        if (infoBar != null)
        {
            infoBar.PlayGetJewelAnimation(getBtnTransform.transform.position);
            infoBar.PlayGetCoinAnimation(getBtnTransform.transform.position);
        }

        Sequence seq = DOTween.Sequence();
        // The scene changes one second after the reward animation starts.
        seq.PrependInterval(1f);
        seq.AppendCallback(() => { SceneManager.LoadScene("MainScene"); });

        AudioManager.Instance.PlaySound(SoundName.GetAward);
    }





private int MaxLevel = 3000; ///<老用户到这个关卡就不能再向上提升了
}
