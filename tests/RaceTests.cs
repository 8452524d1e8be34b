/*
 * Drives the race scene and the entity helpers it is built on through xUnit tests. Race resets the
 * game, seeds player data for a game mode, loads GameScene, runs the countdown and forces the Game
 * state, then returns the HUD's Progress component; tests then raise player and bot events, move
 * characters along Z and check HUD labels, coin counts, guide steps and the end-of-race reward
 * panels. Ad callbacks go to the AndroidManager object without a frame, so payouts are checked at
 * once. The last two tests build bare objects to check colour, fade, position and button pointer
 * handling.
 */
using System;
using System.Linq;
using Telretor.Application.Managers;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Ev = Telretor.Application.Events;
using TE = Telretor.Entities;

public class RaceTests
{
    // A race past its countdown, guides done, level 5, one car 2 on the board (3 coins a second).
    static Progress Race(int mode, Action<PlayerData> set = null)
    {
        TestGame.Reset();
        PlayerData p = TestGame.Player;
        p.GameMode = mode;
        p.UserName = "Me";
        p.GameLevel = 5;
        p.SeatList.Add(2);
        // Both guide flags are set so no tutorial step interrupts the race.
        p.IsFinishShowPlayGameGuide = p.IsPerfectRotateGuide = true;
        set?.Invoke(p);
        TestGame.Load("GameScene");
        // One second covers the countdown, as CountdownThenControlBotsAndSwipeTip shows.
        EngineLoop.Run(1);
        // Forces the Game state so handlers that depend on it run.
        StatesManager.currentState = StatesManager.State.Game;
        return GamePanel.Instance.progress;
    }

    static void Flip(int flips)
    {
        for (int i = 0; i < flips; i++) Ev.OnPlayerFlipped();
        // The landing passes the same flip count that was just raised.
        Ev.OnPlayerLanded(false, flips);
    }

    static string Label(TE.Text text) => text.GetComponent<TMPro.TMP_Text>().text;

    /// <summary>
    /// Every character that is not the Player.
    /// </summary>
    static TE.Character[] Bots() => CharactersManager.characters.Where(c => !(c is TE.Player)).ToArray();

    /// <summary>
    /// Row i of the win panel's rank list, in child order.
    /// </summary>
    static RankItem Row(int i) => TestGame.Panel<WinPanel>(PanelType.WinPanel).rankItemContainer.GetChild(i).GetComponent<RankItem>();

    static void Ad(string answer) => GameObject.Find("AndroidManager").SendMessage("AdsCallBack", answer);

    [Fact]
    public void CountdownThenControlBotsAndSwipeTip()
    {
        TestGame.Reset();
        TestGame.Player.IsFinishShowPlayGameGuide = true;
        TestGame.Load("GameScene");
        GamePanel gp = GamePanel.Instance;
        bool bots = false;
        // Records whether bots start while the state is already Game.
        Ev.BotGame += () => bots = StatesManager.currentState == StatesManager.State.Game;
        Assert.True(gp.downTime.activeSelf && !gp.control.activeSelf);
        // The countdown number sprite's name starts with "reborn_".
        Assert.StartsWith("reborn_", gp.numberImg.sprite.name);
        EngineLoop.Run(1);
        // After one second the controls show, bots have started and the swipe tip has not yet
        // shown; it shows a second later.
        Assert.True(bots && gp.control.activeSelf && !gp.downTime.activeSelf && !gp.tip.activeSelf);
        EngineLoop.Run(1);
        Assert.True(gp.tip.activeSelf);
    }

    [Fact]
    public void HudFollowsProgressAndFlipsFlyCoins()
    {
        Progress pr = Race(0);
        // Counts the active flying-coin icons under the HUD.
        Func<int> coins = () => pr.transform.Cast<Transform>().Count(t => t.name.StartsWith("CoinIcon") && t.gameObject.activeSelf);
        Assert.False(pr.moveDistanceText.gameObject.activeInHierarchy || pr.maxDistanceText.gameObject.activeInHierarchy || pr.perfectTip.activeSelf || pr.flipText.gameObject.activeSelf);
        PlayerManager.player.SetPositionZ(500);
        EngineLoop.Run(1);
        // At Z 500 the progress bar reads just under halfway, and the wheel marker's x lies
        // between −8 and −5.
        Assert.InRange(pr.progressBar.GetProgress(), 0.49f, 0.5f);
        Assert.InRange(pr.wheelTran.GetPositionX(), -8f, -5f);
        Ev.OnPlayerFlipped();
        // A flip spawns 8 flying coins, all gone within a second.
        Assert.Equal(8, coins());
        EngineLoop.Run(1);
        Assert.Equal(0, coins());
    }

    [Fact]
    public void RankTextPopsOnChange()
    {
        Progress pr = Race(0);
        Assert.Equal("Rank 1", Label(pr.placeText));
        // A bot ahead of the player drops the player to second place.
        Bots()[0].SetPositionZ(10);
        EngineLoop.Frame();
        Assert.Equal("Rank 1", Label(pr.placeText));
        // For the first frame the label still reads "Rank 1" while it scales up; after 0.3 s it
        // reads "Rank 2" at scale 1.
        Assert.True(pr.placeText.GetScaleX() > 1);
        EngineLoop.Run(0.3f);
        Assert.Equal("Rank 2", Label(pr.placeText));
        Assert.Equal(1f, pr.placeText.GetScaleX(), 3);
    }

    [Theory]
    [InlineData(TestType.A, false)]
    [InlineData(TestType.B, true)]
    public void PerfectWindowAndRotateTipByBuild(TestType type, bool perfect)
    {
        BuildSetting bs = BuildSetting.Instance;
        TestType old = bs.RotateTipTpye;
        // The build setting is shared, so the finally block puts the old value back.
        bs.RotateTipTpye = type;
        try
        {
            Progress pr = Race(0, p => p.IsPerfectRotateGuide = false);
            GamePanel gp = GamePanel.Instance;
            Assert.False(gp.rotateTip1.activeSelf || gp.rotateTip2.activeSelf || gp.rotatePerfectTip1.activeSelf || gp.rotatePerfectTip2.activeSelf);
            gp.ShowRotateTip(-25);
            gp.ShowPerfectTipArea();
            // Build A shows the first tip pair and build B the second; hiding clears all four.
            Assert.Equal(!perfect, gp.rotateTip1.activeSelf && gp.rotatePerfectTip1.activeSelf);
            Assert.Equal(perfect, gp.rotateTip2.activeSelf && gp.rotatePerfectTip2.activeSelf);
            gp.HideRotateTip();
            Assert.False(gp.rotateTip1.activeSelf || gp.rotateTip2.activeSelf || gp.rotatePerfectTip1.activeSelf || gp.rotatePerfectTip2.activeSelf);
            Flip(1);
            EngineLoop.Run(0.25f);
            // A one-flip landing pays 3 coins with build B and 2 with build A.
            Assert.Equal(perfect ? 3 : 2, pr.coinCount);
        }
        finally
        {
            bs.RotateTipTpye = old;
        }
    }

    [Fact]
    public void ComboLabelNeedsTwoFlipsAndRestarts()
    {
        Progress pr = Race(0);
        GameObject label = pr.flipText.gameObject;
        Flip(1);
        // One flip shows no combo label but pays 3 coins.
        Assert.True(string.IsNullOrEmpty(Label(pr.flipText)));
        Assert.Equal(3, pr.coinCount);
        Flip(2);
        Assert.True(label.activeSelf);
        Assert.Equal("Flip x2", Label(pr.flipText));
        // Two flips show "Flip x2" and add 5 coins, for 8 in all.
        Assert.Equal(8, pr.coinCount);
        EngineLoop.Run(0.6f);
        Ev.OnPlayerFlipped();
        Ev.OnPlayerCrashed();
        Ev.OnPlayerLanded(false, 0);
        // A flip followed by a crash pays nothing.
        Assert.Equal(8, pr.coinCount);
        Flip(3);
        Assert.Equal("Flip x3", Label(pr.flipText));
        EngineLoop.Run(0.6f);
        // A new combo restarts the label's timer: it is still shown 0.6 s later and gone after 1.1
        // s.
        Assert.True(label.activeSelf);
        EngineLoop.Run(0.5f);
        Assert.False(label.activeSelf);
    }

    [Fact]
    public void BotCrashesCountKillsIntoMissionAndRankRow()
    {
        Progress pr = Race(0);
        Ev.OnBotCollidedWithPlayer(false);
        Ev.OnBotCollidedWithPlayer(true);
        // Only the collision raised with true counts as a kill.
        Assert.Equal("x1", Label(pr.killText));
        Assert.Equal(1, MissionCheckMgr.Instance.GetProgress(MissionType.Kill));
        GameUIManager.Instance.ShowPanel(PanelType.WinPanel);
        Assert.Equal("1", Row(0).killText.text);
        // Showing the win panel copies the kill into row 0 and resets the static killCount to 0.
        Assert.Equal(0, Progress.killCount);
    }

    [Fact]
    public void DistanceToBestAndNewRecordTipOnce()
    {
        Progress pr = Race(1, p => p.MaxDistance = 500);
        // Mode 1 shows distance labels and hides the rank and level labels.
        Assert.True(pr.moveDistanceText.gameObject.activeInHierarchy && !pr.placeText.gameObject.activeInHierarchy && !pr.currentLevel.gameObject.activeInHierarchy);
        PlayerManager.player.SetPositionZ(450.7);
        EngineLoop.Frame();
        // 450.7 shows as 450, cut and not rounded, with 500 − 450 = 50 m left to the best.
        Assert.Equal("450", Label(pr.moveDistanceText));
        Assert.Equal("50m", Label(pr.maxDistanceText));
        Assert.False(pr.distanceTip.activeSelf);
        PlayerManager.player.SetPositionZ(501);
        EngineLoop.Frame();
        // Passing the best shows the record tip and hides the remaining-distance part.
        Assert.True(pr.distanceTip.activeSelf && !pr.maxDistancePart.activeSelf);
        EngineLoop.Run(2.6f);
        PlayerManager.player.SetPositionZ(600);
        EngineLoop.Frame();
        Assert.False(pr.distanceTip.activeSelf);
        // After the tip has run its course it does not come back, and its scale returns to 1.
        Assert.Equal(1f, pr.distanceTip.transform.localScale.x);
    }

    [Fact]
    public void TutorialGuideStepsShowOnce()
    {
        TestGame.Reset();
        TestGame.Player.UserName = "Me";
        TestGame.Load("GameScene");
        GamePlayGuidePanel g = GamePlayGuidePanel.Instance;
        // With no guide flags set, loading the race opens the guide at step one.
        Assert.True(g.gameObject.activeSelf && g.stepOne.activeSelf);
        Assert.False(g.stepTwo.activeSelf || g.stepThree.activeSelf || g.stepFour.activeSelf || g.stepFive.activeSelf);
        g.CloseGuide();
        Assert.False(g.gameObject.activeSelf || g.stepOne.activeSelf);
        g.ShowGuide(2);
        Assert.False(g.sureBtn.activeSelf);
        EngineLoop.Run(1.1f);
        // The Sure button appears only after about a second.
        Assert.True(g.sureBtn.activeSelf);
        g.SureBtnOnclick();
        Assert.True(g.stepThree.activeSelf && !g.stepTwo.activeSelf);
        GamePanel.Instance.ShowRotateTip(0);
        Assert.True(g.stepFour.activeSelf && g.gameObject.activeSelf);
        g.CloseGuide();
        GamePanel.Instance.ShowRotateTip(0);
        // Once closed, step four does not come back on a later rotate tip.
        Assert.False(g.stepFour.activeSelf);
        g.ShowGuide(1);
        Assert.False(g.stepOne.activeSelf);
        TestGame.Load("GameScene");
        // Reloading the race after the guide is no longer a tutorial.
        Assert.False(LevelsManager.isTutorial);
    }

    [Fact]
    public void PerfectGuideShowsOnce()
    {
        Race(0, p => p.IsPerfectRotateGuide = false);
        GamePlayGuidePanel g = GamePlayGuidePanel.Instance;
        g.ShowPerfectGuide(1);
        EngineLoop.Run(1.1f);
        Assert.True(g.stepFive.activeSelf && g.sureBtn2.activeSelf);
        g.PerfectSureBtnOnclick();
        Assert.True(g.stepThree.activeSelf && !g.stepFive.activeSelf);
        GamePanel.Instance.ShowRotateTip(0);
        // Step four also marks the perfect-rotate guide as done, so a later ShowPerfectGuide shows
        // nothing.
        Assert.True(g.stepFour.activeSelf && g.gameObject.activeSelf && TestGame.Player.IsPerfectRotateGuide);
        g.CloseGuide();
        g.ShowPerfectGuide(1);
        Assert.False(g.stepFour.activeSelf || g.stepFive.activeSelf);
    }

    [Fact]
    public void WinPanelLevelsUpRanksAndAdPaysFiveTimes()
    {
        Progress pr = Race(0);
        pr.coinCount = 10;
        PlayerData p = TestGame.Player;
        GameUIManager.Instance.ShowPanel(PanelType.WinPanel);
        WinPanel w = TestGame.Panel<WinPanel>(PanelType.WinPanel);
        // Winning level 5 advances GameLevel to 6 and counts one finished race in area 1.
        Assert.Equal(5, w.winLevel);
        Assert.Equal(6, p.GameLevel);
        Assert.Equal(1, p.SceneFinishCountList[1]);
        Assert.Equal("Me", Row(0).nameText.text);
        // Nine racers, with the player first in row 0.
        Assert.Equal("9", Row(8).rankText.text);
        Assert.Equal(-494f, Row(0).transform.localPosition.y, 1);
        Assert.False(w.getBtnTransform.gameObject.activeSelf);
        EngineLoop.Run(3);
        // Rows slide from y −494 to 18 over 3 s, and the Get button appears only afterwards.
        Assert.Equal(18f, Row(0).transform.localPosition.y, 1);
        Assert.True(w.getBtnTransform.gameObject.activeSelf);
        int jewel = p.Jewel;
        decimal coin = p.Coin;
        w.AdOnClick();
        Ad("Success");
        Assert.Equal(jewel + 10, p.Jewel);
        // A successful ad pays 10 gems and 150 coins, five times the 30 that 1st place earns for
        // 10 race coins.
        Assert.Equal(coin + 150, p.Coin);
        EngineLoop.Run(1.1f);
        Assert.Equal("MainScene", SceneManager.GetActiveScene().name);
    }

    [Theory]
    [InlineData(1, 3000, 30, 3000)]
    [InlineData(2, 7, 22.5, 8)]
    [InlineData(3, 1, 15, 2)]
    public void WinCoinsByPlaceAndLevelCap(int place, int level, double coins, int next)
    {
        Progress pr = Race(0, p => p.GameLevel = level);
        // Moving place − 1 bots ahead sets the player's place.
        foreach (TE.Character bot in Bots().Take(place - 1)) bot.SetPositionZ(10);
        pr.coinCount = 10;
        decimal coin = TestGame.Player.Coin;
        GameUIManager.Instance.ShowPanel(PanelType.WinPanel);
        // Level 3000 stays at 3000; lower levels go up by one.
        Assert.Equal(next, TestGame.Player.GameLevel);
        Assert.Equal("x2", Row(0).coinText.text);
        Assert.Equal("x1.5", Row(1).coinText.text);
        TestGame.Panel<WinPanel>(PanelType.WinPanel).GetAwardOnclick();
        // 1st, 2nd and 3rd pay 30, 22.5 and 15, matching multipliers ×2, ×1.5 and ×1 on the same
        // base.
        Assert.Equal(coin + (decimal)coins, TestGame.Player.Coin);
    }

    [Fact]
    public void DistancePanelSavesBestAndPaysByDistance()
    {
        Progress pr = Race(1, p => p.MaxDistance = 1000);
        PlayerManager.player.SetPositionZ(1499);
        EngineLoop.Frame();
        pr.coinCount = 10;
        PlayerData p = TestGame.Player;
        int jewel = p.Jewel;
        decimal coin = p.Coin;
        GameUIManager.Instance.ShowPanel(PanelType.DistancePanel);
        DistancePanel d = TestGame.Panel<DistancePanel>(PanelType.DistancePanel);
        // 1499 beats the stored 1000 and is saved as the new best.
        Assert.Equal(1499, p.MaxDistance);
        Assert.True(d.newDistancePart.activeSelf && !d.maxDistancePart.activeSelf);
        Assert.Equal("2", d.jewelCountText.text);
        Assert.Equal("x1.5", d.coinNumText.text);
        d.GetOnclick();
        Assert.Equal(jewel + 2, p.Jewel);
        // Get pays 2 gems and 45 coins, the base 30 × 1.5.
        Assert.Equal(coin + 45, p.Coin);
        EngineLoop.Run(1.1f);
        Assert.Equal("MainScene", SceneManager.GetActiveScene().name);
        // Back in the menu, the ticket countdown reads 600 s.
        Assert.Equal(600, p.TicketTS);
    }

    // Two failed ad loads: WinPanel pays its normal reward, DistancePanel its base (no distance multiplier).
    [Theory]
    [InlineData(PanelType.WinPanel)]
    [InlineData(PanelType.DistancePanel)]
    public void AdFailingTwiceGivesPlainReward(PanelType type)
    {
        Progress pr = Race(type == PanelType.WinPanel ? 0 : 1, p => p.MaxDistance = 2000);
        PlayerManager.player.SetPositionZ(1499);
        EngineLoop.Frame();
        pr.coinCount = 10;
        PlayerData p = TestGame.Player;
        int jewel = p.Jewel;
        decimal coin = p.Coin;
        GameUIManager.Instance.ShowPanel(type);
        Action ad = type == PanelType.WinPanel ? TestGame.Panel<WinPanel>(type).AdOnClick : TestGame.Panel<DistancePanel>(type).AdOnclick;
        ad();
        Ad("LoadFail");
        // The first failed load pays nothing.
        Assert.Equal(coin, p.Coin);
        ad();
        Ad("LoadFail");
        Assert.Equal(jewel + 2, p.Jewel);
        // Both panels end up paying 2 gems and 30 coins.
        Assert.Equal(coin + 30, p.Coin);
        EngineLoop.Run(1.1f);
        Assert.Equal("MainScene", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void TweensPauseWithApplication()
    {
        Progress pr = Race(0);
        Flip(2);
        float y = pr.flipText.transform.localPosition.y;
        // Pausing the application freezes the flip label's tween, so it neither moves nor hides
        // during 2 s.
        EngineLoop.SendToAll("OnApplicationPause", true);
        EngineLoop.Run(2);
        Assert.Equal(y, pr.flipText.transform.localPosition.y);
        Assert.True(pr.flipText.gameObject.activeSelf);
        EngineLoop.SendToAll("OnApplicationPause", false);
        EngineLoop.Run(1.1f);
        Assert.False(pr.flipText.gameObject.activeSelf);
    }

    // Colour and fade reach the component's own colour (alpha stays 1 on a camera); getFade -1: not read back.
    [Theory]
    [InlineData(typeof(Image), 0.5f, 0.5f)]
    [InlineData(typeof(SpriteRenderer), 0.5f, 0.5f)]
    [InlineData(typeof(MeshRenderer), 0.5f, -1f)]
    [InlineData(typeof(TextMesh), 0.5f, 0.5f)]
    [InlineData(typeof(CanvasGroup), 0.5f, 0.5f)]
    [InlineData(typeof(TE.Text), 0.5f, 0.5f)]
    [InlineData(typeof(TE.Camera), 1f, 0f)]
    public void BaseColourFadePositionByKind(Type kind, float alpha, float getFade)
    {
        TestGame.Reset();
        GameObject go = new GameObject("node");
        // The camera entity needs a Unity Camera on the object before it is added.
        if (kind == typeof(TE.Camera)) go.AddComponent<UnityEngine.Camera>();
        Component c = go.AddComponent(kind);
        // Components that are not entity bases get a Node beside them to apply colour and fade.
        TE.Base b = c as TE.Base ?? go.AddComponent<TE.Node>();
        b.SetColor(0.2, 0.4, 0.6);
        b.SetFade(0.5);
        Color set = new Color(0.2f, 0.4f, 0.6f, alpha);
        // Reads the colour back from wherever each kind stores it.
        Color look = c switch
        {
            Image i => i.color,
            SpriteRenderer s => s.color,
            MeshRenderer m => m.material.GetColor("_BaseColor"),
            TextMesh t => t.color,
            CanvasGroup g => new Color(0.2f, 0.4f, 0.6f, g.alpha),
            TE.Text t => t.color,
            _ => go.GetComponent<UnityEngine.Camera>().backgroundColor,
        };
        Assert.Equal(set, look);
        if (getFade >= 0) Assert.Equal(getFade, b.GetFade());
        if (c is CanvasGroup)
        {
            // With an Image added next to the canvas group, fade still reads back from the group.
            go.AddComponent<Image>();
            b.SetFade(0.25);
            Assert.Equal(0.25f, b.GetFade());
        }
        if (c is Image || c is SpriteRenderer || c is TE.Text || c is TE.Camera) Assert.Equal(set, b.GetColor());
        if (c is TE.Camera cam) Assert.Same(go.GetComponent<UnityEngine.Camera>(), cam.GetCamera());
        b.SetPosition(1, 2, 3);
        // The two-argument SetPosition keeps z at 3, and SetPositionX changes only x.
        b.SetPosition(4, 5);
        b.SetPositionX(6);
        Assert.Equal((6f, 5f, 3f), (b.GetPositionX(), b.GetPositionY(), b.GetPositionZ()));
    }

    [Fact]
    public void ButtonFollowsPointerStates()
    {
        TestGame.Reset();
        GameObject go = new GameObject("btn");
        Image img = go.AddComponent<Image>();
        TE.Button b = go.AddComponent<TE.Button>();
        Transform content = new GameObject("content").transform;
        content.SetParent(go.transform);
        // Sets the private contentOffset by reflection, so a press moves the content down by 5.
        typeof(TE.Button).GetField("contentOffset", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(b, new Vector3(0, -5, 0));
        b.targetGraphic = img;
        b.pressedColor = Color.gray;
        b.buttonSprites.onPointerExit = new Sprite("exit");
        b.buttonSprites.onPointerUp = new Sprite("up");
        b.buttonSprites.onPointerDown = new Sprite("down");
        b.buttonSprites.onPointerEnter = new Sprite("enter");
        b.buttonSprites.onPointerClick = new Sprite("click");
        b.buttonSprites.onDisabled = new Sprite("off");
        b.buttonSprites.onEnabled = new Sprite("on");
        b.buttonScale.onPointerDown = new TE.Button.ButtonScaleParameter { scale = 0.8, time = 0.1 };
        b.buttonScale.onPointerUp = new TE.Button.ButtonScaleParameter { scale = 1, time = 0.1 };
        int downs = 0, ups = 0, clicks = 0, moves = 0, events = 0;
        b.pointerDown = new UnityEvent();
        b.pointerClick = new UnityEvent();
        b.pointerMove = new UnityEvent();
        b.pointerDown.AddListener(() => events++);
        b.pointerClick.AddListener(() => events++);
        b.pointerMove.AddListener(() => moves++);
        Ev.ButtonDown += () => downs++;
        Ev.ButtonUp += () => ups++;
        Ev.ButtonClicked += () => clicks++;
        PointerEventData e = new PointerEventData();

        b.OnPointerEnter(e);
        // The first enter, before any press or exit, leaves the sprite unset.
        Assert.Null(img.sprite);
        b.OnPointerDown(e);
        Assert.Equal("down", img.sprite.name);
        Assert.Equal(Color.gray, img.color);
        Assert.Equal(new Vector3(0, -5, 0), content.localPosition);
        EngineLoop.Run(0.2f);
        Assert.Equal(0.8f, b.GetScaleX(), 3);
        // pointerMove fires on each frame while the button is held, at least 5 in 0.2 s.
        Assert.True(moves >= 5);
        b.OnPointerExit(e);
        Assert.Equal("exit", img.sprite.name);
        // Leaving the button puts the content back while the press continues.
        Assert.Equal(Vector3.zero, content.localPosition);
        b.OnPointerEnter(e);
        Assert.Equal("enter", img.sprite.name);
        b.OnPointerUp(e);
        Assert.Equal("up", img.sprite.name);
        Assert.Equal(Color.white, img.color);
        Assert.Equal(Vector3.zero, content.localPosition);
        int held = moves;
        EngineLoop.Run(0.2f);
        Assert.Equal(1f, b.GetScaleX(), 3);
        // After release, pointerMove stops and the scale tweens back to 1.
        Assert.Equal(held, moves);
        b.OnPointerClick(e);
        Assert.Equal("click", img.sprite.name);
        b.disableStaticHandlers = true;
        b.OnPointerClick(e);
        // With static handlers turned off, the second click fires only the instance event: 1
        // static down, up and click, and 3 instance events.
        Assert.Equal((1, 1, 1, 3), (downs, ups, clicks, events));

        b.DisableInteractions();
        b.OnPointerDown(e);
        b.OnPointerClick(e);
        Assert.Equal("off", img.sprite.name);
        // While disabled, down and click are ignored and the disabled sprite shows.
        Assert.Equal((1, 3), (downs, events));

        // Disabled mid-press, then released and enabled again: content, colour and sprite go back.
        b.EnableInteractions();
        // With no up sprite, the sprite after re-enabling stays on the enabled one.
        b.buttonSprites.onPointerUp = null;
        b.OnPointerDown(e);
        b.DisableInteractions();
        b.OnPointerUp(e);
        Assert.Equal((Vector3.zero, Color.white), (content.localPosition, img.color));
        b.EnableInteractions();
        Assert.Equal("on", img.sprite.name);
        b.OnPointerDown(e);
        b.OnPointerUp(e);
        Assert.Equal(("on", Vector3.zero), (img.sprite.name, content.localPosition));
    }
}
