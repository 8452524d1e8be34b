/*
 * Drives the main menu through xUnit tests that reset shared game state, seed player data, press
 * panel buttons and advance simulated engine time, then check panel visibility, readouts and saved
 * values. Tests either seed data before the scene loads (Start, which acts like a save from an
 * earlier session) or call TestGame.NewGame and change data afterwards. The static helper
 * properties read singletons and the first player, so every test depends on TestGame.Reset to
 * begin clean. Ad-gated rewards are completed by Ad, which sends a result string to the
 * AndroidManager object and runs one frame.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests
{
    static PlayerData P => TestGame.Player;
    static MainPanel Main => TestGame.Panel<MainPanel>(PanelType.MainPanel);
    static CarSelectPanel Select => CarSelectPanel.Instance;
    static GameUIManager UI => GameUIManager.Instance;
    /// <summary>
    /// Seconds, as the offline tests use it: 300 seconds away at 3 coins a second yields a reward
    /// of about 900.
    /// </summary>
    static long Now => Util.DateTime2TimeStamp(DateTime.Now);
    static string Scene => SceneManager.GetActiveScene().name;
    /// <summary>
    /// Reads the panel's own activeSelf flag, so a panel counts as shown even if a parent object
    /// were inactive.
    /// </summary>
    static bool Shown(PanelType type) => TestGame.Panel<BasePanel>(type).gameObject.activeSelf;
    /// <summary>
    /// Null while TipsPanel is hidden, so asserting a message also asserts that the tip is visible.
    /// </summary>
    static string Tip => TipsPanel.Instance.gameObject.activeSelf ? TipsPanel.Instance.tipsText.text : null;

    // Saved data set before the menu loads, as a save from an earlier session.
    static void Start(Action<PlayerData> setup)
    {
        // Reset, setup and then load, in that order, so the menu's startup code sees the seeded
        // values as restored data.
        TestGame.Reset();
        setup(P);
        TestGame.Load("MainScene");
    }

    static void Ad(string result)
    {
        // SendMessage calls AdsCallBack by name; the following frame lets handlers that wait a
        // frame finish before the caller asserts.
        GameObject.Find("AndroidManager").SendMessage("AdsCallBack", result);
        EngineLoop.Frame();
    }

    [Fact]
    public void StartLoadsPanelsOneAFrameHiddenOnTheirLayers()
    {
        // Loads the scene directly instead of through TestGame.Load so panel creation can be
        // watched part-way through.
        TestGame.Reset();
        bool stale = false;
        // If EarnCoinSpeed fires during startup the flag goes true, and the final assert requires
        // that it never does.
        EventManager.Add("EarnCoinSpeed", () => stale = true);
        SceneManager.LoadScene("MainScene");
        EngineLoop.Run(0.2f);
        var list = UIPanelData.Instance.GameSceneUIList;
        // After 0.2 s only some panels exist (between 1 and 10), so panels are created over
        // several frames, not all at once.
        Assert.InRange(UI.panelDict.Count, 1, 10);
        EngineLoop.Run(2);
        Assert.Equal(list.Count, UI.panelDict.Count);
        foreach (UIPanelStruct s in list)
        {
            BasePanel panel = TestGame.Panel<BasePanel>(s.panelType);
            // Each panel must sit under a parent object named after its layer type.
            Assert.Equal(s.layerType.ToString(), panel.transform.parent.name);
            // Of all the listed panels, only MainPanel and InfoPanel start visible.
            Assert.Equal(s.panelType == PanelType.MainPanel || s.panelType == PanelType.InfoPanel, panel.gameObject.activeSelf);
        }
        Assert.Equal(PanelType.MainPanel, UI.curUIPanelType);
        Assert.False(stale);
    }

    // A pop-up leaves the menu up, a normal panel hides it; closing uncovers it and the info bar.
    [Theory]
    [InlineData("ShopOnClick", PanelType.ShopPanel)]
    [InlineData("ShowCarOnClick", PanelType.CarSelectPanel)]
    public void MenuButtonOpensItsPanel(string button, PanelType type)
    {
        TestGame.NewGame();
        // Calls the button method by the name in InlineData through reflection.
        typeof(MainPanel).GetMethod(button).Invoke(Main, null);
        EngineLoop.Frame();
        Assert.True(Shown(type));
        Assert.Equal(type, UI.curUIPanelType);
        // ShopPanel opens as a pop-up, leaving MainPanel visible; CarSelectPanel hides it.
        // InfoPanel is hidden in both cases.
        Assert.Equal(type != PanelType.CarSelectPanel, Shown(PanelType.MainPanel));
        Assert.False(Shown(PanelType.InfoPanel));
        // HidePanel pops the top panel, which restores MainPanel, InfoPanel and the current panel
        // type.
        UI.HidePanel();
        EngineLoop.Frame();
        Assert.False(Shown(type));
        Assert.True(Shown(PanelType.MainPanel) && Shown(PanelType.InfoPanel));
        Assert.Equal(PanelType.MainPanel, UI.curUIPanelType);
    }

    [Fact]
    public void GuideTypeShowsPlayGuideOffTheStack()
    {
        TestGame.NewGame();
        // Asking for GuidePanel shows GamePlayGuidePanel and leaves the panel stack alone, so the
        // current type stays MainPanel.
        UI.ShowPanel(PanelType.GuidePanel);
        Assert.True(Shown(PanelType.GamePlayGuidePanel));
        Assert.False(Shown(PanelType.GuidePanel));
        Assert.Equal(PanelType.MainPanel, UI.curUIPanelType);
        UI.HidePanel(); // the bottom panel stays
        Assert.True(Shown(PanelType.MainPanel));
    }

    [Fact]
    public void AwayShowsOfflineRewardThenSignIn()
    {
        // 300 seconds offline, level 3 and one car 2 on the board.
        Start(p => { p.OfflineTS = Now - 300; p.PlayerLevel = 3; p.SeatList.Add(2); });
        Assert.True(Shown(PanelType.OfflinePanel));
        Assert.False(Shown(PanelType.SignInPanel));
        // Loading clears OfflineTS once the reward has been computed.
        Assert.Equal(0, P.OfflineTS);
        // 300 s × 3 = 900; the upper bound of 903 allows about one second to pass during load.
        decimal reward = decimal.Parse(OfflinePanel.Instance.rewardText.text);
        Assert.InRange(reward, 900, 903); // car 2 earns 3 a second
        decimal coin = P.Coin;
        OfflinePanel.Instance.CollectOnClick();
        Assert.Equal(coin + reward, P.Coin);
        // SignInPanel waits until the offline panel has closed and one frame has run.
        EngineLoop.Frame();
        Assert.False(Shown(PanelType.OfflinePanel));
        Assert.True(Shown(PanelType.SignInPanel));
    }

    [Theory]
    [InlineData(90, 3, true)]
    [InlineData(0, 2, false)]
    public void NoAutoPopup(int away, int level, bool signedToday)
    {
        Start(p =>
        {
            // Case 1 is 90 s away at level 3, already signed in today; case 2 is no absence at
            // level 2, not signed in. Neither brings up a pop-up, unlike the 300 s, level 3 setup
            // above.
            p.OfflineTS = away > 0 ? Now - away : 0;
            p.PlayerLevel = level;
            p.GetPlayerInfo().lastDailySignTS = signedToday ? Now : 0;
        });
        Assert.False(Shown(PanelType.OfflinePanel) || Shown(PanelType.SignInPanel));
        // OfflineTS is cleared even when no offline panel is shown.
        Assert.Equal(0, P.OfflineTS);
    }

    [Fact]
    public void PendingGuideGoesBeforeQueuedSignIn()
    {
        Start(p => { p.OfflineTS = Now - 300; p.PlayerLevel = 3; });
        // Starts a character guide while the offline panel is still up, so collecting must hand
        // over to the guide instead of the queued sign-in.
        GuidePanel.Instance.CharactorGuide();
        OfflinePanel.Instance.CollectOnClick();
        EngineLoop.Frame();
        Assert.True(Shown(PanelType.GuidePanel));
        Assert.False(Shown(PanelType.SignInPanel));
    }

    [Fact]
    public void EscapeQuitsAndSaves()
    {
        TestGame.NewGame();
        // A nonzero GameTS before quitting; the save must store 0.
        P.GameTS = 5;
        P.Coin = 4321;
        Input.PressKey(KeyCode.Escape);
        EngineLoop.Frame();
        Assert.True(Application.isQuitRequested);
        string dir = Application.persistentDataPath;
        Assert.True(File.Exists(Path.Combine(dir, "SettingData.json")));
        JsonElement save = JsonDocument.Parse(File.ReadAllText(Path.Combine(dir, "PlayerData.json"))).RootElement;
        Assert.Equal(0, save.GetProperty("GameTS").GetInt64());
        // Quitting stamps OfflineTS with the current time, allowing up to 2 s of drift.
        Assert.InRange(save.GetProperty("OfflineTS").GetInt64(), Now - 2, Now);
        Assert.Equal(4321m, save.GetProperty("Coin").GetDecimal());
    }

    [Fact]
    public void ReadoutsFollowPlayerData()
    {
        Start(p => { p.UserName = "Ann"; p.SeatList.Add(2); });
        MainPanel m = Main;
        // Starting readouts for a fresh save: 1000 coins shown as 1.00K, 50 gems, level 1,
        // quick-buy price 100, 3/s from car 2, 100% earnings and no boost time left.
        Assert.Equal(new[] { "1.00K", "50", "1", "100", "Ann", "3/s", "Earnings 100%", "00:00" },
            new[] { m.coinText.text, m.jewelText.text, m.playerLevelText.text, m.carText.text, m.nameText.text, m.speedText.text, m.allSpeedTxt.text, m.earnCoinSpeedText.text });
        // Each setter and the event update the labels without running a frame.
        P.Coin = 12345;
        P.Jewel = 7;
        P.PlayerLevel = 2;
        P.Exp = 5;
        P.ShopEarnCoinPercent = 1;
        P.EarnCoinSpeedTime = 150;
        P.MaxCarId = 7;
        EventManager.Trigger("MaxCarIdChange", 7);
        // 12345 shows as 12.34K, so the value is cut, not rounded. ShopEarnCoinPercent 1 doubles
        // 3/s to 6/s (200%), and 150 s shows as 02:30. Best car 7 makes car 2 the quick buy at
        // 350.
        Assert.Equal(new[] { "12.34K", "7", "2", "350", "2", "6/s", "Earnings 200%", "02:30" },
            new[] { m.coinText.text, m.jewelText.text, m.playerLevelText.text, m.carText.text, m.carImage.sprite.name, m.speedText.text, m.allSpeedTxt.text, m.earnCoinSpeedText.text });
        // Level 2 needs 30 exp, so 5 exp fills 5/30 of the bar.
        Assert.Equal(5 / 30f, m.levelImage.fillAmount);
    }

    // A merge's exp reaching the need.
    [Fact]
    public void MergeExpLevelsUp()
    {
        // Exp 8 and two car 1s on seats 0 and 1; level 1 needs 10.
        Start(p => { p.Exp = 8; p.SeatList.AddRange(new[] { 1, 1 }); });
        SeatPanel.Instance.DragCar(0, 1);
        // Dragging seat 0 onto seat 1 merges the two into car 2 on seat 1.
        Assert.Equal(2, P.SeatList[1]);
        // The merge adds exactly the 2 exp missing, so the player reaches level 2 with 0 left
        // over.
        Assert.Equal((2, 0), (P.PlayerLevel, P.Exp));
        Assert.Equal("2", Main.playerLevelText.text);
        // The new car's upgrade panel comes first; only after its Get button closes it does the
        // level-up panel appear.
        TestGame.Panel<CarUpgradePanel>(PanelType.CarUpgradePanel).GetOnClick();
        Assert.False(Shown(PanelType.CarUpgradePanel));
        Assert.True(Shown(PanelType.LevelUpgradePanel));
    }

    [Fact]
    public void ExpPastTwoNeedsRaisesOneLevelAStep()
    {
        TestGame.NewGame();
        P.Exp = 45; // level 1 needs 10, level 2 needs 30
        // 45 − 10 = 35 at level 2, then 35 − 30 = 5 at level 3, one level per need.
        Assert.Equal((3, 5), (P.PlayerLevel, P.Exp));
        // Level 3 needs 60, so the bar is 5/60 full.
        Assert.Equal(5 / 60f, Main.levelImage.fillAmount);
        Assert.True(Shown(PanelType.LevelUpgradePanel));
    }

    [Fact]
    public void QuickBuyPutsBestCarOnAFreeSeat()
    {
        TestGame.NewGame();
        decimal coin = P.Coin;
        // In a new game the first quick buy costs 100, fills seat 0 with car 1 and raises the next
        // price to 118.
        Main.CarOnClick();
        Assert.Equal(coin - 100, P.Coin);
        Assert.Equal(1, P.SeatList[0]);
        Assert.Equal("118", Main.carText.text);
    }

    [Fact]
    public void QuickBuyRefusesWhenShortOrFull()
    {
        TestGame.NewGame();
        P.Coin = 99;
        Main.CarOnClick();
        // 99 coins is one short of 100: a tip is shown and nothing is charged.
        Assert.Equal("Not enough coins", Tip);
        Assert.Equal(99, P.Coin);
        P.Coin = 1000;
        // Fills all four seats of a new game, so the next buy is refused even though coins are
        // enough.
        for (int i = 0; i < 4; i++) P.SeatList[i] = 1;
        Main.CarOnClick();
        Assert.Equal("The garage is full", Tip);
        Assert.Equal(1000, P.Coin);
    }

    // Cars 2..6 for best car 7: price per earning 350/3 beats 1200/8 until car 2 was bought twice.
    [Fact]
    public void BestValueCarFollowsPriceGrowth()
    {
        Start(p => { p.MaxCarId = 7; p.Coin = 100000; });
        var prices = new System.Collections.Generic.List<string> { Main.carText.text };
        // Captures standard output to see which car id each quick buy reports.
        string java = TestGame.CaptureOut(() =>
        {
            for (int i = 0; i < 3; i++)
            {
                Main.CarOnClick();
                prices.Add(Main.carText.text);
            }
        });
        // Prices before each buy: car 2 at 350, car 2 at 413 (413/3 ≈ 137.7 still beats 150), then
        // car 3 at 1.20K because 487/3 ≈ 162.3 no longer does, then car 2 again at 487.
        Assert.Equal(new[] { "350", "413", "1.20K", "487" }, prices);
        Assert.Equal(new[] { 2, 2, 3, 0 }, P.SeatList);
        // Splits the output on each QuickBuyCar entry and keeps the first character of the CarId
        // that follows.
        Assert.Equal(new[] { "2", "2", "3" }, java.Split("QuickBuyCar, {\"CarId\":\"").Skip(1).Select(s => s.Substring(0, 1)));
        Assert.Equal("2", Main.carImage.sprite.name);
    }

    [Fact]
    public void LevelRaceAsksNameFirst()
    {
        TestGame.NewGame();
        // With no name set, the level race asks for one first; confirming fills a non-empty name
        // and loads GameScene within 2 s in mode 0.
        Main.LevelOnClick();
        Assert.True(Shown(PanelType.NamePanel));
        NamePanel.Instance.ConfirmOnClick();
        Assert.NotEqual("", P.UserName);
        EngineLoop.Run(2);
        Assert.Equal("GameScene", Scene);
        Assert.Equal(0, P.GameMode);
    }

    [Theory]
    [InlineData(2, 1, true)]
    [InlineData(5, 8, true)]
    [InlineData(5, 5, false)]
    public void TryCarOffer(int games, int levelGames, bool offer)
    {
        // TryCarId 3 is offered for the counts (2, 1) and (5, 8); with (5, 5) the race starts at
        // once and TryCarId is reset to 0.
        Start(p => { p.UserName = "Ann"; p.GameCount = games; p.LevelGameCount = levelGames; p.TryCarId = 3; });
        Main.LevelOnClick();
        EngineLoop.Frame();
        Assert.Equal(offer ? "MainScene" : "GameScene", Scene);
        Assert.True(!offer || Shown(PanelType.TryPanel));
        Assert.Equal(offer ? 3 : 0, P.TryCarId);
        // Starting from TryPanel is what moves the offer cases on to GameScene.
        if (offer) TestGame.Panel<TryPanel>(PanelType.TryPanel).StartOnClick();
        EngineLoop.Frame();
        Assert.Equal("GameScene", Scene);
    }

    [Fact]
    public void EndlessRaceSpendsTheTicket()
    {
        Start(p => { p.PlayerLevel = 8; p.IsDistaneGameGuide = true; });
        Main.DistanceGameOnClick();
        // Spending the ticket leaves 0 tickets and starts a 600 s countdown; mode 1 is the endless
        // race.
        Assert.Equal((0, 600), (P.TicketCount, P.TicketTS));
        EngineLoop.Run(2);
        Assert.Equal("GameScene", Scene);
        Assert.Equal(1, P.GameMode);
    }

    [Fact]
    public void EndlessRaceLockedBelowLevel8AndNeedsATicket()
    {
        TestGame.NewGame();
        Main.DistanceGameOnClick();
        Assert.Equal("Endless race unlocks at level 8", Tip);
        // The lock icon follows PlayerLevel as soon as it is set, with no frame run.
        Assert.True(Main.distanceBtnLockTrans.gameObject.activeSelf);
        P.PlayerLevel = 8;
        Assert.False(Main.distanceBtnLockTrans.gameObject.activeSelf);
        P.TicketCount = 0;
        Main.DistanceGameOnClick();
        EngineLoop.Frame();
        // With level 8 and no ticket, the TicketPanel opens and the menu stays loaded.
        Assert.True(Shown(PanelType.TicketPanel));
        Assert.Equal("MainScene", Scene);
    }

    [Fact]
    public void TicketComesBackAtZero()
    {
        Start(p => { p.PlayerLevel = 8; p.IsDistaneGameGuide = true; p.TicketCount = 0; p.TicketTS = 5; });
        Assert.True(Main.ticketTimePart.activeSelf);
        // Seconds pass during Load, so the 5 s countdown is already down to between 2 and 4.
        Assert.InRange(P.TicketTS, 2, 4);
        Assert.Equal(Util.SecondsToTimeStr(P.TicketTS), Main.ticketTimeText.text);
        // When the countdown reaches zero, one ticket comes back and the count display replaces
        // the timer.
        EngineLoop.Run(5);
        Assert.Equal((1, 0), (P.TicketCount, P.TicketTS));
        Assert.True(Main.ticketCountPart.activeSelf);
        Assert.False(Main.ticketTimePart.activeSelf);
    }

    [Theory]
    [InlineData(300, 0)]
    [InlineData(700, 1)]
    public void TicketCountdownTakesOffTimeAway(int away, int tickets)
    {
        // 600 s left on the ticket: 300 s away leaves about 300 s and no ticket; 700 s away passes
        // zero, giving one ticket with the timer at 0.
        Start(p => { p.PlayerLevel = 8; p.IsDistaneGameGuide = true; p.TicketCount = 0; p.TicketTS = 600; p.OfflineTS = Now - away; });
        Assert.Equal(tickets, P.TicketCount);
        Assert.InRange(P.TicketTS, tickets == 1 ? 0 : 295, tickets == 1 ? 0 : 300);
    }

    [Fact]
    public void SpinnerCountsDownTakingOffTimeAway()
    {
        Start(p => { p.RotateTipTS = 600; p.OfflineTS = Now - 300; });
        // 600 − 300 away leaves 295 to 300, allowing for time spent loading.
        Assert.InRange(P.RotateTipTS, 295, 300);
        Assert.False(Main.rotateMask.activeSelf);
        Assert.Equal(Util.SecondsToTimeStr(P.RotateTipTS), Main.rotateTimeText.text);
        int left = P.RotateTipTS;
        EngineLoop.Run(3);
        // Each simulated second takes exactly one off the spinner countdown.
        Assert.Equal(left - 3, P.RotateTipTS);
        P.RotateTipTS = 2;
        EngineLoop.Run(3);
        Assert.Equal(0, P.RotateTipTS);
        // At zero the mask shows and the label reads "Add time".
        Assert.True(Main.rotateMask.activeSelf);
        Assert.Equal("Add time", Main.rotateTimeText.text);
    }

    // The box toggles every 50 s from the menu's start (at 0.8 s).
    [Fact]
    public void FlyBoxShowsFiftyOfEveryHundredSeconds()
    {
        TestGame.NewGame();
        var seen = new System.Collections.Generic.List<bool>();
        // Cumulative times 47.8, 50.8, 98.8, 101.8 and 151.8 s from game start fall on either side
        // of the toggles at 50.8, 100.8 and 150.8 s.
        foreach (float s in new[] { 47f, 3, 48, 3, 50 })
        {
            EngineLoop.Run(s);
            seen.Add(Main.flyBoxGO.activeSelf);
        }
        Assert.Equal(new[] { false, true, true, false, true }, seen);
        Main.FlyBoxOnClick();
        Assert.False(Main.flyBoxGO.activeSelf);
        Assert.True(Shown(PanelType.FlyBoxPanel));
    }

    // A 30 s race, which the race scene runs and GameTS measures.
    [Fact]
    public void RaceTimeCountsAgainstCooldownsOnce()
    {
        Start(p => { p.UserName = "Ann"; p.LevelGameCount = 1; p.RotateTipTS = 600; p.TicketTS = 600; p.TicketCount = 0; p.PlayerLevel = 8; p.IsDistaneGameGuide = true; });
        int rotate = P.RotateTipTS, ticket = P.TicketTS;
        // Starts the race; 30 simulated seconds are then run in GameScene.
        Main.LevelOnClick(false);
        EngineLoop.Run(30);
        Assert.Equal("GameScene", Scene);
        Assert.NotEqual(0, P.GameTS);
        // Sets the race start to 30 s ago, so returning to the menu counts 30 s of race time.
        P.GameTS = Now - 30;
        TestGame.Load("MainScene");
        Assert.Equal(0, P.GameTS);
        // Both cooldowns drop by 30 to 35 s, the extra allowing for load time, so race time is
        // taken off once and not again as offline time.
        Assert.InRange(P.RotateTipTS, rotate - 35, rotate - 30);
        Assert.InRange(P.TicketTS, ticket - 35, ticket - 30);
    }

    static FlyBoxPanel OpenFlyBox(string reward)
    {
        var fly = TestGame.Panel<FlyBoxPanel>(PanelType.FlyBoxPanel);
        Main.FlyBoxOnClick();
        // Each open picks a reward; the panel is closed and reopened until it shows the localised
        // text of the wanted key.
        while (fly.rewardText.text != LanguageData.Instance.GetText(reward))
        {
            UI.HidePanel();
            Main.FlyBoxOnClick();
        }
        return fly;
    }

    [Theory]
    [InlineData("FreeBonus0")]
    [InlineData("FreeBonus1")]
    public void FlyBoxBoughtWithGems(string reward)
    {
        TestGame.NewGame();
        OpenFlyBox(reward).JewelOnClick();
        // The box costs 20 gems (50 → 30). FreeBonus0 gives a 4× earning boost for 60 s;
        // FreeBonus1 fills the four seats with car 1 and leaves CarBoxNum at 0.
        Assert.Equal(30, P.Jewel);
        Assert.False(Shown(PanelType.FlyBoxPanel));
        if (reward == "FreeBonus0")
            Assert.Equal((4f, 60f), (P.TurnEarnCoinPercent, P.TurnEarnCoinPercentTime));
        else
            Assert.Equal((0, 4), (P.CarBoxNum, P.SeatList.Count(id => id == 1)));
    }

    [Fact]
    public void FlyBoxAdsAndShortGems()
    {
        TestGame.NewGame();
        // One gem below the 20-gem price.
        P.Jewel = 19;
        FlyBoxPanel fly = OpenFlyBox("FreeBonus0");
        fly.JewelOnClick();
        Assert.Equal("Not enough gems", Tip);
        fly.VideoOnClick();
        fly.CloseOnClick(); // ignored while the ad is pending
        // A cancelled ad does not count as a failure: after it, one load failure still leaves the
        // panel open and the second closes it without any reward.
        Ad("Cancel");
        fly.VideoOnClick();
        Ad("LoadFail");
        Assert.True(Shown(PanelType.FlyBoxPanel));
        fly.VideoOnClick();
        Ad("LoadFail");
        Assert.False(Shown(PanelType.FlyBoxPanel));
        Assert.Equal((19, 0f), (P.Jewel, P.TurnEarnCoinPercent));
        // Reopening starts the failure count again: one failed load keeps the panel, then a
        // successful ad gives the 4× boost and no gems are spent.
        fly = OpenFlyBox("FreeBonus0");
        fly.VideoOnClick();
        Ad("LoadFail");
        Assert.True(Shown(PanelType.FlyBoxPanel));
        fly.VideoOnClick();
        Ad("Success");
        Assert.False(Shown(PanelType.FlyBoxPanel));
        Assert.Equal((19, 4f), (P.Jewel, P.TurnEarnCoinPercent));
    }

    [Fact]
    public void EarnBoostBoughtWithGemsDoublesEarning()
    {
        Start(p => p.SeatList.Add(2));
        Main.EarnCoinSpeedOnClick();
        EarnCoinSpeedPage page = EarnCoinSpeedPanel.Instance.earnCoinSpeedPage;
        page.JewelOnClick();
        // The gem buy costs 10 (50 → 40), sets EarnCoinSpeed to 1 and adds 150 s.
        Assert.Equal((40, 1f, 150f), (P.Jewel, P.EarnCoinSpeed, P.EarnCoinSpeedTime));
        Assert.Equal(("02:30", "02:30"), (page.remainTime.text, Main.earnCoinSpeedText.text));
        // The bar's full length is 1800 s, so 150 s fills 150/1800 of it.
        Assert.Equal(150 / 1800f, page.progress.fillAmount);
        // The boost doubles car 2's 3/s to 6/s.
        Assert.Equal("6/s", Main.speedText.text);
        EngineLoop.Run(1);
        Assert.Equal("02:29", page.remainTime.text);
        page.JewelOnClick();
        // A second purchase adds 150 s to the 149 s left, giving 299.
        Assert.Equal(299f, P.EarnCoinSpeedTime);
    }

    [Fact]
    public void EarnBoostTabsAdAndShortGems()
    {
        TestGame.NewGame();
        // The coin button opens the exchange page first, and the active page's own tab button is
        // not interactable.
        Main.CoinOnClick();
        EarnCoinSpeedPanel panel = EarnCoinSpeedPanel.Instance;
        Assert.True(panel.exchangeCoinPage.gameObject.activeSelf);
        Assert.False(panel.earnCoinSpeedPage.gameObject.activeSelf || panel.changeToExchangeBtn.interactable);
        panel.ChangeToEarnSpeedPage();
        Assert.False(panel.exchangeCoinPage.gameObject.activeSelf || panel.changeToEarnSpeedBtn.interactable);
        Assert.True(panel.earnCoinSpeedPage.gameObject.activeSelf && panel.changeToExchangeBtn.interactable);
        EarnCoinSpeedPage page = panel.earnCoinSpeedPage;
        page.VideoOnClick();
        Ad("LoadFail");
        // The tip text expected after a failed ad load.
        Assert.Equal("广告播放失败", Tip);
        page.VideoOnClick();
        Ad("Success");
        // A successful ad adds 150 s without spending gems.
        Assert.Equal((50, 150f), (P.Jewel, P.EarnCoinSpeedTime));
        // One gem below the 10-gem price, so the purchase is refused and nothing changes.
        P.Jewel = 9;
        page.JewelOnClick();
        Assert.Equal("Not enough gems", Tip);
        Assert.Equal((9, 150f), (P.Jewel, P.EarnCoinSpeedTime));
    }

    // Car 2 earns 3 a second, so an hour is 10800 coins.
    [Fact]
    public void ExchangeRowsSellHoursOfEarningForGems()
    {
        TestGame.NewGame();
        P.SeatList[0] = 2;
        Main.CoinOnClick();
        // The first exchange row offers one hour of earnings.
        Assert.Equal("10.80K", EarnCoinSpeedPanel.Instance.exchangeCoinPage.GetComponentInChildren<ExchangeCoinItem>().coinGet.text);
        Main.BuyCoinOnClick();
        ExchangeCoinItem[] rows = ExchangeCoinPanel.Instance.container.GetComponentsInChildren<ExchangeCoinItem>();
        // Rows offer 1, 4 and 12 hours of earnings (10800 × 4 = 43200, × 12 = 129600); the fourth
        // offers 5 gems and is the only row with an ad button.
        Assert.Equal(new[] { "10.80K", "43.20K", "129.60K", "5" }, rows.Select(r => r.coinGet.text));
        Assert.Equal(new[] { false, false, false, true }, rows.Select(r => r.adBtn.activeSelf));
        decimal coin = P.Coin;
        rows[0].ExchangeOnClick();
        // The one-hour row costs 10 gems (50 → 40) and adds exactly 10800 coins.
        Assert.Equal((40, coin + 10800), (P.Jewel, P.Coin));
        rows[2].ExchangeOnClick();
        Assert.Equal("Not enough gems", Tip);
        Assert.Equal((40, coin + 10800), (P.Jewel, P.Coin));
        // The ad row pays 5 gems, taking 40 to 45.
        rows[3].AdBtnOnclick();
        Ad("Success");
        Assert.Equal(45, P.Jewel);
    }

    [Fact]
    public void CarStripSnapsAndSelects()
    {
        TestGame.NewGame();
        Main.ShowCarOnClick();
        CarSelectPanel c = Select;
        // Ten cars in the strip; car 1 is shown first.
        Assert.Equal(10, c.carItemList.Count);
        Assert.Equal(("lv1", "Scooter", "Control +5%"), (c.carLvTxt.text, c.carNameTxt.text, c.carControlTxt.text));
        c.carItemContainer.position = new Vector3(-960, 0, 0); // car 3 at the centre
        c.CarScrollRectDragEnd();
        Assert.Equal(("lv3", "Buggy", "Control +15%"), (c.carLvTxt.text, c.carNameTxt.text, c.carControlTxt.text));
        c.SelectCarOnClick();
        // Selecting a car above MaxCarId is refused with a tip, and the current car stays 1.
        Assert.Equal("This car is still locked", Tip);
        Assert.Equal(1, P.CurGameCarId);
        P.MaxCarId = 3;
        c.SelectCarOnClick();
        Assert.Equal(3, P.CurGameCarId);
        // Once selected, the in-use tip and grey button show and the select button hides.
        Assert.True(c.curCarUseTipsGO.activeSelf && c.graySelectCarBtnGO.activeSelf);
        Assert.False(c.selectCarBtnGO.activeSelf);
    }

    static void ShowCharactor(int id)
    {
        // Item centres are 320 apart from 360, so character 2 needs x = −680; the drag-end handler
        // then snaps and selects it.
        Select.charactorItemContainer.position = new Vector3(-(360 + 320 * (id - 1)), 0, 0);
        Select.CharactoerScrollRectDragEnd();
        Assert.Equal(id, Select.curSelectCharactorId);
    }

    [Fact]
    public void CharacterBoughtWithCoinsAndSelected()
    {
        Start(p => p.Coin = 6000);
        Main.CharactorOnClick();
        CarSelectPanel c = Select;
        Assert.True(c.charactorSelectPart.activeSelf && !c.carSelectPart.activeSelf);
        ShowCharactor(2);
        Assert.Equal("5.00K", c.btnText.text);
        c.BuyCharactorOnclick();
        // Character 2 costs 5000 coins (6000 → 1000); CharactorList is indexed by id − 1.
        Assert.Equal((1000m, 1), (P.Coin, P.CharactorList[1]));
        Assert.True(c.charactorSelectBtn.activeSelf);
        c.SelectCharactorOnClick();
        Assert.Equal(2, P.CurCharactorId);
        Assert.True(c.charactorUseBtn.activeSelf && !c.charactorSelectBtn.activeSelf);
    }

    [Fact]
    public void CharacterGemsAdSignInAndRedPoint()
    {
        TestGame.NewGame();
        Main.CharactorOnClick();
        CarSelectPanel c = Select;
        // The red point shows while any character can be bought with what the player holds.
        Func<bool> red = () => c.charactorItemList.Any(i => i.CheskShowRedPoint());
        Assert.True(red()); // 50 gems buy character 3
        ShowCharactor(2);
        c.BuyCharactorOnclick();
        // A new game's 1000 coins cannot buy character 2.
        Assert.Equal("Not enough coins", Tip);
        Assert.Equal(0, P.CharactorList[1]);
        ShowCharactor(3);
        P.Jewel = 49;
        // At 49 gems character 3 is out of reach, so the red point goes away.
        Assert.False(red());
        c.BuyCharactorOnclick();
        Assert.Equal("Not enough gems", Tip);
        P.Jewel = 50;
        c.BuyCharactorOnclick();
        Assert.Equal((0, 1), (P.Jewel, P.CharactorList[2]));
        Assert.False(red());
        ShowCharactor(4);
        c.BuyCharactorOnclick();
        // Character 4 unlocks by ad: the first failed load gives nothing, the second unlocks it
        // anyway.
        Ad("LoadFail");
        Assert.Equal(0, P.CharactorList[3]);
        c.BuyCharactorOnclick();
        Ad("LoadFail");
        Assert.Equal(1, P.CharactorList[3]);
        ShowCharactor(5);
        Assert.False(c.charactorBuyBtn.activeSelf);
        // Character 5 has no buy button and can only be unlocked by signing in.
        Assert.Equal("Sign in to unlock", c.btnText.text);
    }

    [Fact]
    public void CharacterGuideEndsOnDrag()
    {
        // Level 6 and already signed in today, so the character guide is the only pop-up at load.
        Start(p => { p.PlayerLevel = 6; p.GetPlayerInfo().lastDailySignTS = Now; });
        GuidePanel guide = GuidePanel.Instance;
        Assert.True(Shown(PanelType.GuidePanel) && guide.nextBtn.activeSelf);
        guide.NextOnClick();
        Assert.True(guide.charactorFinger.activeSelf);
        Main.CharactorOnClick();
        Assert.True(guide.dragFinger.activeSelf);
        // Ending a drag on the character strip completes the guide and closes it.
        Select.charactorScrollRect.GetComponent<CharactorScrollRect>().OnEndDrag(new PointerEventData());
        Assert.True(P.IsFinishCharacterGuide);
        Assert.False(Shown(PanelType.GuidePanel));
    }

    [Fact]
    public void NewCarShowsUpgradePanelAndAdGivesGems()
    {
        // Seats hold 1, 1 and 2; merging seat 0 onto seat 1 makes a second car 2 and opens the
        // upgrade panel for it.
        Start(p => p.SeatList.AddRange(new[] { 1, 1, 2 }));
        var u = TestGame.Panel<CarUpgradePanel>(PanelType.CarUpgradePanel);
        SeatPanel.Instance.DragCar(0, 1);
        Assert.True(Shown(PanelType.CarUpgradePanel));
        Assert.Equal(("2", "Dirt Bike", "Control +10%"), (u.carImage.sprite.name, u.nameText.text, u.descText.text));
        Assert.True(u.sureBtn.activeSelf && u.adBtn.activeSelf && !u.startBtn.activeSelf);
        u.VideoOnClick();
        Ad("LoadFail");
        Assert.True(Shown(PanelType.CarUpgradePanel));
        u.VideoOnClick();
        Ad("LoadFail");
        Assert.False(Shown(PanelType.CarUpgradePanel));
        // Two failed loads close the panel with no gems; 50 is the new-game amount.
        Assert.Equal(50, P.Jewel);
        // Merging the two car 2s makes car 3, and the panel now describes it.
        SeatPanel.Instance.DragCar(1, 2);
        Assert.Equal(("Buggy", "Control +15%"), (u.nameText.text, u.descText.text));
        u.VideoOnClick();
        Ad("Success");
        // A successful ad pays 25 gems (50 → 75) and closes the panel.
        Assert.Equal(75, P.Jewel);
        Assert.False(Shown(PanelType.CarUpgradePanel));
    }

    [Fact]
    public void NewCarAbove7SwapsAdForStartRace()
    {
        Start(p => { p.UserName = "Ann"; p.PlayerLevel = 5; p.MaxCarId = 7; p.SeatList.AddRange(new[] { 7, 7 }); });
        var u = TestGame.Panel<CarUpgradePanel>(PanelType.CarUpgradePanel);
        SeatPanel.Instance.DragCar(0, 1);
        // Merging two car 7s gives car 8, whose panel has no Sure button.
        Assert.Equal("Control +40%", u.descText.text);
        Assert.False(u.sureBtn.activeSelf);
        u.VideoOnClick();
        Ad("Success");
        Assert.Equal(75, P.Jewel);
        // Here the ad pays 25 gems but keeps the panel open and swaps the ad button for a
        // start-race button.
        Assert.True(Shown(PanelType.CarUpgradePanel) && u.startBtn.activeSelf && !u.adBtn.activeSelf);
        u.StartGameOnclick();
        EngineLoop.Run(2);
        Assert.Equal("GameScene", Scene);
    }

    // Best car 3 makes car 1 the quick buy, one below it.
    [Fact]
    public void QuickBuyBelowBestOffersFreeLevelUp()
    {
        Start(p => p.MaxCarId = 3);
        Main.CarOnClick();
        var f = TestGame.Panel<FreeCarLevelUpPanel>(PanelType.FreeCarLevelUpPanel);
        Assert.True(Shown(PanelType.FreeCarLevelUpPanel));
        Assert.Equal(("Lv.1", "Lv.2", "Scooter", "Dirt Bike"), (f.leftLevelText.text, f.rightLevelText.text, f.leftNameText.text, f.rightNameText.text));
        f.VideoOnClick();
        Ad("Success");
        Assert.False(Shown(PanelType.FreeCarLevelUpPanel));
        // A successful ad replaces the quick-bought car 1 with car 2.
        Assert.Equal(2, P.SeatList[0]);
    }

    [Fact]
    public void FreeLevelUpClosesOnTwoFailedLoadsAndWaitsFiveMinutes()
    {
        Start(p => p.MaxCarId = 3);
        Main.CarOnClick();
        var f = TestGame.Panel<FreeCarLevelUpPanel>(PanelType.FreeCarLevelUpPanel);
        f.VideoOnClick();
        Ad("LoadFail");
        Assert.True(Shown(PanelType.FreeCarLevelUpPanel));
        f.VideoOnClick();
        Ad("LoadFail");
        Assert.False(Shown(PanelType.FreeCarLevelUpPanel));
        // Two failed loads close the offer and leave car 1 unchanged.
        Assert.Equal(1, P.SeatList[0]);
        Main.CarOnClick();
        // A quick buy right after a refused offer brings no new offer.
        Assert.False(Shown(PanelType.FreeCarLevelUpPanel));
        // Setting the last offer time 300 s back lets the next quick buy offer again.
        P.LastFreeCarUpgradeTS = Now - 300;
        Main.CarOnClick();
        Assert.True(Shown(PanelType.FreeCarLevelUpPanel));
    }

    // Area 2 needs 5 races, area 3 10; 2 of area 2's races are done.
    [Fact]
    public void AreaCardBrowsesRoundWithMaskAndProgress()
    {
        Start(p => p.SceneFinishCountList[1] = 2);
        GameSceneBar bar = Main.GetComponentInChildren<GameSceneBar>();
        Func<(bool, string, float)> card = () => (bar.bgMask.activeSelf, bar.progressText.text, bar.progress.GetComponent<RectTransform>().sizeDelta.x);
        // 2 of 5 races is 40%, and the bar is 0.4 × 155 = 62 wide.
        Assert.Equal((false, "40%", 62f), card());
        bar.RightBtnOnclick();
        // Area 3 is masked with 0 of its 10 races done.
        Assert.Equal((true, "0%", 0f), card());
        bar.LeftBtnOnclick();
        bar.LeftBtnOnclick();
        // Two steps left reach a masked card at 100% with the coming-soon text; browsing leaves
        // the chosen area at 1.
        Assert.Equal((true, "100%", 155f), card());
        Assert.Equal("More areas coming soon", bar.descText.text);
        Assert.Equal(1, P.GameScene);
        bar.SceneSelectBtnOnclick();
        Assert.True(Shown(PanelType.SelectScenePanel));
        // The select-scene panel's bar shows the same card as the menu's.
        Assert.Equal("More areas coming soon", SelectScenePanel.Instance.gameSceneBar.descText.text);
    }

    [Fact]
    public void NewlyUnlockedAreaIsReportedOnce()
    {
        TestGame.NewGame();
        // Five races in area 2 meet its need, so the next load moves the player there.
        P.SceneFinishCountList[1] = 5;
        string log = TestGame.CaptureOut(() =>
        {
            TestGame.Load("MainScene");
            Assert.Equal(2, P.GameScene);
            Main.GetComponentInChildren<GameSceneBar>().LeftBtnOnclick();
            Assert.Equal(1, P.GameScene);
            TestGame.Load("MainScene");
        });
        // Reloading after going back to area 1 keeps it and logs the unlock only once.
        Assert.Single(log.Split('\n'), l => l.Contains("Unlock_Cave"));
        Assert.Equal(1, P.GameScene);
    }
}
