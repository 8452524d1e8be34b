/*
 * Runs the in-game display: a countdown before control is given to the player, a swipe hint when
 * the player has not moved, and a rotation marker. Init picks one of two sets of rotation tip
 * objects from the build's test type, and all later rotation-tip calls use that set. Show starts
 * the countdown on the first entry, or opens the play guide instead in tutorial mode. When the
 * countdown ends, the control object is enabled and a bot-game event fires. One unscaled second
 * later the hint appears if the player's regular speed is still zero.
 */
using System;
using DG.Tweening;
using Telretor.Application.Managers;
using PathologicalGames;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GamePanel : BasePanel
{
    public static GamePanel Instance;
    public Image numberImg;
    public Progress progress;
    public GameObject downTime;
    public GameObject control;
    public GameObject tip;
    public GameObject finger;

    public GameObject rotateTip1;
    public GameObject rotatePerfectTip1;
    public GameObject rotateTip2;
    public GameObject rotatePerfectTip2;
    public Transform rotatePoint1;
    public Transform rotatePoint2;

    
    /// <summary>
    /// The number of countdown ticks. Each tick waits 0.5 seconds, so 3 gives a 1.5-second
    /// countdown.
    /// </summary>
    int MaxTimeSecond = 3;
    
    private int curLeftTime;
    private bool isUpdateDownTime;
    private int frameIndex;
    private Action downTimeCallback;

    private bool isFirstInter;

    private Tweener fingerTwn;
    private float rotatePointAlgles;

    private SpawnPool psPool;
    private Transform rotatePs;

    private GameObject rotateTip;
    private GameObject rotatePerfectTip;
    private Transform rotatePoint;
    
    public override void Init()
    {
        Instance = this;
        base.Init();
        progress.Init();
        isFirstInter = true;
        psPool = PoolManager.Pools["PSPool"];
        if (BuildSetting.Instance.RotateTipTpye==TestType.A)
        {
            rotateTip = rotateTip1;
            rotatePerfectTip = rotatePerfectTip1;
            rotatePoint = rotatePoint1;
        }
        else
        {
            rotatePerfectTip = rotatePerfectTip2;
            rotateTip = rotateTip2;
            rotatePoint = rotatePoint2;
        }

    }
    public override void Show()
    {
        base.Show();
        progress.Show();
        // isFirstInter lets only the first Show act, and each branch clears it. Later Shows only
        // refresh the progress bar.
        if (isFirstInter && !LevelsManager.isTutorial)
        {
            StartDownTime();
            isFirstInter = false;
        }

        if (LevelsManager.isTutorial && isFirstInter)
        {
            isFirstInter = false;
            GamePlayGuidePanel.Instance.ShowGuide(1);
            GameUIManager.Instance.ShowGuidePanel();
        }
    }

    public void SetProgress(float progress)
    {
    }

    public void StartDownTime(Action callback = null)
    {
        control.SetActive(false);
        curLeftTime = MaxTimeSecond;
        downTime.gameObject.SetActive(true);
        downTimeCallback = callback;
        // Stopping by name first restarts the countdown instead of running two at once. The string
        // form is needed because StopCoroutine by name only stops coroutines that were started by
        // name.
        StopCoroutine("IEDownTime");
        StartCoroutine("IEDownTime");
    }

    IEnumerator IEDownTime()
    {
        while (curLeftTime>0)
        {
            AudioManager.Instance.PlaySound(SoundName.Start01);
            int num = curLeftTime;
            // The sprite is chosen by the remaining count, so 3, 2, 1 show reborn_3, reborn_2 and
            // reborn_1. The parent grows to 1.4 scale in 0.1 s and returns in 0.4 s, which fills
            // the 0.5 s tick.
            string spriteName = "reborn_" + num;
            Sprite sprite = AtlasManager.Instance.GetSprite(AtlasType.UIAtlas, spriteName);
            numberImg.sprite = sprite;
            numberImg.SetNativeSize();
            Sequence seq = DOTween.Sequence();
            seq.Append(numberImg.transform.parent.DOScale(new Vector3(1.4f, 1.4f, 1.4f), 0.1f));
            seq.Append(numberImg.transform.parent.DOScale(Vector3.one, 0.4f));
            curLeftTime--;
            yield return new WaitForSeconds(0.5f);
        }
        EndDownTime();
    }

    private void EndDownTime()
    {
        downTime.gameObject.SetActive(false);
        control.SetActive(true);
        // The state is Game only around the event call and goes back to Menu straight after, so
        // OnBotGame handlers see Game.
        StatesManager.currentState = StatesManager.State.Game;
        Telretor.Application.Events.OnBotGame();
        StatesManager.currentState = StatesManager.State.Menu;
        if (downTimeCallback != null)
        {
            downTimeCallback();
            downTimeCallback = null;
        }
        Sequence seq = DOTween.Sequence();
        seq.AppendInterval(1);
        seq.OnComplete(() =>
        {
            if(!LevelsManager.isTutorial&&PlayerManager.player.currentRegularSpeed==0)
            {
                Instance.ShowTip();
            }
        });
        // The unscaled update lets the one-second delay run even when the time scale is zero.
        seq.SetUpdate(true);
    }

    public void ShowTip()
    {
        if(tip.activeSelf)
            return;
        tip.SetActive(true);
        finger.transform.localPosition = new Vector3(-228f, -13, 0);
        // This is an endless yoyo loop that HideTip kills. The activeSelf check above stops a
        // second tween from starting on top of it.
        fingerTwn = finger.transform.DOLocalMoveX(300, 1f).SetLoops(-1, LoopType.Yoyo);
    }

    public void HideTip()
    {
        if (tip.activeSelf)
        {
            fingerTwn.Kill();
            tip.SetActive(false);
        }
    }

    public void ShowRotateTip(float z)
    {
        // The angle is stored before the early returns, so GetRotatePointAlgles reports it even
        // when no tip is shown.
        rotatePointAlgles = z;
        //挖钻石不需要显示控制提示
        if(PlayerData.Instance.GameMode==1)
            return;
        if (!PlayerData.Instance.isRotateTip&&!LevelsManager.isTutorial&&!LevelsManager.isPerfectGuide)
            return;
        rotateTip.SetActive(true);
        rotatePoint.eulerAngles = new Vector3(0,0,z);
        if (LevelsManager.isTutorial||LevelsManager.isPerfectGuide)
        {
            TutorialManager.ShowLastGuide(z);
        }

        if (progress.flipText.gameObject.activeSelf)
        {
            progress.flipText.gameObject.SetActive(false);
        }
    }

    public void HideRotateTip()
    {
        if (rotateTip.activeSelf)
        {
            rotatePerfectTip.SetActive(false);
            rotateTip.SetActive(false);
        }
    }

    public void ShowPerfectTipArea()
    {
        if (!rotatePerfectTip.activeSelf)
        {
            rotatePerfectTip.SetActive(true);
        }
    }

    public float GetRotatePointAlgles()
    {
        return rotatePointAlgles;
    }
    
}
