/// <summary>
/// The try-car offer that MainPanel.LevelOnClick opens before a level race; its button goes on to
/// the race.
/// </summary>
public class TryPanel : BasePanel
{
    public void StartOnClick()
    {
        UIManager.Instance.HidePanel();
        MainPanel.Instance.LevelOnClick(false);
    }
}
