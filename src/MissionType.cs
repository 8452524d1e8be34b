/// <summary>
/// Keys of MissionCheckMgr's progress counts, seven mission kinds.
/// </summary>
public enum MissionType
{
    AD,
    CollectCoin,
    DistanceGameKill,
    DistanceGameMove,
    FlyBox,
    Kill,
    Rank,
}
