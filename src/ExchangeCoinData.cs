/// <summary>
/// Rows of the exchange page, keyed by string ids.
/// </summary>
public class ExchangeCoinData : ICSVData<ExchangeCoinData>
{
    public ExchangeCoinData() : base()
    {
        InitData("ExchangeCoinData");
    }

    /// <summary>
    /// 1 gems buy coins, 2 an ad gives gems, 3 a gem row.
    /// </summary>
    public int GetType(string id)
    {
        return int.Parse(GetProperty("type", id));
    }

    // Hours of current earnings the coin row gives.
    public int GetHour(string id)
    {
        return int.Parse(GetProperty("hour", id));
    }

    // Gems the row costs (the ad row: gems it gives).
    public int GetJewelCost(string id)
    {
        return int.Parse(GetProperty("jewel_cost", id));
    }

    public string GetIcon(string id)
    {
        return GetProperty("icon", id);
    }

    public string GetTitle(string id)
    {
        return GetProperty("title", id);
    }

    public string GetDesc(string id)
    {
        return GetProperty("desc", id);
    }
}
