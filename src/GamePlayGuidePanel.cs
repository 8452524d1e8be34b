/*
 * Drives two step-by-step guides: the play guide with steps 1 to 4 and the perfect-rotation guide
 * with steps 1 to 3. Each guide is skipped entirely once its PlayerData flag is set. ShowGuide and
 * ShowPerfectGuide record the current step and turn on that step's object, hiding the previous one
 * where needed. CloseGuide uses the recorded steps to hide whatever is still shown. The animations
 * use unscaled time, so they keep running when the time scale is zero.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Telretor.Application.Managers;
using Sequence = DG.Tweening.Sequence;

/// <summary>
/// TestA引导面板
/// </summary>
public class GamePlayGuidePanel : BasePanel
{
    public static GamePlayGuidePanel Instance;
    
    public GameObject stepOne;//点击操作
    public GameObject stepTwo;//点击操作放大
    public GameObject stepThree;//倾角前面
    public GameObject stepFour;//倾角后面
    public GameObject stepFive;//最后一个完美匹配点
    public GameObject finger;
    public GameObject finger2;
    public GameObject finger3;
    public GameObject sureBtn;
    public GameObject sureBtn2;
    public GameObject circle;
    public GameObject circle2;
    
    int guideStep;
    int perfectGuideStep;
    private Tweener fingerTwn;
    /// <summary>
    /// Shared by the looping finger animations of both guides. Each new loop kills the old one
    /// first, so only one runs at a time.
    /// </summary>
    private Sequence loopSeq;
    public override void Init()
    {
        Instance = this;
        base.Init();
    }

    public void ShowGuide(int step)
    {
        if (PlayerData.Instance.IsFinishShowPlayGameGuide)
            return;
        // A step outside 1 to 4 is stored but shows nothing, and the driving sound is still
        // stopped below.
        guideStep = step;
        switch (guideStep)
        {
            case 1:
                stepOne.SetActive(true);
                finger.transform.localPosition = new Vector3(-228f, -13, 0);
                fingerTwn = finger.transform.DOLocalMoveX(300, 1f).SetLoops(-1, LoopType.Yoyo);
                fingerTwn.SetUpdate(true);
                break;
            case 2:
                if (stepOne.activeSelf)
                {
                    stepOne.SetActive(false);
                }
                stepTwo.SetActive(true);
                // The confirm button appears only after a one-second unscaled delay.
                sureBtn.SetActive(false);
                Sequence seq1 = DOTween.Sequence();
                seq1.AppendInterval(1);
                seq1.OnComplete(() =>
                {
                    sureBtn.SetActive(true);
                });
                seq1.SetUpdate(true);
                
                loopSeq.Kill();
                // Each loop lasts two seconds. Over the first second the finger scales to one and
                // moves to world Y -40 while the circle is hidden. The circle shows at 1 s, and a
                // 1 s pause follows before the loop restarts.
                Sequence seq2 = loopSeq = DOTween.Sequence();
                seq2.Append(finger2.transform.DOScale(new Vector3(1f,1f,1f),1f));
                seq2.Join(finger2.transform.DOMoveY(-40,1f));
                seq2.InsertCallback(0,()=>
                {
                    circle.SetActive(false);
                });
                seq2.InsertCallback(1,()=>
                {
                    circle.SetActive(true);
                });
                seq2.AppendInterval(1f);
                seq2.SetLoops(-1);
                seq2.SetUpdate(true);
                break;
            case 3:
                if (stepTwo.activeSelf)
                {
                    loopSeq.Kill();
                    stepTwo.SetActive(false);
                }
                stepThree.SetActive(true);
                break;
            case 4:
                stepFour.SetActive(true);
                break;
        }

        if (AudioManager.Instance.IsPlayingSound(SoundManager.drivingSound))
        {
            AudioManager.Instance.StopSound(SoundManager.drivingSound);
        }
    }

    public void ShowPerfectGuide(int step)
    {
        if (PlayerData.Instance.IsPerfectRotateGuide)
            return;
        perfectGuideStep = step;
        switch (step)
        {
            case 1:
                stepFive.SetActive(true);
                sureBtn2.SetActive(false);
                Sequence seq1 = DOTween.Sequence();
                seq1.AppendInterval(1);
                seq1.OnComplete(() =>
                {
                    sureBtn2.SetActive(true);
                });
                seq1.SetUpdate(true);
                
                loopSeq.Kill();
                Sequence seq2 = loopSeq = DOTween.Sequence();
                seq2.Append(finger3.transform.DOScale(new Vector3(1f,1f,1f),1f));
                seq2.Join(finger3.transform.DOMoveY(-40,1f));
                seq2.InsertCallback(0,()=>
                {
                    circle2.SetActive(false);
                });
                seq2.InsertCallback(1,()=>
                {
                    circle2.SetActive(true);
                });
                seq2.AppendInterval(1f);
                seq2.SetLoops(-1);
                seq2.SetUpdate(true);
                break;
            // Perfect-guide steps 2 and 3 show the same objects as play-guide steps 3 and 4.
            case 2:
                loopSeq.Kill();
                if(stepFive.activeSelf)
                    stepFive.SetActive(false);
                stepThree.SetActive(true);
                break;
            case 3:
                stepFour.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// Hides the object of the last step shown in each active mode, and kills the looping finger
    /// tween of a step that has one.
    /// </summary>
    public void CloseGuide()
    {
        GameUIManager.Instance.HideGuidePanel();
        if (LevelsManager.isTutorial)
        {
            switch (guideStep)
            {
                case 1:
                    // Only step 1 assigns fingerTwn, so this is the only branch that kills it.
                    fingerTwn.Kill();
                    stepOne.SetActive(false);
                    break;
                case 2:
                    loopSeq.Kill();
                    stepTwo.SetActive(false);
                    break;
                case 3:
                    stepThree.SetActive(false);
                    break;
                case 4:
                    stepFour.SetActive(false);
                    break;
            }
        }
        if (LevelsManager.isPerfectGuide)
        {
            switch (perfectGuideStep)
            {
                case 1:
                    loopSeq.Kill();
                    stepFive.SetActive(false);
                    break;
                case 2:
                    stepThree.SetActive(false);
                    break;
                case 3:
                    stepFour.SetActive(false);
                    break;
            }
        }
    }
    
    public void FinishGuide()
    {
        // Once this is set, every later ShowGuide call returns at once.
        PlayerData.Instance.IsFinishShowPlayGameGuide = true;
    }

    public void SureBtnOnclick()
    {
        ShowGuide(3);
        // Shows guide step 3 but sets TutorialManager.tutorialStep to 2, so the two counters do
        // not share numbering.
        TutorialManager.tutorialStep = 2;
    }

    public void PerfectSureBtnOnclick()
    {
        ShowPerfectGuide(2);
        TutorialManager.perfectGuideStep = 2;
    }

    
}
