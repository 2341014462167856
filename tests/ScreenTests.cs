/*
 * Drives the opening scene's screens one test at a time. OpeningTest builds a fresh OpeningScene
 * per test and gives helpers that read a screen's fields by name. ScreenTests calls each screen's
 * public methods, runs game time and checks labels, active objects, stored settings and log lines.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The opening scene's screens, run from the scene's own objects; Begin plays the first frame
// (the Starts), in the editor's play mode (ads available) when asked.
public abstract class OpeningTest : SceneTest
{
    protected readonly OpeningScene scene;

    protected OpeningTest()
    {
        scene = new OpeningScene();
    }

    protected static void Begin(bool editor = false, float wallet = 100f)
    {
        Application.isEditor = editor;
        Player.Step();
        // The wallet is added after the first frame; the default 100 is what the "$ 100" labels
        // and the sums below expect.
        City2017DataStore.AddMoney(wallet);
    }

    protected static GameObject Obj(object screen, string field)
    {
        return (GameObject)Get(screen, field);
    }

    protected static string Label(object screen, string field)
    {
        object o = Get(screen, field);
        // A label field may hold the Text itself or a GameObject carrying one.
        return (o is GameObject go ? go.GetComponent<Text>() : (Text)o).text;
    }

    protected int Count(string line)
    {
        return log.Count(l => l == line);
    }
}

public class ScreenTests : OpeningTest
{
    // The start screen offers the bonus only with an ad; a second StartGame press is ignored.
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void StartScreenShowsTheWalletAndStartGameOpensTheSteeringSelectOnce(bool ad)
    {
        // The flag is also the editor switch, so ad is true only where ads are available.
        Begin(ad);
        scene.start.gameObject.SetActive(true);
        scene.start.Show();
        // After 7 s the screen has finished showing: play button at full scale, bonus shown only
        // with ads.
        Run(7f);
        Assert.Equal("$ 100", Label(scene.start, "walletLabel"));
        Assert.Equal(ad, Obj(scene.start, "bonus").activeSelf);
        Assert.Equal(Vector3.one, Obj(scene.start, "playButton").transform.localScale);
        scene.start.ShowBonusAds();
        // The bonus ad adds 500 only when an ad is available: 100 becomes 600.
        Assert.Equal(ad ? 600f : 100f, City2017DataStore.GetWallet());
        Assert.Equal(ad ? "$ 600" : "$ 100", Label(scene.start, "walletLabel"));
        scene.start.GoToGooglePlay();
        Assert.Contains("OpenURL market://details?id=com.city2017.parking", log);

        // A second press 0.3 s into the first is ignored: the button is still mid-shrink, one
        // stats line logs, and by 0.6 s the start screen is destroyed and the steering select
        // shown.
        scene.start.StartGame();
        Run(0.3f);
        scene.start.StartGame();
        Assert.InRange(Obj(scene.start, "playButton").transform.localScale.x, 0.1f, 0.9f);
        Run(0.3f);
        Assert.Equal(1, Count("Stats: Screen - Start - StartButton - Press"));
        Assert.False(scene.start);
        Assert.True(scene.steeringSelect.gameObject.activeSelf);
    }

    // The choice is stored and the HUD opens with it; the wheel is used by HUD_SteerWheel.
    [Theory]
    [InlineData(City2017UserSteeringType.Wheel, 0)]
    [InlineData(City2017UserSteeringType.ACCELERATOR, 1)]
    public void SteeringSelectStoresTheChoiceAndOpensTheHud(City2017UserSteeringType type, int steering)
    {
        Begin();
        scene.steeringSelect.Show();
        // Both button groups start off screen at -630 and 512 and slide to 0 within 1.1 s.
        Transform left = Obj(scene.hud, "leftButtons").transform, right = Obj(scene.hud, "rightButtons").transform;
        if (type == City2017UserSteeringType.Wheel)
            scene.steeringSelect.SelectWheel();
        else
            scene.steeringSelect.SelectAccelerator();
        // GameSettings.STEERING_TYPE mirrors the choice as 0 for the wheel and 1 for the
        // accelerator.
        Assert.Equal(type, City2017UserSettings.GetSterringType());
        Assert.Equal(steering, GameSettings.STEERING_TYPE);
        Assert.False(scene.steeringSelect.gameObject.activeSelf);
        Assert.True(scene.hud.gameObject.activeSelf);
        Assert.Equal(new Vector3(-630f, 0f, 0f), left.localPosition);
        Assert.Equal(new Vector3(512f, 0f, 0f), right.localPosition);
        // The left and right buttons show only for the accelerator, the wheel only for itself.
        Assert.Equal(steering == 1, Obj(scene.hud, "leftButton").activeSelf);
        Assert.Equal(steering == 1, Obj(scene.hud, "rightButton").activeSelf);
        Assert.Equal(steering == 0, scene.wheel.gameObject.activeSelf);
        Run(1.1f);
        Assert.Equal(Vector3.zero, left.localPosition);
        Assert.Equal(Vector3.zero, right.localPosition);
        if (steering == 0)
        {
            // A drag on the wheel from its right side to its bottom turns it.
            Input.mousePosition = new Vector3(490f, 290f, 0f);
            // The held mouse moves over two frames, enough for the wheel to report a nonzero
            // angle.
            Input.SetMouseButton(0, true);
            Player.Step();
            Input.mousePosition = new Vector3(290f, 90f, 0f);
            Player.Step();
            Assert.NotEqual(0f, HUD_SteerWheel.GetAngle());
        }
    }

    // The limiter toggles its sprite and stats; the buttons come back after the wheel.
    [Fact]
    public void HudSpeedLimitToggles()
    {
        Begin();
        scene.hud.Show(City2017UserSteeringType.Wheel);
        scene.hud.Show(City2017UserSteeringType.ACCELERATOR);
        Assert.True(Obj(scene.hud, "leftButton").activeSelf && Obj(scene.hud, "rightButton").activeSelf && !scene.wheel.gameObject.activeSelf);
        var limit = (Image)Get(scene.hud, "speedLimit");
        // The limiter starts on; each click flips the setting and the sprite and logs the new
        // state.
        Assert.Same(Get(scene.hud, "speedLimitOn"), limit.sprite);
        scene.hud.SpeedLimitClick();
        Assert.False(City2017CarSettings.IsSpeedLimit());
        Assert.Same(Get(scene.hud, "speedLimitOff"), limit.sprite);
        Assert.Contains("Stats: HUD - SpeedLimit - Off", log);
        scene.hud.SpeedLimitClick();
        Assert.True(City2017CarSettings.IsSpeedLimit());
        Assert.Same(Get(scene.hud, "speedLimitOn"), limit.sprite);
        // Two On lines: one from the second click and one logged before the first.
        Assert.Equal(2, Count("Stats: HUD - SpeedLimit - On"));
    }

    // The ticket shows after 1 s, ignores a second one while it shows and frees itself.
    [Fact]
    public void TicketShowsOneAtATimeAndFreesItself()
    {
        Begin();
        scene.hud.Show(City2017UserSteeringType.ACCELERATOR);
        Player.Step();
        Canvas canvas = scene.ticket.GetComponent<Canvas>();
        Assert.False(canvas.enabled);
        // The ticket is still hidden at 0.9 s and shown by 1.1 s; the ACCIDENT ticket sent then is
        // dropped, so SPEEDING and -$100 stay.
        scene.ticket.ShowTicket(100f, "SPEEDING");
        Run(0.9f);
        Assert.False(canvas.enabled);
        Run(0.2f);
        scene.ticket.ShowTicket(200f, "ACCIDENT");
        Assert.True(canvas.enabled);
        Assert.Equal("-$100", Label(scene.ticket, "priceText"));
        Assert.Equal("SPEEDING", Label(scene.ticket, "ticketText"));
        Run(1f);
        // The ticket's text is fully opaque 2.1 s in; the canvas is still on at 5.1 s and off by
        // 5.4 s.
        Assert.Equal(1f, ((Text)Get(scene.ticket, "ticketText")).canvasRenderer.GetAlpha());
        Run(3f);
        Assert.True(canvas.enabled);
        Run(0.3f);
        Assert.False(canvas.enabled);
        // Hiding leaves the old price text until a later ticket replaces it 1.1 s after being
        // sent.
        Assert.Equal("-$100", Label(scene.ticket, "priceText"));
        scene.ticket.ShowTicket(200f, "ACCIDENT");
        Run(1.1f);
        Assert.Equal("-$200", Label(scene.ticket, "priceText"));
    }

    // Text and icon per fail type; the canvas turns off about 4.25 s later.
    [Theory]
    [InlineData(City2017FailType.Damaged, "CAR DEMAGED", "damagedIcon")]
    [InlineData(City2017FailType.Gas, "OUT OF GAS", "gasIcon")]
    [InlineData(City2017FailType.Time, "OUT OF TIME", "timeIcon")]
    public void FailTicketShowsItsTypeAndHides(City2017FailType type, string text, string icon)
    {
        Begin();
        Canvas canvas = scene.failTicket.GetComponent<Canvas>();
        Assert.False(canvas.enabled);
        scene.failTicket.ShowTicket(type);
        // Unlike the speeding ticket, this one shows at once; it hides between 4.1 and 4.4 s.
        Assert.True(canvas.enabled);
        Assert.Equal(text, Label(scene.failTicket, "ticketText"));
        // The icon is the sprite held by the case's field, put on bonusButtonImage.
        Assert.Same(Get(scene.failTicket, icon), ((Image)Get(scene.failTicket, "bonusButtonImage")).sprite);
        Run(4.1f);
        Assert.True(canvas.enabled);
        Run(0.3f);
        Assert.False(canvas.enabled);
    }

    // The pause screen with the wallet and banner, its banner link, Hide.
    [Fact]
    public void PauseShowsTheWalletAndBannerAndHides()
    {
        Begin();
        Vector3 banner = Obj(scene.pause, "bottomBanner").transform.position;
        // 100 from Begin plus 150 makes the "$ 250" label.
        City2017DataStore.AddMoney(150f);
        scene.pause.Show();
        Assert.True(scene.pause.gameObject.activeSelf);
        Assert.Equal("$ 250", Label(scene.pause, "walletLabel"));
        // Show leaves the bottom banner where it was.
        Assert.Equal(banner, Obj(scene.pause, "bottomBanner").transform.position);
        Assert.Same(City2017SelfAds.GetBottomBannerSprite(), Obj(scene.pause, "bottomBanner").GetComponent<Image>().sprite);
        scene.pause.GoToGooglePlay();
        Assert.Contains("OpenURL market://details?id=com.city2017.parking", log);
        scene.pause.Hide();
        Assert.False(scene.pause.gameObject.activeSelf);
    }

    // The money control adds, spends and resets the wallet; its buttons toggle.
    [Fact]
    public void MoneyControlChangesTheWalletAndTogglesItsButtons()
    {
        Begin();
        GameObject buttons = Obj(scene.moneyControl, "buttons");
        // The buttons start hidden and each ShowHideButtons call flips them.
        Assert.False(buttons.activeSelf);
        scene.moneyControl.ShowHideButtons();
        Assert.True(buttons.activeSelf);
        scene.moneyControl.ShowHideButtons();
        Assert.False(buttons.activeSelf);
        // 100 + 500 - 150 = 450; the reset empties the wallet to 0.
        scene.moneyControl.AddMoney(500f);
        scene.moneyControl.SpendMoney(150f);
        Assert.Equal(450f, City2017DataStore.GetWallet());
        scene.moneyControl.ResetMoney();
        Assert.Equal(0f, City2017DataStore.GetWallet());
    }
}
