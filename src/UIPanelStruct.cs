/*
 * One preload entry of UIPanelData: a panel type and its layer.
 */
using System;

[Serializable]
public class UIPanelStruct
{
    public PanelType panelType;
    public PanelLayerType layerType;
}
