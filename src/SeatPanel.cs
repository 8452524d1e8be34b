using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The board of seats on the main menu: PlayerData.SeatList holds a car id per seat (0 = empty) and
/// grows to PositionData's seat count for the player level. Cars come from quick-buy, car boxes and
/// the free level-up; a drag onto an equal car merges the two into the next car. Each seat shows its
/// car as an Image. The board pays its earning every second.
/// </summary>
public class SeatPanel : BasePage
{
    public static SeatPanel Instance;

    private List<Image> seatImageList = new List<Image>();

    public override void Init()
    {
        Instance = this;
        base.Init();
        // FlyBoxPanel adds car boxes and triggers this; boxes wait here until seats are free.
        EventManager.Add("JudgeDropRichCar", JudgeDropRichCar);
        EventManager.Add<int>("MaxCarIdChange", MaxCarIdChange);
        JudgeDropRichCar();
        InvokeRepeating("EarnCoin", 1f, 1f);
    }

    public override void Show()
    {
        base.Show();
        // The player level may have risen since, adding seats.
        RefreshSeats();
    }

    /// <summary>
    /// Each second: the board's earning with its bonuses is paid, and the boosts' time runs down. A
    /// boost whose time is up is cleared, so the bonus shown drops with it.
    /// </summary>
    void EarnCoin()
    {
        PlayerData data = PlayerData.Instance;
        data.Coin += CarHelper.Instance.GetCarEarnSpeed();
        if (data.EarnCoinSpeedTime > 0)
        {
            data.EarnCoinSpeedTime = data.EarnCoinSpeedTime > 1 ? data.EarnCoinSpeedTime - 1 : 0;
            if (data.EarnCoinSpeedTime == 0)
                data.EarnCoinSpeed = 0;
        }
        if (data.TurnEarnCoinPercentTime > 0)
        {
            data.TurnEarnCoinPercentTime = data.TurnEarnCoinPercentTime > 1 ? data.TurnEarnCoinPercentTime - 1 : 0;
            if (data.TurnEarnCoinPercentTime == 0)
                data.TurnEarnCoinPercent = 0;
        }
        // Keeps MainPanel's earning read-out in step with the boosts' time.
        EventManager.Trigger("EarnCoinSpeed");
    }

    /// <summary>
    /// Quick-buy (MainPanel, which checked for a free seat): the car takes the first free seat and
    /// its next price goes up. Every five minutes a bought car below the best one is offered a free
    /// level-up.
    /// </summary>
    public void BuyCar(int carId)
    {
        int seatIndex = PlayerData.Instance.SeatList.IndexOf(0);
        SetCar(seatIndex, carId);
        PlayerData.Instance.AddBuyCount(carId);
        EventManager.Trigger("MostEffectiveCar");
        RefreshSeats();
        if (carId < PlayerData.Instance.MaxCarId &&
            Util.DateTime2TimeStamp(System.DateTime.Now) - PlayerData.Instance.LastFreeCarUpgradeTS >= 300)
        {
            FreeCarLevelUpPanel.Instance.SetData(carId, carId + 1, seatIndex);
            UIManager.Instance.ShowPanel(PanelType.FreeCarLevelUpPanel);
        }
    }

    public void BuyCarFreeLevelUp(int seatIndex, int carId)
    {
        SetCar(seatIndex, carId);
        RefreshSeats();
    }

    /// <summary>
    /// The end of a drag from one seat to another: two equal cars merge into the next car and earn
    /// its merge exp; otherwise the two seats swap.
    /// </summary>
    public void DragCar(int fromIndex, int toIndex)
    {
        List<int> seatList = PlayerData.Instance.SeatList;
        int carId = seatList[fromIndex];
        if (carId == 0 || fromIndex == toIndex)
            return;
        if (seatList[toIndex] == carId && carId < CarData.Instance.GetDataRow())
        {
            seatList[fromIndex] = 0;
            PlayerData.Instance.Exp += CarData.Instance.GetMergeExp(carId);
            SetCar(toIndex, carId + 1);
            // A seat came free for a waiting car box.
            JudgeDropRichCar();
        }
        else
        {
            seatList[fromIndex] = seatList[toIndex];
            seatList[toIndex] = carId;
        }
        RefreshSeats();
    }

    /// <summary>
    /// A new best car is shown by CarUpgradePanel and announced as "MaxCarIdChange".
    /// </summary>
    void SetCar(int seatIndex, int carId)
    {
        PlayerData.Instance.SeatList[seatIndex] = carId;
        if (carId > PlayerData.Instance.MaxCarId)
        {
            PlayerData.Instance.MaxCarId = carId;
            UIManager.Instance.ShowPanel(PanelType.CarUpgradePanel);
            EventManager.Trigger("MaxCarIdChange", carId);
        }
    }

    /// <summary>
    /// The waiting car boxes (CarBoxNum) land on free seats, one car each.
    /// </summary>
    void JudgeDropRichCar()
    {
        List<int> seatList = PlayerData.Instance.SeatList;
        GrowSeats();
        while (PlayerData.Instance.CarBoxNum > 0 && seatList.IndexOf(0) >= 0)
        {
            SetCar(seatList.IndexOf(0), GetRichCarId());
            PlayerData.Instance.CarBoxNum -= 1;
        }
        RefreshSeats();
    }

    /// <summary>
    /// A box's car: a weighted pick among AdsCarData's levels for the best car owned so far.
    /// </summary>
    int GetRichCarId()
    {
        int maxCarId = PlayerData.Instance.MaxCarId;
        List<int> weightList = AdsCarData.Instance.GetRandomWeightList(maxCarId);
        List<int> levelList = AdsCarData.Instance.GetRandomLevelList(maxCarId);
        int total = 0;
        foreach (int weight in weightList)
        {
            total += weight;
        }
        int random = Random.Range(0, total);
        for (int i = 0; i < weightList.Count; i++)
        {
            random -= weightList[i];
            if (random < 0)
                return levelList[i];
        }
        return levelList[0];
    }

    /// <summary>
    /// The quick-buy offer is taken from the cars the best car unlocks.
    /// </summary>
    void MaxCarIdChange(int maxCarId)
    {
        EventManager.Trigger("MostEffectiveCar");
    }

    void GrowSeats()
    {
        List<int> seatList = PlayerData.Instance.SeatList;
        int seatCount = PositionData.Instance.GetSeatCount(PlayerData.Instance.PlayerLevel);
        while (seatList.Count < seatCount)
        {
            seatList.Add(0);
        }
    }

    /// <summary>
    /// Draws each seat at its position and refreshes the earning shown by MainPanel.
    /// </summary>
    void RefreshSeats()
    {
        GrowSeats();
        List<int> seatList = PlayerData.Instance.SeatList;
        List<Vector2> positionList = PositionData.Instance.GetPositionList(PlayerData.Instance.PlayerLevel);
        for (int i = 0; i < seatList.Count; i++)
        {
            if (i == seatImageList.Count)
            {
                GameObject seatGO = new GameObject("Seat" + (i + 1));
                seatGO.transform.SetParent(transform);
                seatImageList.Add(seatGO.AddComponent<Image>());
            }
            seatImageList[i].transform.localPosition = positionList[i];
            seatImageList[i].gameObject.SetActive(seatList[i] != 0);
            if (seatList[i] != 0)
            {
                seatImageList[i].sprite = AtlasManager.Instance.GetSprite(AtlasType.CarAtlas, seatList[i].ToString());
            }
        }
        EventManager.Trigger("EarnCoinSpeed");
    }
}
