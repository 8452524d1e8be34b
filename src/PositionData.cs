/*
 * Configuration asset holding the seat positions for each player level and the trash position. The
 * instance is loaded lazily from Resources at Config/PositionData. Lookups pick the entry whose
 * playerLevel equals the requested level, and any level of 9 or more uses the ninth entry.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using Random = UnityEngine.Random;
[CreateAssetMenu(menuName = "UIData/Create PositionData ")]
public class PositionData : ScriptableObject
{
    static PositionData _instance;

    public Dictionary<object, bool> _editorMainSceneUIListItemStates = new Dictionary<object, bool>();

    
    [Header("车位信息列表")]
    public List<PositionStruct> levelList = new List<PositionStruct>();

    [Header("垃圾箱位置")]
    public Vector2 trashPosition;


    public static PositionData Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = Resources.Load<PositionData>("Config/PositionData");
            }
            return _instance;
        }
    }

    public void RefreshData()
    {
       // Reloads the asset reference even when one is already cached.
       _instance= Resources.Load<PositionData>("Config/PositionData");
    }

    public int GetSeatCount(int playerLevel)
    {
        // A level with no matching entry makes GetPositionList return null, so this call throws.
        return GetPositionList(playerLevel).Count;
    }

    public List<Vector2> GetPositionList(int playerLevel)
    {
        if (playerLevel >= 9)
        {
            // Uses index 8 whatever its playerLevel field holds, so the list needs at least nine
            // entries.
            return levelList[8].positionList;
        }
        for (int i = 0; i < levelList.Count; i++)
        {
            if (levelList[i].playerLevel == playerLevel)
            {
                return levelList[i].positionList;
            }
        }
        return null;
    }

    public Vector2 GetTrashPosition()
    {
        return trashPosition;
    }

}


[Serializable]
public class PositionStruct
{
    [Header("玩家等级")]
    public int playerLevel;
    [Header("位置列表")]
    public List<Vector2> positionList;


}
