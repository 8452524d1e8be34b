using System.Collections.Generic;

// The board's earning, from the cars on PlayerData.SeatList and CarData's output_gold_second.
public class CarHelper : SingletonBase<CarHelper>
{
    public decimal GetCarEarn(int carId)
    {
        return CarData.Instance.GetOutputGoldSecond(carId);
    }

    // Coins per second of every car on the board, without bonuses.
    public decimal GetCarEarnPerSecond()
    {
        decimal earn = 0;
        foreach (int carId in PlayerData.Instance.SeatList)
        {
            if (carId != 0)
            {
                earn += GetCarEarn(carId);
            }
        }
        return earn;
    }

    /// <summary>
    /// Coins per second with the bonuses, which add up as MainPanel shows them (100% + each bonus):
    /// the shop bonus, the fly box's boost and the earn-speed boost (each zeroed when its time runs
    /// out). Example: 4x fly box and double earning give 1 + 4 + 1 = 6 times the base.
    /// </summary>
    public decimal GetCarEarnSpeed()
    {
        PlayerData data = PlayerData.Instance;
        return GetCarEarnPerSecond() * (decimal)(1 + data.ShopEarnCoinPercent + data.TurnEarnCoinPercent + data.EarnCoinSpeed);
    }

    // Free seats on the board at the player's level; 0 means the garage is full.
    public int GetNoHaveCarsLength()
    {
        List<int> seatList = PlayerData.Instance.SeatList;
        int seatCount = PositionData.Instance.GetSeatCount(PlayerData.Instance.PlayerLevel);
        int free = 0;
        for (int i = 0; i < seatCount; i++)
        {
            if (i >= seatList.Count || seatList[i] == 0)
            {
                free++;
            }
        }
        return free;
    }

    // The board's base earning for the time away (boosts do not run while away).
    public decimal GetOfflineReward(int offlineSeconds)
    {
        return GetCarEarnPerSecond() * offlineSeconds;
    }
}
