using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The daily bonus, run from CheckBonus as the start does it, on prefs made for each day.
public class DailyBonusTests : SceneTest
{
    private readonly OpeningScene scene;

    public DailyBonusTests()
    {
        scene = new OpeningScene();
    }

    private void StoreLastRun(int daysAgo, int lastBonusDay)
    {
        // The screen shifts every date by 11 days.
        DateTime last = DateTime.Now.AddDays(11 - daysAgo);
        PlayerPrefs.SetInt("LastRunDay", last.Day);
        PlayerPrefs.SetInt("LastRunMonth", last.Month);
        PlayerPrefs.SetInt("LastRunYear", last.Year);
        PlayerPrefs.SetInt("LastBonusDay", lastBonusDay);
    }

    private Color DayColor(int day)
    {
        return ((GameObject[])Get(scene.dailyBonus, "dayCaption"))[day].GetComponent<Text>().color;
    }

    [Theory]
    [InlineData(-1, 0, 0, 100f)] // first run: day 1
    [InlineData(1, 0, 1, 200f)]  // the next day: the following day
    [InlineData(1, 4, 0, 100f)]  // after day 5 the streak wraps to day 1
    [InlineData(3, 2, 0, 100f)]  // a gap of two or more days starts again at day 1
    public void LightsTheDayAndHidePaysItThenOpensTheStartScreen(int daysAgo, int lastBonusDay, int litDay, float pay)
    {
        if (daysAgo >= 0)
            StoreLastRun(daysAgo, lastBonusDay);
        Player.Step();
        scene.dailyBonus.CheckBonus();
        Run(8f);

        for (int day = 0; day < 5; day++)
            Assert.Equal(day == litDay ? Color.white : Color.gray, DayColor(day));
        Assert.Equal(litDay, PlayerPrefs.GetInt("LastBonusDay"));
        Assert.Equal(0f, City2017DataStore.GetWallet());

        scene.dailyBonus.Hide();
        Run(1.5f);
        Assert.Equal(pay, City2017DataStore.GetWallet());
        Assert.True(scene.start.gameObject.activeSelf);
        Assert.False(scene.dailyBonus);
        Assert.Equal("$ " + pay, scene.start.GetComponentInChildren<Text>().text);
    }

    [Fact]
    public void ASecondRunOnTheSameDayPaysNothingAndGoesStraightToTheStartScreen()
    {
        StoreLastRun(0, 2);
        Player.Step();
        scene.dailyBonus.CheckBonus();
        Run(3f);

        Assert.True(scene.start.gameObject.activeSelf);
        Assert.False(scene.dailyBonus);
        Assert.Equal(0f, City2017DataStore.GetWallet());
        Assert.Equal(2, PlayerPrefs.GetInt("LastBonusDay"));
        Assert.Contains("Stats: Screen - DailyBonus - ShowNextScreen", log);
    }
}
