/*
 * Drives the ad components in the scene harness: each test makes only what it needs with Make,
 * plays frames with Player.Step or game time with Run, and judges the result mostly by exact lines
 * in the shared log, such as the "Stats:" lines, plus fields read back with Get.
 * Application.isEditor is set before the first frame because, as these tests show, ads are
 * available only in the editor. A change to any logged text breaks the counts.
 */
using System.Linq;
using CnControls;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The ads facade, the ad timing, the corner banner and the corner bonus.
public class AdsTests : SceneTest
{
    /// <summary>
    /// Set by MakeAdManager; the gas axis starts at 1 and nitro starts pressed, so a test can see
    /// an ad release both inputs.
    /// </summary>
    private GameObject hud;
    private DpadAxis gas;
    private SimpleButton nitro;

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void InTheEditorAdsAreAvailableAndRewardedAtOnceInAPlayerBuildNoAdIsAvailable(bool editor)
    {
        Application.isEditor = editor;
        Make<City2017ADS>("ADS");
        Player.Step();
        // The handlers log "start" and "complete", so the asserts below can tell which static ad
        // events fired.
        City2017ADS.RewardedAdsStartShow += () => Debug.Log("start");
        City2017ADS.RewardedAdComplete += () => Debug.Log("complete");

        City2017ADS.ShowFullScreenAd("Pause");
        Assert.Equal("FullScreenAd", City2017ADS.adType);
        City2017ADS.ShowFullScreenRewardedAd("Fuel");
        Assert.Equal("Fuel", City2017ADS.adName);
        Assert.Equal("FullScreenRewardedAd", City2017ADS.adType);
        Assert.True(Logged("Stats: ShowFullScreenAd - Pause") && Logged("Stats: ShowFullScreenRewardedAd - Fuel") && Logged("start"));
        // In the editor both ads count as available and the rewarded one completes at once; in a
        // player build neither does, so "complete" never logs and no reset line appears (two in
        // the editor, one per ad).
        Assert.Equal(editor, City2017ADS.AdsIsAvailable() && City2017ADS.AdsRewardedIsAvailable());
        Assert.Equal(editor, Logged("complete"));
        Assert.Equal(editor ? 2 : 0, log.Count(l => l == "City2017AdManager Reset"));
    }

    // The steering axes are left unassigned: the code checks for them.
    private void MakeAdManager(bool editor)
    {
        Application.isEditor = editor;
        Make<City2017ADS>("ADS");
        hud = new GameObject("HUD");
        gas = Make<DpadAxis>("Gas", "Value", 1f);
        nitro = Make<SimpleButton>("Nitro", "IsPressed", true);
        Make<City2017AdManager>("AdManager", "hud", hud, "speedAxisForward", gas, "speedAxisBackward", Make<DpadAxis>("Reverse"),
            "nitroButton", nitro, "breakButton", Make<SimpleButton>("Brake"));
    }

    /// <summary>
    /// Counts the aggressive ads logged with the given cause, "Tick" or "Time".
    /// </summary>
    private int Ads(string kind)
    {
        return log.Count(l => l == "Stats: ShowFullScreenAd - AggressiveAd " + kind);
    }

    [Fact]
    public void AnAdShowsAfterTwoTicksFrom150sOrAfter270sWithItsExitEvents()
    {
        MakeAdManager(true);
        // Worked timing: after 149 s and two ticks no ad has shown by 149.5 s, but one shows by
        // 150.5 s and zeroes the gas and releases nitro.
        Run(149f);
        City2017AdManager.TickCounter();
        City2017AdManager.TickCounter();
        Run(0.5f);
        Assert.Equal(0, Ads("Tick"));
        Run(1f);
        Assert.Equal(1, Ads("Tick"));
        Assert.Equal(0f, gas.Value);
        Assert.False(nitro.IsPressed);

        // Staying in the ad for 35 s logs each no-exit stat once, at 10, 20 and 30 s.
        Run(35f);
        foreach (int s in new[] { 10, 20, 30 })
            Assert.Equal(1, log.Count(l => l == "Stats: No exit after Ad " + s + "s FullScreenAd - AggressiveAd Tick"));
        // A single tick about 266 s after the first ad brings no tick ad; 5 s later, past 270 s,
        // the time ad shows.
        Run(230f);
        City2017AdManager.TickCounter();
        Run(1f);
        Assert.Equal(1, Ads("Tick"));
        Assert.Equal(0, Ads("Time"));
        Run(5f);
        Assert.Equal(1, Ads("Time"));
        Assert.Empty(Exceptions());
    }

    [Theory]
    [InlineData(false, 0f, true)] // HUD down
    [InlineData(true, 40f, true)] // 144 km/h
    [InlineData(true, 0f, false)] // a player build: no ad available
    public void NoAdShowsWhileTheHudIsDownTheCarIsFastOrNoAdIsAvailable(bool hudUp, float speed, bool editor)
    {
        MakeAdManager(editor);
        hud.SetActive(hudUp);
        var car = new GameObject("Car");
        car.AddComponent<Rigidbody>().velocity = new Vector3(0f, 0f, speed);
        car.AddComponent<VehicleControl>();
        Make<City2017TrafficManager>("Traffic", "playerCar", car);
        // Runs 280 s, past the 270 s limit, yet no ad is logged and the gas stays at 1.
        Run(280f);
        Assert.DoesNotContain(log, l => l.StartsWith("Stats: ShowFullScreenAd"));
        Assert.Equal(1f, gas.Value);
    }

    [Fact]
    public void TheCornerBannerFillsStaysEmptiesAndAClickWhileShownOpensItsLink()
    {
        Make<City2017SelfAds>("SelfAds", "staticCornerBannerGameName", "com.city2017.truck", "staticCornerBannerCodeName", "Truck");
        Image image = Picture("Banner");
        var banner = Make<City2017AdsCornerBanner>("CornerBanner", "bannerButtonImage", image, "displayTime", 3f, "displayDelay", 1f);
        Player.Step();
        // Pressed before the banner has ever filled, the click must open nothing.
        banner.GoToGooglePlay(); // not filled yet: ignored
        for (int i = 0; i < 2; i++)
        {
            // With a 1 s delay and 3 s display the banner is full 1.6 s after Show and empty 5.1 s
            // after it, the same on the second pass.
            banner.Show();
            Run(1.6f);
            Assert.Equal(1f, image.fillAmount);
            Run(3.5f);
            Assert.Equal(0f, image.fillAmount);
        }
        Assert.Equal(2, log.Count(l => l == "Stats: CornerBanner - Show"));
        Assert.DoesNotContain(log, l => l.StartsWith("OpenURL"));

        banner.Show();
        Run(2f);
        // Two clicks while shown open the store link once and empty the banner within 0.1 s.
        banner.GoToGooglePlay();
        banner.GoToGooglePlay();
        Run(0.1f);
        Assert.Equal(0f, image.fillAmount);
        Assert.Equal(1, log.Count(l => l == "OpenURL market://details?id=com.city2017.truck"));
        Assert.True(Logged("Stats: CornerBanner - Press: Truck"));
        Assert.Empty(Exceptions());
    }

    private City2017GUIBonus MakeBonus(Sprite[] icons)
    {
        return Make<City2017GUIBonus>("Bonus", "bonusBackImage", Picture("Back"), "bonusButtonImage", Picture("Button"),
            "bonusExtraImage", Picture("Extra"), "bonusPercentImage", Picture("Percent"), "bonusExtraBackImage", Picture("ExtraBack"), "icons", icons);
    }

    [Theory]
    [InlineData(0.2f, 0.2f, 1, "Fuel")]
    [InlineData(1f, 0.2f, 0, "Health")]
    [InlineData(1f, 1f, 2, "Cash")]
    public void TheCornerBonusOffersWhatTheCarLacksCountsDownAndHides(float fuel, float condition, int icon, string type)
    {
        Application.isEditor = true;
        Make<City2017ADS>("ADS");
        var icons = new[] { OpeningScene.Blank(), OpeningScene.Blank(), OpeningScene.Blank() };
        City2017GUIBonus bonus = MakeBonus(icons);
        Image back = (Image)Get(bonus, "bonusBackImage"), percent = (Image)Get(bonus, "bonusPercentImage");
        // Fuel and condition both at 0.2 give Fuel, so fuel wins over repair; full fuel with low
        // condition gives Health; both full give Cash, the kind asked for.
        City2017CarSettings.SetFuelPercent(fuel);
        City2017CarSettings.SetConditionPercent(condition);
        Player.Step();

        Assert.True(bonus.ShowBonus(BonusType.Cash));
        Assert.Same(icons[icon], ((Image)Get(bonus, "bonusExtraImage")).sprite);
        Assert.Equal(type, bonus.GetBonusType().ToString());
        Assert.True(Logged("Stats: CornerBonus - Ad - Available") && Logged("Stats: CornerBonus - Show - " + type));
        // After 13 s the countdown fill is near 0.2 and the bonus still shows; by 19 s the fill is
        // 0 and the back image is hidden.
        Run(13f);
        Assert.InRange(percent.fillAmount, 0.1f, 0.3f);
        Assert.True(back.enabled);
        Run(6f);
        Assert.Equal(0f, percent.fillAmount);
        Assert.False(back.enabled);
        Assert.Empty(Exceptions());
    }

    [Fact]
    public void WithNoAdTheCornerBonusIsRefused()
    {
        // Without Application.isEditor set to true no ad is available, so ShowBonus returns false
        // and no corner bonus stat is logged even after 3 s.
        Make<City2017ADS>("ADS");
        City2017GUIBonus bonus = MakeBonus(new Sprite[3]);
        Player.Step();
        Assert.False(bonus.ShowBonus(BonusType.Cash));
        Run(3f);
        Assert.DoesNotContain(log, l => l.StartsWith("Stats: CornerBonus"));
        Assert.Empty(Exceptions());
    }
}
