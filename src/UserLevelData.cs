using UnityEngine;

/// <summary>
/// Exp needed to leave each player level; levels past the table use its last row.
/// </summary>
public class UserLevelData : ICSVData<UserLevelData>
{
    public UserLevelData() : base()
    {
        InitData("UserLevelData");
    }

    public int GetLevelUpExp(int playerLevel)
    {
        return GetPropertyToInt("exp", Mathf.Clamp(playerLevel, 1, DataRow));
    }
}
