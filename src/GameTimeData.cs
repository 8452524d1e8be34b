/// <summary>
/// Endless-race distance bands: each row starts at its distance; rank is the share of players
/// beaten (%), num the coin multiplier.
/// </summary>
public class GameTimeData : ICSVData<GameTimeData>
{
    public GameTimeData() : base()
    {
        InitData("GameTimeData");
    }

    // The last band whose start distance is reached.
    public int getIdByDistance(int distance)
    {
        int id = 1;
        for (int i = 1; i <= DataRow; i++)
        {
            if (distance >= GetPropertyToInt("distance", i))
            {
                id = i;
            }
        }
        return id;
    }

    public int getRank(int id)
    {
        return GetPropertyToInt("rank", id);
    }

    public float getNum(int id)
    {
        return GetPropertyToFloat("num", id);
    }
}
