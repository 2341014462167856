/*
 * Builds each HUD widget from bare UI objects with its fields set by name, then plays frames or
 * game time and reads the visible state back.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The HUD widgets, made and stepped as the scene would.
public class HudWidgetTests : SceneTest
{
    /// <summary>
    /// Children are named "0" to count-1, so a digit's name is the digit it shows.
    /// </summary>
    private static GameObject[] Objects(int count, Transform parent)
    {
        return Enumerable.Range(0, count).Select(i => UI(i.ToString(), parent)).ToArray();
    }

    [Fact]
    public void DigitDisplayShowsTheLastThreeDigits()
    {
        GameObject root = UI("Display");
        var places = Enumerable.Range(0, 3).Select(i => Make<City2017HUDDigit>("Digit" + i, "digits", Objects(10, root.transform))).ToArray();
        var display = Set(root.AddComponent<City2017HUDDigitDisplay>(), "digits", places, "count", 3);
        // Reversed so the last place reads first: places[0] is the units digit.
        string Shown() => string.Concat(places.Reverse().Select(p => ((GameObject[])Get(p, "digits")).Single(d => d.activeSelf).name));
        Player.Step();
        Assert.Equal("000", Shown());
        // 1234 keeps only 234 in three places; 7 is padded to 007.
        display.SetValue(1234);
        Assert.Equal("234", Shown());
        display.SetValue(7);
        Assert.Equal("007", Shown());
    }

    [Fact]
    public void CarStatBarFillsAndFades()
    {
        Image icon = Picture("Icon"), progress = Picture("Progress"), back = Picture("Back");
        var bar = Make<City2017HudCarStatBar>("Bar", "iconImage", icon, "progressImage", progress, "backImage", back);
        bar.SetProgress(0.25f, 0.5f, 0.5f);
        // The fill is at 1 by 0.45 s and settles at the 0.25 target by 1.05 s.
        Run(0.45f);
        Assert.Equal(1f, progress.fillAmount);
        Run(0.6f);
        Assert.Equal(0.25f, progress.fillAmount);
        // Hide and Show fade icon, fill and back together, to alpha 0 and then 1, within 0.6 s.
        bar.Hide(0.5f, 0f);
        Run(0.6f);
        Assert.All(new[] { icon, progress, back }, i => Assert.Equal(0f, i.color.a));
        bar.Show(0.5f, 0f);
        Run(0.6f);
        Assert.All(new[] { icon, progress, back }, i => Assert.Equal(1f, i.color.a));
    }

    [Fact]
    public void CounterCountsItsTextFromStartToTarget()
    {
        Text text = Label("Counter");
        GUICounter counter = text.gameObject.AddComponent<GUICounter>();
        counter.format = "0";
        counter.SetData(100f, 300f, 2f, 1f);
        // The checks fit a 1 s delay and a 2 s count: blank at 1 s, halfway (200) at 2 s, done by
        // 3.5 s.
        Run(1f);
        Assert.Equal("", text.text);
        Run(1f);
        Assert.Equal("200", text.text);
        Run(1.5f);
        Assert.Equal("300", text.text);
    }

    [Fact]
    public void MoveEasesToItsTargetWithOvershoot()
    {
        GUIMove move = UI("Panel").AddComponent<GUIMove>();
        move.SetData(new Vector2(0f, 500f), new Vector2(100f, 0f), 1f, 0.5f);
        Assert.Equal(new Vector3(0f, 500f, 0f), move.transform.position);
        float lowest = 500f;
        for (int i = 0; i < 100; i++)
        {
            Player.Step();
            lowest = Mathf.Min(lowest, move.transform.position.y);
        }
        // The move overshoots about 50 below its target y of 0 before settling exactly on (100, 0)
        // within 100 frames.
        Assert.InRange(lowest, -60f, -40f);
        Assert.Equal(new Vector3(100f, 0f, 0f), move.transform.position);
    }

    [Fact]
    public void ImageAnimatorCyclesItsImages()
    {
        GameObject root = UI("Animator");
        GameObject[] images = Objects(3, root.transform);
        Set(root.AddComponent<City2017ImageAnimator>(), "images", images);
        int Shown() => System.Array.FindIndex(images, i => i.activeSelf);
        images[1].SetActive(false);
        images[2].SetActive(false);
        // Image 0 starts shown, yet the first frame already shows image 1; every 0.1 s after, the
        // next one shows, wrapping from 2 to 0.
        Player.Step();
        Assert.Equal(1, Shown());
        Assert.Equal(new[] { 2, 0, 1, 2 }, Enumerable.Range(0, 4).Select(_ => { Run(0.1f); return Shown(); }).ToArray());
    }
}
