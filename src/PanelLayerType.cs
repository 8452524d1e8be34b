// Each name is the name of a layer Transform under the UI root, bottom to top.
public enum PanelLayerType
{
    Normal,
    PopPanel,
    Guide,
    Top,
}
