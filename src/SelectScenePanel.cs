using UnityEngine;

/// <summary>
/// The area screen beside the car and character screens (CarSelectPanel.SceneOnclick switches to it
/// without the slide tween). It holds the area card, which browses the areas and makes the viewed
/// unlocked one the race's area.
/// </summary>
public class SelectScenePanel : BasePanel
{
    public static SelectScenePanel Instance;

    public GameSceneBar gameSceneBar;

    public override void Init()
    {
        Instance = this;
        base.Init();
    }

    /// <summary>
    /// Shows the card of that area (1-based id); the card draws the current area when it is enabled.
    /// </summary>
    public void ChangeSceneUI(int sceneId)
    {
        gameSceneBar.SetData(sceneId);
    }

    /// <summary>
    /// Back to the screen it was opened from (the car screen, or the menu's area card).
    /// </summary>
    public void CloseOnClick()
    {
        AudioManager.Instance.PlaySound(SoundName.umenucl01);
        UIManager.Instance.HidePanel();
    }
}
