/*
 * Unit tests that call TestGame.Reset first to clear the game's shared state, then check the event
 * manager, several data tables, ad and analytics calls, and the localisation components. Tests
 * that change a global setting (a BuildSetting value or CultureInfo.CurrentCulture) put it back in
 * a finally block, so the change does not leak into later tests even when an assertion fails. The
 * ad tests read what is written to output through TestGame.CaptureOut and feed the answer back by
 * SendMessage.
 */
using System;
using System.Globalization;
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FoundationTests
{
    /// <summary>
    /// Hit is an instance method, so a and b give delegates that have the same method but different
    /// targets, which lets Remove be checked against the target.
    /// </summary>
    class Counter
    {
        public int n;
        public void Hit(int v) { n += v; }
    }

    [Fact]
    public void EventsRouteByKeyAndArgCount()
    {
        TestGame.Reset();
        string got = "";
        EventManager.Add("k", () => got += "0");
        EventManager.Add<int>("k", v => got += "1:" + v);
        EventManager.Add<int, string>("k", (a, b) => got += "2:" + a + b);
        EventManager.Add<int>("other", v => got += "x");
        EventManager.Trigger("k", 5);
        EventManager.Trigger("k");
        EventManager.Trigger("k", 7, "s");
        EventManager.Trigger("none", 1);
        // Only handlers whose argument count matches are run: Trigger("k", 5) gives "1:5",
        // Trigger("k") gives "0", and Trigger("k", 7, "s") gives "2:7s". The "other" handler and
        // the unknown key add nothing, which leaves "1:50" followed by "2:7s".
        Assert.Equal("1:502:7s", got);
    }

    [Fact]
    public void EventsRemoveMatchesTargetAndClearDropsAll()
    {
        TestGame.Reset();
        Counter a = new Counter(), b = new Counter();
        EventManager.Add<int>("k", a.Hit);
        EventManager.Add<int>("k", a.Hit);
        EventManager.Add<int>("k", b.Hit);
        // a.Hit was added twice, so a.n staying 0 requires this single Remove to drop both entries
        // while keeping b's.
        EventManager.Remove<int>("k", a.Hit);
        EventManager.Trigger("k", 1);
        Assert.Equal(0, a.n);
        Assert.Equal(1, b.n);
        // After Clear, b.n stays at 1, so no handler under any key survives.
        EventManager.Clear();
        EventManager.Trigger("k", 1);
        Assert.Equal(1, b.n);
    }

    [Fact]
    public void AdsCarListsSkipEmptyCells()
    {
        TestGame.Reset();
        Assert.Equal(new[] { 70, 30 }, AdsCarData.Instance.GetRandomWeightList(3));
        Assert.Equal(new[] { 7, 8, 9 }, AdsCarData.Instance.GetRandomLevelList(10));
        // An id with no row gives an empty list rather than an exception.
        Assert.Empty(AdsCarData.Instance.GetRandomWeightList(99));
    }

    [Theory]
    [InlineData(TestType.A, "jewel", 5, 10, 15, 2)]
    [InlineData(TestType.B, "money", 500, 1000, 1500, 1)]
    public void DailySignColumnsFollowBuildSetting(TestType type, string icon, int count, int x2, int x3, int kind)
    {
        TestGame.Reset();
        TestType old = BuildSetting.Instance.SignInTpye;
        BuildSetting.Instance.SignInTpye = type;
        try
        {
            DailySignData d = DailySignData.Instance;
            Assert.Equal(icon, d.GetAwardIconName(1));
            // In both rows the double and triple amounts are two and three times the base count:
            // 5, 10, 15 and 500, 1000, 1500.
            Assert.Equal(count, d.GetAwardPropCount(1));
            Assert.Equal(x2, d.GetAwardPropCountDouble(1));
            Assert.Equal(x3, d.GetAwardPropCountTriple(1));
            Assert.Equal(kind, d.GetAwardType(1));
        }
        finally { BuildSetting.Instance.SignInTpye = old; }
    }

    [Theory]
    [InlineData(5, 2)]
    [InlineData(7, 1)]
    public void SeasonAotemanByPlayerLevel(int level, int id)
    {
        TestGame.Reset();
        // Level 5 maps to id 2 and level 7 to id 1.
        PlayerData.Instance.PlayerLevel = level;
        Assert.Equal(id, AotemanData.Instance.GetAoteManIdByLevel());
    }

    [Fact]
    public void AudioLoopMode()
    {
        TestGame.Reset();
        Assert.True(AudioData.Instance.GetLoopMode(1));
        Assert.False(AudioData.Instance.GetLoopMode(2));
    }

    [Fact]
    public void CarDataNumbersIgnoreCulture()
    {
        TestGame.Reset();
        CultureInfo old = CultureInfo.CurrentCulture;
        // German culture writes decimals with a comma, so the 1.18f and large decimal assertions
        // hold only if the values are parsed independently of the current culture.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            CarData c = CarData.Instance;
            // At level 10 the sell price is half the buy price: 5600000 / 2 = 2800000.
            Assert.Equal(5600000m, c.GetBuyGold(10));
            Assert.Equal(2800000m, c.GetSellGold(10));
            Assert.Equal(1.18f, c.GetAddGold(1));
            Assert.Equal(22f, c.getSpeed(2));
            // A property asked for an id without data gives -1.
            Assert.Equal(-1, c.GetPropertyToInt("buy_gold", 99));
        }
        finally { CultureInfo.CurrentCulture = old; }
    }

    [Fact]
    public void SeatsPastLevel8UseNinthEntry()
    {
        TestGame.Reset();
        PositionData p = PositionData.Instance;
        Assert.Equal(11, p.GetSeatCount(8));
        // Level 8 gives 11 seats, while level 30, beyond the table's levels, gives 12.
        Assert.Equal(12, p.GetSeatCount(30));
        Assert.Equal(new Vector2(250, -420), p.GetTrashPosition());
    }

    [Theory]
    [InlineData("Success", true, false, 1)]
    [InlineData("LoadFail", false, true, 0)]
    [InlineData("Closed", false, false, 0)]
    public void RewardedAdAnswer(string answer, bool ok, bool loadFail, int missions)
    {
        TestGame.Reset();
        bool? gotOk = null, gotFail = null;
        string java = TestGame.CaptureOut(() => AdManager.Instance.PlayerAD(AdType.FlyBox, (a, b) => { gotOk = a; gotFail = b; }));
        Assert.Contains("ShowAds(FlyBox)", java);
        // The callback must not run until the answer arrives; PlayerAD itself only writes
        // ShowAds(FlyBox) to the output.
        Assert.Null(gotOk);
        // "Success" gives ok true, "LoadFail" gives the failure flag, and "Closed" gives neither.
        // Only a success adds one to the AD mission progress.
        GameObject.Find("AndroidManager").SendMessage("AdsCallBack", answer);
        Assert.Equal(ok, gotOk);
        Assert.Equal(loadFail, gotFail);
        Assert.Equal(missions, MissionCheckMgr.Instance.GetProgress(MissionType.AD));
    }

    [Fact]
    public void TestModeAdSucceedsAtOnce()
    {
        TestGame.Reset();
        bool old = BuildSetting.Instance.IsTestMode;
        BuildSetting.Instance.IsTestMode = true;
        try
        {
            bool got = false;
            // In test mode the callback reports success at once, no ShowAds line is written, and
            // the AD mission still counts it.
            string java = TestGame.CaptureOut(() => AdManager.Instance.PlayerAD(AdType.FlyBox, (a, b) => got = a && !b));
            Assert.True(got);
            Assert.DoesNotContain("ShowAds", java);
            Assert.Equal(1, MissionCheckMgr.Instance.GetProgress(MissionType.AD));
        }
        finally { BuildSetting.Instance.IsTestMode = old; }
    }

    [Fact]
    public void AnalyticsReachJava()
    {
        TestGame.Reset();
        string java = TestGame.CaptureOut(() => { CollectInfoEvent.SendEvent(CollectEventType.QuickBuyCar, "car", "3"); AndroidManager.Instance.Vibrate(2); });
        // The event parameters arrive in the output as a JSON object of key and value strings.
        Assert.Contains("SendEvent(QuickBuyCar, {\"car\":\"3\"})", java);
        Assert.Contains("Vibrate(2)", java);
    }

    [Theory]
    [InlineData(LanguageType.English, "The indicator shows your landing angle.\nLand inside the green area for a perfect landing!", "en")]
    [InlineData(LanguageType.Chinese, "指示器显示落地角度。\n在绿色区域内落地即为完美落地！", "cn")]
    public void LocalizeAndImageTypeFollowLanguage(LanguageType language, string text, string sprite)
    {
        TestGame.Reset();
        LanguageType old = BuildSetting.Instance.languageType;
        BuildSetting.Instance.languageType = language;
        try
        {
            GameObject label = new GameObject("label");
            TextMeshProUGUI tmp = label.AddComponent<TextMeshProUGUI>();
            label.AddComponent<Localize>().key = "Indicator/Disc";
            GameObject pic = new GameObject("pic");
            Image image = pic.AddComponent<Image>();
            ImageType type = pic.AddComponent<ImageType>();
            // The sprites are named "cn" and "en" so that the assertion can tell, by name alone,
            // which one ImageType chose for the language.
            type.ChineseSprite = new Sprite("cn");
            type.EngLishSprite = new Sprite("en");
            // Text and sprite are checked only after one EngineLoop.Frame has run on the newly
            // added components.
            EngineLoop.Frame();
            Assert.Equal(text, tmp.text);
            Assert.Equal(sprite, image.sprite.name);
        }
        finally { BuildSetting.Instance.languageType = old; }
    }
}
