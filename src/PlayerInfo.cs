/// <summary>
/// Player record kept inside PlayerData's save: the time of the last daily sign-in (Unix seconds,
/// 0 = never).
/// </summary>
public class PlayerInfo
{
    public long lastDailySignTS;
}
