/// <summary>
/// The flying box's rewards, ids 0 (earn boost) and 1 (four car boxes).
/// </summary>
public class FreeBonusData : ICSVData<FreeBonusData>
{
    public FreeBonusData() : base()
    {
        InitData("FreeBonusData");
    }

    // Language key of the reward's text.
    public string GetDesc(int index)
    {
        return GetProperty("desc", index);
    }
}
