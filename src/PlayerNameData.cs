/// <summary>
/// Names for the rivals of the race results.
/// </summary>
public class PlayerNameData : ICSVData<PlayerNameData>
{
    public PlayerNameData() : base()
    {
        InitData("PlayerNameData");
    }

    public string getRandomName()
    {
        return GetProperty("name", UnityEngine.Random.Range(1, DataRow + 1));
    }
}
