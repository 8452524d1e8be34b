/// <summary>
/// Start and End markers for four ad points, eight values.
/// </summary>
public enum AdPointType
{
    EarnCoinSpeedStart,
    EarnCoinSpeedEnd,
    FlyBoxStart,
    FlyBoxEnd,
    FreeCarLevelUpStart,
    FreeCarLevelUpEnd,
    WinStart,
    WinEnd,
}
