/// <summary>
/// The one music track AudioManager.PlayMusic can record as CurMusic.
/// </summary>
public enum MusicName
{
    BGM1,
}
