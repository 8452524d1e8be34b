using TMPro;
using UnityEngine;

/// <summary>
/// The menu guides, preloaded on the Guide layer and shown outside the panel stack (ShowPanel sends
/// PanelType.GuidePanel to the play guide). Character guide: step 1 says characters are open,
/// step 2 points at the menu's character button (MainPanel.CharactorOnClick then calls
/// ShowSelectCharactor), step 3 shows a drag over the character strip, and the drag's end
/// (CharactorScrollRect) finishes it. Endless-race guide: points at its button until confirmed.
/// </summary>
public class GuidePanel : BasePanel
{
    public static GuidePanel Instance;

    public TextMeshProUGUI guideText;
    public GameObject nextBtn;          // step 1 and the endless guide: the confirm button
    public GameObject charactorFinger;  // step 2: over the menu's character button
    public GameObject dragFinger;       // step 3: drags over the character strip
    public GameObject distanceFinger;   // over the endless-race button

    public int charactorStep { get; private set; }
    private bool isDistanceGuide;

    public override void Init()
    {
        Instance = this;
        base.Init();
    }

    /// <summary>
    /// Called when the menu shows: a guide left unfinished is shown again (a character guide left
    /// at the drag goes back to the character button) and true is returned.
    /// </summary>
    public bool CheckGuide()
    {
        if (isDistanceGuide)
        {
            Show();
            return true;
        }
        if (charactorStep == 0 || PlayerData.Instance.IsFinishCharacterGuide)
            return false;
        ShowCharactorStep(Mathf.Min(charactorStep, 2));
        return true;
    }

    public void CharactorGuide()
    {
        ShowCharactorStep(1);
    }

    public void ShowSelectCharactor()
    {
        ShowCharactorStep(3);
    }

    public void FinishCharactorGuide()
    {
        charactorStep = 0;
        PlayerData.Instance.IsFinishCharacterGuide = true;
        Hide();
        CollectInfoEvent.SendEvent(CollectEventType.Guide, "GuideStep", "FinishCharactorGuide");
    }

    public void DistanceGameGuide()
    {
        isDistanceGuide = true;
        SetParts("GuideDistance", true, false, false, true);
    }

    /// <summary>
    /// The confirm button: the character guide goes on to the button, the endless guide ends.
    /// </summary>
    public void NextOnClick()
    {
        AudioManager.Instance.PlaySound(SoundName.umenucl01);
        if (isDistanceGuide)
        {
            isDistanceGuide = false;
            PlayerData.Instance.IsDistaneGameGuide = true;
            Hide();
            CollectInfoEvent.SendEvent(CollectEventType.Guide, "GuideStep", "FinishDistanceGuide");
            return;
        }
        ShowCharactorStep(2);
    }

    void ShowCharactorStep(int step)
    {
        charactorStep = step;
        SetParts("CharactorGuide" + step, step == 1, step == 2, step == 3, false);
    }

    void SetParts(string textKey, bool next, bool charactor, bool drag, bool distance)
    {
        Show();
        guideText.text = LanguageData.Instance.GetText(textKey);
        nextBtn.SetActive(next);
        charactorFinger.SetActive(charactor);
        dragFinger.SetActive(drag);
        distanceFinger.SetActive(distance);
    }
}
