// Values are the 1-based scene ids (PlayerData.GameScene).
public enum SceneType
{
    Forest = 1,
    Cave = 2,
    Beach = 3,
    Moon = 4,
    Bridge = 5,
    Egypt = 6,
    West = 7,
}
