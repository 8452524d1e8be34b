using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "UIData/Create UIPanelData")]
public class UIPanelData : ScriptableObject
{
    static UIPanelData _instance;

    // The panels preloaded by GameUIManager, in load order, in either scene.
    public List<UIPanelStruct> GameSceneUIList = new List<UIPanelStruct>();

    public static UIPanelData Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = Resources.Load<UIPanelData>("Config/UIPanelData");
            }
            return _instance;
        }
    }
}
