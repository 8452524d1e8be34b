// The names go to the Java side as the ad placement.
public enum AdType
{
    CarUpgrade,
    DistanceFinish,
    EarnCoinSpeed,
    ExchangeJewel,
    FlyBox,
    FreeCarLevelUp,
    UnlockCharactor,
    WinLevelGame,
}
