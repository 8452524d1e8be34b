// Each name is an AudioData row's Name.
public enum SoundName
{
    BuyCar,
    Celebrate,
    Driving,
    Finish,
    GetAward,
    Rank,
    Start01,
    Victory01,
    umenucl01,
}
