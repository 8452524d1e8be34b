/*
 * Runs the in-game HUD. Init subscribes to game events and resets the counters, and Show displays
 * the rank. While the game state is Game, Update refreshes either the progress bar and rank
 * (GameMode 0) or the distance readout (GameMode 1). Event handlers count flips, kills and
 * revives, and play DOTween animations for coins, perfect landings and flip combos. The flip, kill
 * and revive counts are static, so every instance shares them.
 */
using System;

using DG.Tweening;
using Telretor;
using Telretor.Application.Managers;
using Telretor.Entities;
using PathologicalGames;
using UnityEngine;

public class Progress : Node
{
    public Node progressBar;
    public Node wheelTran;

    public Text placeText;

    public Text currentLevel;

    public Text flipText;

    public Text killText;
    public Text coinText;
    public Transform coinIcon;

    public GameObject levelGamePart;
    public GameObject DistanceGamePart;
    public GameObject maxDistancePart;
    public GameObject distanceTip;
    public Text maxDistanceText;
    public Text moveDistanceText;


    protected int currentPlace;
    protected int previousPlace;

    public static int flipCount = 0;
    public static int killCount = 0;
    public static int reviveCount = 0;
    private Sequence flipSeq;

    public int coinCount;
    public int distance = 0;
    private SpawnPool pool;
    private int maxDistance;
    private bool isShowMaxTip;

    public GameObject perfectTip;
    private SpawnPool psPool;
    private void Awake()
    {
        var rt = GetComponent<RectTransform>();
        if (Util.IsIphoneXDevice()) {
            rt.position = new Vector3(0, -90, 0);
        } else {
            rt.position = new Vector3(0, -65, 0);
        }
        psPool = PoolManager.Pools["PSPool"];
		// This is the half-width of the perfect-landing window in degrees: ±10 for variant A and
		// ±30 otherwise.
		perfectAngle = BuildSetting.Instance.RotateTipTpye == TestType.A ? 10 : 30;
    }

    public void Init()
    {
        Telretor.Application.Events.PlayerFlipped += OnPlayerFlipped;
        Telretor.Application.Events.PlayerLanded += OnPlayerLanded;
        Telretor.Application.Events.BotCollidedWithPlayer += OnBotCollidedWithPlayer;
        Telretor.Application.Events.PlayerCrashed += OnPlayerCrashed;
        Telretor.Application.Events.AnimateRevive += OnAnimateRevive;

        placeText.Destroy();
        progressBar.SetProgress(0);
        UpdateLevel();
        flipCount = 0;
        killCount = 0;
        reviveCount = 0;
        coinCount = 0;
        SetCoinCount();

        // PlayGetCoinAnimation spawns from this pool, so Init must run before the first flip.
        pool = PoolManager.Pools["UIPool"];
        levelGamePart.SetActive(PlayerData.Instance.GameMode == 0);
        DistanceGamePart.SetActive(PlayerData.Instance.GameMode == 1);
        maxDistance = PlayerData.Instance.MaxDistance;
        // The "Dis" text is a format string, and its {0} is filled with the distance.
        maxDistanceText.SetText(string.Format(LanguageData.Instance.GetText("Dis"), maxDistance));
        distance = 0;
        isShowMaxTip = false;
        distanceTip.SetActive(false);
        if (PlayerData.Instance.GameMode == 1)
        {
            maxDistancePart.SetActive(true);
            // Hides the best-distance panel after 8 seconds. UpdateDistance shows it again once
            // the player passes 80% of the best distance.
            Invoke("SetMaxDistanceShow",8f);
        }
    }

    public void Show()
    {
        // -1 is not a real position. UpdatePlace overwrites it with currentPlace on the next frame
        // before comparing.
        previousPlace = -1;
        currentPlace = CharactersManager.GetPlayerPosition();
        placeText.SetText(string.Format(LanguageData.Instance.GetText("RankIndex"), currentPlace.ToString()));
        ShowPlaceText();

        // Show resets flipCount but keeps killCount, and it displays the kill count carried over
        // from earlier.
        flipCount = 0;
        killText.SetText("x" + killCount);
	    killText.transform.parent.gameObject.SetActive(!LevelsManager.isTutorial);
	    coinText.transform.parent.gameObject.SetActive(!LevelsManager.isTutorial);
    
        // The loop count of -1 makes the yoyo pulse run forever. SetUpdate(true) uses unscaled
        // time, so the pulse keeps going while Time.timeScale is 0.
        wheelTran.transform.DOScale(1.5f, 0.4f).SetLoops(-1, LoopType.Yoyo).SetUpdate(true);

    }
    void SetMaxDistanceShow()
    {
        maxDistancePart.SetActive(false);
    }
    protected virtual void OnPlayerFlipped()
    {
        flipCount++;
        // Flips are counted in the tutorial too; only the coin animation is skipped there.
        if (!LevelsManager.isTutorial) {
            PlayGetCoinAnimation();
        }
    }
  
    protected virtual void OnPlayerCrashed()
    {
        flipCount = 0;

    }
    protected virtual void OnAnimateRevive()
    {
        reviveCount++;
    }
	private float perfectAngle = 10;
    /// <summary>
    /// Flips are counted per jump, because flipCount is reset on every landing. For example, with
    /// perfectAngle 10, a landing at -8 degrees after a flip counts as perfect: it shows the tip,
    /// runs the speed effect and calls coin tip 3. At 12 degrees, it calls coin tip 2 instead. With
    /// two or more flips, it also shows the combo text and calls coin tip 2 again.
    /// </summary>
    protected virtual void OnPlayerLanded(bool perfect, int count)
    {
        if (flipCount > 0)
        {
	        float angle = GamePanel.Instance.GetRotatePointAlgles();
	        if (angle >= -perfectAngle && angle <= perfectAngle)
	        {
		        ShowPerfectTip();
		        CameraSpeedUpEffects.Instance.ShowEffect(true);
		        PlayerManager.player.ShowCoinTip(3);
	        } else {
		        CameraSpeedUpEffects.Instance.ShowEffect(false);
		        PlayerManager.player.ShowCoinTip(2);
	        }
			
        }

        if (flipCount > 1)
        {
            flipText.SetText(LanguageData.Instance.GetText("FilpCount") + flipCount.ToString());
            flipText.transform.localPosition = new Vector3(0, -175, 0);
            flipText.gameObject.SetActive(true);
            // Kill(false) stops the previous rise without running its OnComplete. A new combo
            // therefore restarts the text instead of hiding it partway through.
            flipSeq.Kill(false);
            flipSeq = DOTween.Sequence();
            flipSeq.Append(flipText.transform.DOLocalMoveY(-155f, 1f));
            flipSeq.OnComplete(() =>
            {
                flipText.gameObject.SetActive(false);
            });
            PlayerManager.player.ShowCoinTip(2);
           
        }
        flipCount = 0;
    }

    /// <summary>
    /// Only a collision with crash set to true counts as a kill and advances the Kill mission.
    /// </summary>
    protected virtual void OnBotCollidedWithPlayer(bool crash)
    {
        if (crash)
        {
            killCount++;
            killText.SetText("x" + killCount);
            MissionCheckMgr.Instance.CheckMission(MissionType.Kill, 1);
        }
    }

    protected virtual void ShowPlaceText()
    {
        placeText.Create();
        placeText.SetScale(0);
	
        // After a 0.5 second delay, the rank pops in from scale 0 up to 1.2, then settles at 1.0,
        // taking 0.2 seconds for each step.
        placeText.Sequence(
			placeText.Delay(0.5f),
            placeText.Scale(0.2f, 1.2f).SetEase(Ease.OutQuad),
            placeText.Scale(0.2f, 1.0f).SetEase(Ease.OutQuad));
    }

    protected virtual void AnimatePlaceChange()
    {
        // StopTweens cancels any pop still running, so quick place changes don't stack. The new
        // text is swapped in at the 1.2 peak.
        placeText.StopTweens();
        placeText.Sequence(
            placeText.Scale(0.1f, 1.2f).SetEase(Ease.OutQuad),
            placeText.Finish(() => { placeText.SetText(string.Format(LanguageData.Instance.GetText("RankIndex"), currentPlace.ToString())); }),
            placeText.Scale(0.1f, 1f).SetEase(Ease.InQuad));
    }

    protected virtual void UpdateLevel()
    {
        currentLevel.SetText(PlayerData.Instance.GameLevel.ToString());
    }

    protected virtual void UpdatePlace()
    {
        previousPlace = currentPlace;
        currentPlace = CharactersManager.GetPlayerPosition();

        // The change animation plays only on frames where the position actually changed.
        if (previousPlace != currentPlace)
            AnimatePlaceChange();
    }





    protected virtual void UpdateProgress()
    {
        // Each frame, the bar moves 20% of the remaining gap toward the real progress. For
        // example, a bar at 0.5 with real progress 0.7 moves to 0.54. Because the step is per
        // frame, the speed depends on the frame rate.
        double progress = Telretor.Math.Lerp(progressBar.GetProgress(), LevelsManager.GetPlayerProgress(), 0.2f);
        progressBar.SetProgress(progress);
        // The wheel's x position runs from -155 at progress 0 to 145 at progress 1.
        wheelTran.SetPositionX(-155 + 300f * progress);
    }

    protected virtual void UpdateDistance()
    {
        // Distance is the player's z position rounded down, so z 123.9 gives 123.
        distance = Mathf.FloorToInt(PlayerManager.player.GetPositionZ());
        moveDistanceText.SetText(distance.ToString());
        // With maxDistance 100: at a distance of 80 or less, nothing changes. At 90, the panel
        // shows 10 remaining. Above 100, the record tip plays once and the panel is hidden. With
        // maxDistance 0, any positive distance goes straight to the record branch.
        if (distance > maxDistance * 0.8f)
        {
            if (distance > maxDistance)
            {
                if (!isShowMaxTip)
                {
                    isShowMaxTip = true;
                    distanceTip.transform.localScale = new Vector3(0.01f,0.01f,0.01f);
                    distanceTip.SetActive(true);
                    var seq = DOTween.Sequence();
                    seq.SetUpdate(true);
                    seq.Append(distanceTip.transform.DOScale(new Vector3(1f, 1f, 1f), 0.5f));
                    // The tip grows over 0.5 seconds, stays for 2 seconds, and then hides. Both
                    // sequences run on unscaled time.
                    seq.OnComplete(() =>
                    {
                        var seq2 = DOTween.Sequence();
                        seq2.SetUpdate(true);
                        seq2.AppendInterval(2f);
                        seq2.OnComplete(() =>
                        {
                            distanceTip.SetActive(false);
                        });
                    });
                }
                maxDistancePart.SetActive(false);
                return;
            }
            maxDistanceText.SetText(string.Format(LanguageData.Instance.GetText("Dis"), maxDistance - distance));
            maxDistancePart.SetActive(true);
        }
    }
    protected virtual void Update()
    {
        if (StatesManager.currentState == StatesManager.State.Game)
        {
            if (PlayerData.Instance.GameMode == 0)
            {
                UpdateProgress();
                UpdatePlace();
            } else {
                UpdateDistance();
            }
            
        }
    }
    /// <summary>
    /// This only displays coinCount, so call it after every change to coinCount.
    /// </summary>
    public void SetCoinCount()
    {
        coinText.SetText("x" + coinCount.ToString());
    }

    public int GetFlipCount()
    {
        return flipCount;
    }

    public void PlayGetCoinAnimation()
    {
        // Eight icons appear at random points within ±50 of (0, 200, 0). Each scales up over a
        // random 0.2 to 0.5 seconds, then flies to the coin counter in 0.4 seconds.
        int iconCount = 8;
        float randomArea = 50;
        Vector3 beginPos = new Vector3(0, 200, 0);
        for (int i = 0; i < iconCount; i++)
        {
            Transform jewelTran = pool.Spawn("CoinIcon");
            jewelTran.SetParent(transform);

            var randomPos = beginPos + new Vector3(UnityEngine.Random.Range(-randomArea, randomArea), UnityEngine.Random.Range(-randomArea, randomArea), 0);
            jewelTran.position = randomPos;
            jewelTran.localScale = Vector3.zero;
            Sequence seq = DOTween.Sequence();
            seq.Append(jewelTran.DOScale(1, UnityEngine.Random.Range(0.2f, 0.5f)));
            seq.Append(jewelTran.DOMove(coinIcon.position, 0.4f));
            seq.OnComplete(() =>
            {
                pool.Despawn(jewelTran);
                // The icon is moved back under the pool object after it is despawned, so it leaves
                // the HUD hierarchy.
                jewelTran.SetParent(pool.transform);
            });
        }

        // After 0.5 seconds, roughly when the first icons arrive, a gold particle plays at the
        // counter for 2 seconds.
        Sequence time = DOTween.Sequence();
        time.AppendInterval(0.5f);
        time.AppendCallback(() =>
        {
            SceneParticleController.Instance.PlayParticle("UI_Gold", coinIcon.position, 2f, coinIcon);
        });
    }
	
    public void ShowPerfectTip()
    {
        // The particle is attached to perfectTip so that it scales and hides along with it. It
        // goes back to psPool when the sequence finishes.
        var ps = psPool.Spawn("UI_PerfectTip");
        ps.parent = perfectTip.transform;
        ps.localPosition = Vector3.zero;
	    perfectTip.SetActive(true);
        perfectTip.transform.localScale = Vector3.zero;
        perfectTip.SetActive(true);
        var seq = DOTween.Sequence();
        seq.SetUpdate(true);
        // The tip scales in over 0.3 seconds and holds for 1 second on unscaled time, then is
        // hidden.
        seq.Append(perfectTip.transform.DOScale(new Vector3(1f, 1f, 1f), 0.3f));
        seq.AppendInterval(1f);
        seq.OnComplete(() =>
        {
            perfectTip.SetActive(false);
            psPool.Despawn(ps);
        });
    }
}
