/*
 * Holds one State object behind properties, so the rest of the game reads and writes saved values
 * without touching the file. The constructor runs on the first Instance access. It either
 * deserializes the save whole or builds a new State sized from RoleData and SceneData row counts.
 * Changes stay in memory until SaveData is called, except CharactorList, whose setter saves at
 * once. Lists, the buy-count dictionary and PlayerInfo are handed out live, so edits made through
 * them are saved too.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

/// <summary>
/// The player's saved state: wallet, progress, cooldowns, bonuses, guides and the board's seats.
/// Loaded from persistentDataPath/PlayerData.json on first use, written back by SaveData. Setters
/// of watched values fire their change event with the new value.
/// </summary>
public class PlayerData : SingletonBase<PlayerData>
{
    // Everything saved, as public fields for System.Text.Json.
    private class State
    {
        /// <summary>
        /// Initializers are a new player's starting values. A save that lacks a field also keeps
        /// its initializer, since the serializer builds State with its parameterless constructor
        /// and sets only the fields it finds.
        /// </summary>
        public decimal Coin = 1000;
        public int Jewel = 50;
        public int Exp;
        public int PlayerLevel = 1;
        public int GameLevel = 1;
        public int GameMode;
        public int GameScene = 1;
        public int GameCount;
        public int LevelGameCount;
        public long GameTS;
        public long OfflineTS;
        public long LastFreeCarUpgradeTS;
        public int MaxCarId = 1;
        public int MaxDistance;
        public int CurGameCarId = 1;
        public int CurCharactorId = 1;
        public int TryCarId;
        public int showCarID;
        /// <summary>
        /// Left null here: the constructor sizes it for a new player, and a save supplies its own.
        /// </summary>
        public int[] CharactorList;
        public int CarBoxNum;
        public float BuyCarDiscount;
        public float EarnCoinSpeed;
        public float EarnCoinSpeedTime;
        public float TurnEarnCoinPercent;
        public float TurnEarnCoinPercentTime;
        public float ShopEarnCoinPercent;
        public int RotateTipTS;
        public int TicketTS;
        public int TicketCount = 1;
        public string UserName = "";
        public bool IsFinishCharacterGuide;
        public bool IsFinishShowPlayGameGuide;
        public bool IsFinshGuide;
        public bool IsPerfectRotateGuide;
        public bool IsDistaneGameGuide;
        public bool isRotateTip;
        /// <summary>
        /// For a new player, SceneFinishCountList gets one zero per SceneData row in the
        /// constructor; SeatList starts empty and is grown by SeatPanel.
        /// </summary>
        public List<int> SceneFinishCountList = new List<int>();
        public List<bool> sceneUnlockList = new List<bool>();
        public List<int> SeatList = new List<int>();
        /// <summary>
        /// Maps a car id to its purchase count; ids never bought have no entry.
        /// </summary>
        public Dictionary<int, int> BuyCountDict = new Dictionary<int, int>();
        public PlayerInfo PlayerInfo = new PlayerInfo();
    }

    /// <summary>
    /// IncludeFields is required because State has only public fields. Without it System.Text.Json
    /// ignores fields, so it would save an empty object and load nothing.
    /// </summary>
    private static readonly JsonSerializerOptions jsonOptions = new JsonSerializerOptions { IncludeFields = true };
    /// <summary>
    /// Never replaced after construction; every property below reads and writes through it.
    /// </summary>
    private State data;

    /// <summary>
    /// Each setter that raises one of these invokes it after storing, on every set, even when the
    /// value is unchanged; with no handlers the call does nothing.
    /// </summary>
    public event Action<decimal> CoinChange;
    public event Action<int> JewelChange;
    public event Action<int> ExpChange;
    public event Action<int> PlayerLevelChange;
    public event Action<float> EarnCoinPercentChange;
    public event Action<float> EarnCoinSpeedChange;
    public event Action<float> EarnCoinSpeedTimeChange;
    public event Action<int> RotateTipTSChange;
    public event Action<int> TicketTSChange;

    /// <summary>
    /// Runs once, from SingletonBase.Instance. A loaded save skips the new-player setup below, so
    /// its lists are used exactly as stored.
    /// </summary>
    public PlayerData()
    {
        if (File.Exists(SavePath))
        {
            data = JsonSerializer.Deserialize<State>(File.ReadAllText(SavePath), jsonOptions);
            return;
        }
        // A new player owns the first character; every area starts with no finished races.
        data = new State();
        data.CharactorList = new int[RoleData.Instance.DataRow];
        // One entry per character row, with only the first owned; with 5 rows a new player gets
        // [1,0,0,0,0].
        data.CharactorList[0] = 1;
        for (int i = 0; i < SceneData.Instance.DataRow; i++)
        {
            data.SceneFinishCountList.Add(0);
        }
    }

    private static string SavePath
    {
        get { return Path.Combine(Application.persistentDataPath, "PlayerData.json"); }
    }

    public void SaveData()
    {
        // Creates the folder when absent, and does nothing if it exists, so the write never meets
        // a missing directory. The whole file is replaced on each call.
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllText(SavePath, JsonSerializer.Serialize(data, jsonOptions));
    }

    /// <summary>
    /// Drops every subscriber at once, so handlers of objects that are gone no longer get calls;
    /// listeners still needed must subscribe again.
    /// </summary>
    public void ClearEvent()
    {
        CoinChange = null;
        JewelChange = null;
        ExpChange = null;
        PlayerLevelChange = null;
        EarnCoinPercentChange = null;
        EarnCoinSpeedChange = null;
        EarnCoinSpeedTimeChange = null;
        RotateTipTSChange = null;
        TicketTSChange = null;
    }

    /// <summary>
    /// Returns the live object, not a copy, so changes made to it go into the next SaveData.
    /// </summary>
    public PlayerInfo GetPlayerInfo()
    {
        return data.PlayerInfo;
    }

    /// <summary>
    /// How many cars of this id were bought; each makes the next one dearer.
    /// </summary>
    public int GetBuyCount(int carId)
    {
        int count;
        // A car never bought has no entry and reads as 0.
        return data.BuyCountDict.TryGetValue(carId, out count) ? count : 0;
    }

    public void AddBuyCount(int carId)
    {
        // The first purchase stores 1; a stored count of 2 becomes 3.
        data.BuyCountDict[carId] = GetBuyCount(carId) + 1;
    }

    /// <summary>
    /// Kept as decimal, so large coin totals add up without float rounding.
    /// </summary>
    public decimal Coin
    {
        get { return data.Coin; }
        set { data.Coin = value; CoinChange?.Invoke(value); }
    }

    public int Jewel
    {
        get { return data.Jewel; }
        set { data.Jewel = value; JewelChange?.Invoke(value); }
    }

    // Handlers may set Exp again from inside ExpChange (one level up per call).
    public int Exp
    {
        get { return data.Exp; }
        set { data.Exp = value; ExpChange?.Invoke(value); }
    }

    public int PlayerLevel
    {
        get { return data.PlayerLevel; }
        set { data.PlayerLevel = value; PlayerLevelChange?.Invoke(value); }
    }

    public float EarnCoinSpeed
    {
        get { return data.EarnCoinSpeed; }
        // Stores the bonus alone, but the event sends the multiplier: 0.5 stored reaches handlers
        // as 1.5. When SeatPanel clears it to 0 after its time runs out, handlers get 1.
        set { data.EarnCoinSpeed = value; EarnCoinSpeedChange?.Invoke(1 + value); }
    }

    public float EarnCoinSpeedTime
    {
        get { return data.EarnCoinSpeedTime; }
        set { data.EarnCoinSpeedTime = value; EarnCoinSpeedTimeChange?.Invoke(value); }
    }

    // Both bonuses reach EarnCoinPercentChange as 1 + turn + shop.
    public float TurnEarnCoinPercent
    {
        get { return data.TurnEarnCoinPercent; }
        // With turn 0.2 and shop 0.3, handlers get 1.5. Each setter adds the other bonus's
        // currently stored value.
        set { data.TurnEarnCoinPercent = value; EarnCoinPercentChange?.Invoke(1 + value + data.ShopEarnCoinPercent); }
    }

    public float ShopEarnCoinPercent
    {
        get { return data.ShopEarnCoinPercent; }
        set { data.ShopEarnCoinPercent = value; EarnCoinPercentChange?.Invoke(1 + data.TurnEarnCoinPercent + value); }
    }

    public int RotateTipTS
    {
        get { return data.RotateTipTS; }
        set { data.RotateTipTS = value; RotateTipTSChange?.Invoke(value); }
    }

    public int TicketTS
    {
        get { return data.TicketTS; }
        set { data.TicketTS = value; TicketTSChange?.Invoke(value); }
    }

    // 0 = locked, else owned; index = character id - 1. Setting it saves the unlock.
    public int[] CharactorList
    {
        get { return data.CharactorList; }
        // Saves the whole state, not only this list, so any other unsaved changes are written too.
        set { data.CharactorList = value; SaveData(); }
    }

    /// <summary>
    /// From here down, setters only store the value: no event fires and nothing is saved until
    /// SaveData runs.
    /// </summary>
    public float TurnEarnCoinPercentTime { get { return data.TurnEarnCoinPercentTime; } set { data.TurnEarnCoinPercentTime = value; } }
    public int GameLevel { get { return data.GameLevel; } set { data.GameLevel = value; } }
    // 0 = level race, 1 = distance (endless) race.
    public int GameMode { get { return data.GameMode; } set { data.GameMode = value; } }
    public int GameScene { get { return data.GameScene; } set { data.GameScene = value; } }
    public int GameCount { get { return data.GameCount; } set { data.GameCount = value; } }
    public int LevelGameCount { get { return data.LevelGameCount; } set { data.LevelGameCount = value; } }
    public long GameTS { get { return data.GameTS; } set { data.GameTS = value; } }
    public long OfflineTS { get { return data.OfflineTS; } set { data.OfflineTS = value; } }
    public long LastFreeCarUpgradeTS { get { return data.LastFreeCarUpgradeTS; } set { data.LastFreeCarUpgradeTS = value; } }
    public int MaxCarId { get { return data.MaxCarId; } set { data.MaxCarId = value; } }
    public int MaxDistance { get { return data.MaxDistance; } set { data.MaxDistance = value; } }
    public int CurGameCarId { get { return data.CurGameCarId; } set { data.CurGameCarId = value; } }
    public int CurCharactorId { get { return data.CurCharactorId; } set { data.CurCharactorId = value; } }
    public int TryCarId { get { return data.TryCarId; } set { data.TryCarId = value; } }
    public int showCarID { get { return data.showCarID; } set { data.showCarID = value; } }
    public int CarBoxNum { get { return data.CarBoxNum; } set { data.CarBoxNum = value; } }
    /// <summary>
    /// There is no setter for this, nor for isRotateTip. Their values come from a save or stay at
    /// the default.
    /// </summary>
    public float BuyCarDiscount { get { return data.BuyCarDiscount; } }
    public int TicketCount { get { return data.TicketCount; } set { data.TicketCount = value; } }
    public string UserName { get { return data.UserName; } set { data.UserName = value; } }
    public bool IsFinishCharacterGuide { get { return data.IsFinishCharacterGuide; } set { data.IsFinishCharacterGuide = value; } }
    public bool IsFinishShowPlayGameGuide { get { return data.IsFinishShowPlayGameGuide; } set { data.IsFinishShowPlayGameGuide = value; } }
    public bool IsFinshGuide { get { return data.IsFinshGuide; } set { data.IsFinshGuide = value; } }
    public bool IsPerfectRotateGuide { get { return data.IsPerfectRotateGuide; } set { data.IsPerfectRotateGuide = value; } }
    public bool IsDistaneGameGuide { get { return data.IsDistaneGameGuide; } set { data.IsDistaneGameGuide = value; } }
    public bool isRotateTip { get { return data.isRotateTip; } }
    // Index = area id - 1.
    public List<int> SceneFinishCountList { get { return data.SceneFinishCountList; } }
    public List<bool> sceneUnlockList { get { return data.sceneUnlockList; } }
    // Car id per seat index, 0 = empty seat.
    public List<int> SeatList { get { return data.SeatList; } }
}
