/// <summary>
/// Payment kinds for a purchase: Jewel or a video ad.
/// </summary>
public enum BuyType
{
    Jewel,
    Video,
}
