/// <summary>
/// Characters: how each locked one is unlocked.
/// </summary>
public class RoleData : ICSVData<RoleData>
{
    public RoleData() : base()
    {
        InitData("RoleData");
    }

    // Language key of the unlock description.
    public string GetDesc(int id)
    {
        return GetProperty("desc", id);
    }

    /// <summary>
    /// Unlock type: "1" coins, "2" gems, "3" rewarded video, "4" daily sign-in.
    /// </summary>
    public string GetType(int id)
    {
        return GetProperty("type", id);
    }

    // Price in coins or gems.
    public decimal GetNum(int id)
    {
        return decimal.Parse(GetProperty("num", id), System.Globalization.CultureInfo.InvariantCulture);
    }
}
