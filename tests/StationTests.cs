using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The GUI controller's screens: keypad, fuel station, car service, fare summary, assistance.
public class StationTests : OpeningTest
{
    private void Key(KeyCode key)
    {
        Input.PressKey(key);
        Player.Step();
    }

    private static string Digits(City2017HUDDigitDisplay display)
    {
        string shown = "";
        foreach (City2017HUDDigit digit in (City2017HUDDigit[])Get(display, "digits"))
            foreach (GameObject d in (GameObject[])Get(digit, "digits"))
                if (d.activeSelf)
                    shown = d.name + shown;
        return shown;
    }

    // Keypad 1 to 4, ShowService, StartFare and HideSummary.
    [Fact]
    public void KeypadAndControllerOpenTheirScreens()
    {
        Begin();
        GameObject fareView = Obj(scene.phone, "fareView");
        scene.guiController.StartFare(60f, 200f, 50f);
        Assert.True(fareView.activeSelf);
        Key(KeyCode.Keypad1);
        Run(5.9f);
        Assert.False(scene.summary.gameObject.activeSelf);
        Run(7f);
        Assert.True(scene.summary.gameObject.activeSelf);
        Assert.Equal("$200", Label(scene.summary, "earnedText"));
        Assert.Equal("$45", Label(scene.summary, "tipText"));
        Assert.Equal("$53", Label(scene.summary, "extraText"));
        Assert.Equal("$298", Label(scene.summary, "totalText"));
        scene.guiController.HideSummary();
        Assert.False(scene.summary.gameObject.activeSelf);
        Assert.False(fareView.activeSelf);
        Assert.True(Obj(scene.phone, "normalView").activeSelf);

        Key(KeyCode.Keypad2);
        Run(0.4f);
        Assert.False(scene.fuel.gameObject.activeSelf);
        Run(0.2f);
        Assert.True(scene.fuel.gameObject.activeSelf);
        Key(KeyCode.Keypad3);
        Assert.True(scene.assistance.gameObject.activeSelf);
        Assert.Equal("-$1,000", Label(scene.assistance, "priceText"));
        Key(KeyCode.Keypad4);
        Assert.True(scene.failTicket.GetComponent<Canvas>().enabled);
        scene.guiController.ShowService();
        Run(1.9f);
        Assert.False(scene.service.gameObject.activeSelf);
        Run(0.2f);
        Assert.True(scene.service.gameObject.activeSelf);
    }

    // Pumping bills whole units at 5 each; PayClick shows the bill, ClickPay takes it.
    [Fact]
    public void FuelPumpsUntilStoppedThenPays()
    {
        Begin();
        City2017CarSettings.SetFuelPercent(0.5f);
        scene.guiController.ShowFuel(false);
        scene.fuel.StartFuel();
        Assert.True(Obj(scene.fuel, "panelPayButton").activeSelf);
        Assert.False(Obj(scene.fuel, "panelExitButton").activeSelf);
        Run(2f);
        scene.fuel.StopFuel();
        Run(1f);
        Assert.Equal(58.425f, City2017CarSettings.GetFuel(), 2);
        Assert.Equal("008", Digits((City2017HUDDigitDisplay)Get(scene.fuel, "fuelDisplay")));
        Assert.Equal("040", Digits((City2017HUDDigitDisplay)Get(scene.fuel, "moneyDisplay")));
        scene.fuel.PayClick();
        Assert.False(Obj(scene.fuel, "panel").activeSelf);
        Assert.Equal("-$40", Label(scene.fuel, "priceText"));
        Run(2f);
        scene.fuel.ClickPay();
        Assert.Equal(60f, City2017DataStore.GetWallet());
        Assert.Equal(0.58425f, PlayerPrefs.GetFloat("Fuel"), 4);
        Assert.False(scene.fuel.gameObject.activeSelf);
    }

    // The tank fills up and stops; a tap on the full tank only plays the end sound; ExitClick
    // before pumping leaves without paying, the banner back in place; with an ad the fuel is free.
    [Theory]
    [InlineData(0.9f, false, 10, 50f, 50f)]
    [InlineData(0.9f, true, 10, 50f, 100f)]
    [InlineData(0.5f, false, 0, 0f, 100f)]
    public void FuelStopsAtAFullTankExitsOrIsFreeWithAnAd(float start, bool ad, int units, float bill, float wallet)
    {
        Begin(ad);
        City2017CarSettings.SetFuelPercent(start);
        City2017CarSettings.SetCarStatus(CarStatus.Pause);
        Vector3 banner = Obj(scene.fuel, "bottomBanner").transform.position;
        scene.guiController.ShowFuel(false);
        if (units == 0)
        {
            scene.fuel.ExitClick();
            Assert.False(Obj(scene.fuel, "panel").activeSelf);
            Assert.Equal(banner, Obj(scene.fuel, "bottomBanner").transform.position);
        }
        else
        {
            scene.fuel.StartFuel();
            Run(5f);
            scene.fuel.StartFuel();
            Assert.True(((AudioSource)Get(scene.sound, "fuelEndSound")).isPlaying);
            Assert.False(((AudioSource)Get(scene.sound, "fuelPumpSound")).isPlaying);
            scene.fuel.PayClick();
            Assert.Equal("-$" + bill, Label(scene.fuel, "priceText"));
            Run(3f);
            Assert.Equal(ad, Obj(scene.fuel, "rightPanel").activeSelf);
            if (ad)
                scene.fuel.ExtraClick();
            else
                scene.fuel.ClickPay();
            Assert.False(scene.fuel.gameObject.activeSelf);
            Assert.Equal(1f, PlayerPrefs.GetFloat("Fuel"));
        }
        Assert.Equal(start * 100f + units, City2017CarSettings.GetFuel(), 3);
        Assert.Equal(wallet, City2017DataStore.GetWallet());
        Assert.Equal(CarStatus.Run, City2017CarSettings.GetCarStatus());
    }

    // The repair costs 5 a missing point, at least 50; paying, leaving or an ad; a wallet
    // short of the bill gets the no-money panel and no repair.
    [Theory]
    [InlineData(0.5f, "PayClick", false, 250f, 50f, 200f)]
    [InlineData(0.7f, "PayClick", false, 150f, 100f, 50f)]
    [InlineData(0.95f, "PayClick", false, 50f, 100f, 150f)]
    [InlineData(0.7f, "ExitClick", false, 150f, 70f, 200f)]
    [InlineData(0.7f, "ExtraClick", true, 150f, 100f, 200f)]
    public void ServicePricesTheRepairAndPaysLeavesOrRepairsFree(float condition, string click, bool ad, float price, float after, float wallet)
    {
        Begin(ad, 200f);
        City2017CarSettings.SetConditionPercent(condition);
        City2017CarSettings.SetCarStatus(CarStatus.Pause);
        scene.guiController.ShowService(false);
        Assert.Equal("-$" + price, Label(scene.service, "priceText"));
        Run(3f);
        Assert.True(Obj(scene.service, "closeButton").activeSelf);
        Assert.Equal(ad, Obj(scene.service, "rightPanel").activeSelf);
        scene.service.SendMessage(click);
        Assert.Equal(after, City2017CarSettings.GetCondition(), 3);
        Assert.Equal(wallet, City2017DataStore.GetWallet());
        Assert.Equal(price > 200f, Obj(scene.service, "panel").activeSelf);
        Run(2.6f);
        Assert.Equal(price > 200f, scene.service.gameObject.activeSelf);
        if (price > 200f)
            return;
        Assert.Equal(CarStatus.Run, City2017CarSettings.GetCarStatus());
        Assert.True(((GameObject)Get(scene.gameCore, "phone3d")).activeSelf);
    }

    // The counters count up; NormalClick pays the total, ExtraClick with an ad the total
    // times the multiplier; both end the ride.
    [Theory]
    [InlineData(false, 410f)]
    [InlineData(true, 1650f)]
    public void SummaryCountsUpAndPaysTheRide(bool ad, float wallet)
    {
        Begin(ad);
        scene.guiController.StartFare(60f, 200f, 50f);
        scene.guiController.ShowSummary(false);
        Text total = (Text)Get(scene.summary, "totalText");
        Run(3.5f);
        Assert.InRange(float.Parse(total.text.Substring(1)), 1f, 298f);
        Run(8f);
        Assert.Equal("$200", Label(scene.summary, "earnedText"));
        Assert.Equal("$50", Label(scene.summary, "tipText"));
        Assert.Equal("$60", Label(scene.summary, "extraText"));
        Assert.Equal("$310", total.text);
        Assert.Equal(ad ? "$1,550" : "$0", Label(scene.summary, "mTotalText"));
        Assert.Equal(ad, Obj(scene.summary, "rightPanel").activeSelf);
        if (ad)
            scene.summary.ExtraClick();
        else
            scene.summary.NormalClick();
        Assert.Equal(wallet, City2017DataStore.GetWallet());
        Assert.False(scene.summary.gameObject.activeSelf);
        Assert.True(Obj(scene.phone, "normalView").activeSelf);
    }
}
