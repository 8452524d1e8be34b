using System.Collections.Generic;

// The panels whose menu entry carries a red point (something to claim or buy).
public class RedPointMgr : SingletonBase<RedPointMgr>
{
    private readonly HashSet<PanelType> redPoints = new HashSet<PanelType>();

    public void AddRedPoint(PanelType panelType)
    {
        redPoints.Add(panelType);
    }

    public void RemoveRedPoint(PanelType panelType)
    {
        redPoints.Remove(panelType);
    }
}
