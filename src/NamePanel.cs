using TMPro;
using UnityEngine;

/// <summary>
/// Sets the rider's name. Opened by the name button (state false) or by the first level race while
/// the name is unset (state true): then confirming also starts that race.
/// </summary>
public class NamePanel : BasePanel
{
    public static NamePanel Instance;

    public TextMeshProUGUI nameText;
    private bool isStartGame;

    public override void Init()
    {
        Instance = this;
        base.Init();
    }

    public override void Show()
    {
        base.Show();
        // An unset name ("" or the default "骑手") is offered a random one.
        string userName = PlayerData.Instance.UserName;
        SetName(userName == "" || userName == "骑手" ? PlayerNameData.Instance.getRandomName() : userName);
    }

    public void SetState(bool state)
    {
        isStartGame = state;
    }

    /// <summary>
    /// The text typed into the name field.
    /// </summary>
    public void SetName(string name)
    {
        nameText.text = name;
    }

    /// <summary>
    /// Hiding shows MainPanel again, which reads the new name. The race is started without the
    /// try-car offer; an empty name stays unset, so LevelOnClick simply opens this panel again.
    /// </summary>
    public void ConfirmOnClick()
    {
        PlayerData.Instance.UserName = nameText.text.Trim();
        AudioManager.Instance.PlaySound(SoundName.umenucl01);
        UIManager.Instance.HidePanel();
        if (isStartGame)
        {
            isStartGame = false;
            MainPanel.Instance.LevelOnClick(false);
        }
    }
}
