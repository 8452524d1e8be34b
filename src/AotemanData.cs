/*
 * Wraps the "AotemanData" table and returns raw string cells by row id. RefreshData reloads the
 * same table.
 */
using UnityEngine;



/// <summary>
/// Aoteman数据
/// </summary>

public class AotemanData : ICSVData<AotemanData>
{
    public AotemanData() : base()
    {
        InitData("AotemanData");
    }

    public void RefreshData()
    {
        InitData("AotemanData");
    }

    public string GetName(int Id)
    {
        return GetProperty("Name", Id);
    }

    public string GetPrefabName(int Id)
    {
        return GetProperty("PrefabName", Id);
    }

    public string GetIconName(int Id)
    {
        return GetProperty("IconName", Id);
    }

    public string GetUnlockLevel(int Id)
    {
        return GetProperty("UnLockLevel", Id);
    }

    public string GetFlyPrefabName(int Id)
    {
        return GetProperty("FlyPrefabName", Id);
    }
    /// <summary>
    /// 获取赛季奥特曼Id
    /// </summary>
    /// <returns></returns>
    public int GetAoteManIdByLevel()
    {
        int playerLevel = PlayerData.Instance.PlayerLevel;
        // Checks ids 1 to DataRow in order and returns the first id whose UnLockLevel cell equals
        // the player level as text. For example, level 7 matches a cell reading "7" but not one
        // reading "07". If no row matches, it returns 1. This assumes row ids run one after
        // another from 1.
        for (int i = 0; i < DataRow; i++)
        {
            if (playerLevel.ToString() == GetUnlockLevel(i+1))
            {
                return i+1;
            }
        }
        return 1;
    }
}
