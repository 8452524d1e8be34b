public class BasePanel : BasePage
{
    public PanelType selfPanelType { get; set; }
    public PanelLayerType selfPanelLayerType { get; set; }
    // Set while a button's action (an ad, a reward) is pending; a panel shown again starts unblocked.
    protected bool isClick { get; set; }

    public override void Show()
    {
        isClick = false;
        base.Show();
    }
}
