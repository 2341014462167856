/*
 * Times full-screen ads during gameplay and reports how long the player stays after one. All state
 * is static, so every instance shares it. FixedUpdate recomputes the seconds since the last ad and
 * since the last tick. After an ad, it sends one stats event each time 10, 20 and 30 seconds pass,
 * labelled with City2017ADS.adType and adName. It then runs CheckAggressiveAd. Reset, which this
 * class and City2017ADS both call, restarts the clock and the tick counter and re-arms the three
 * checks.
 */
using UnityEngine;
using CnControls;

public class City2017AdManager : MonoBehaviour {
	/// <summary>
	/// The Time.time of the last Reset or Start. The time field is measured from it.
	/// </summary>
	private static float lastShowAdTime;
	private static float time;
	/// <summary>
	/// Set only by TickCounter. Until the first tick it is 0, so tickTime equals Time.time.
	/// </summary>
	private static float lastTickTime;
	private static float tickTime;
	private static int counter;
	/// <summary>
	/// After 270 seconds without an ad, one is shown even if no ticks occurred.
	/// </summary>
	private static float aggressiveAdTime = 270;
	/// <summary>
	/// This 150 second minimum applies only to the tick-triggered path.
	/// </summary>
	private static float minAggressiveAdTime = 150;

    /// <summary>
    /// Each flag makes its event fire once per ad; Reset clears them.
    /// </summary>
    private static bool adExitCheck10;
    private static bool adExitCheck20;
    private static bool adExitCheck30;
    /// <summary>
    /// Set by Reset. No code in this class clears it.
    /// </summary>
    private static bool adShowed;

    [SerializeField]
    private GameObject hud;
    /// <summary>
    /// The controls are released before an ad covers the screen, so held inputs do not stay
    /// pressed.
    /// </summary>
    [SerializeField]
    private DpadAxis speedAxisForward;
    [SerializeField]
    private DpadAxis speedAxisBackward;
    [SerializeField]
    private DpadAxis steerAxisLeft;
    [SerializeField]
    private DpadAxis steerAxisRight;
    [SerializeField]
    private SimpleButton nitroButton;
    [SerializeField]
    private SimpleButton breakButton;

    // Use this for initialization
    void Start () {
		// Because the clock starts here, the first tick ad can come at least 150 seconds after
		// Start. A new instance's Start resets the shared counters.
		lastShowAdTime = Time.time;
		tickTime = Time.time;
		time = 0;
		counter = 0;
	}

	// Update is called once per frame
	void Update () {
		
	}

	void FixedUpdate(){
		// For example, with lastShowAdTime at 100 and Time.time at 125, time is 25. That sends the
		// 10 s and 20 s events once each, but not the 30 s one.
		time = Time.time - lastShowAdTime;
		tickTime = Time.time - lastTickTime;

        if(adShowed)
        {
            if(time >10 && !adExitCheck10)
            {
                adExitCheck10 = true;
                City2017Stats.SendNewEvent("No exit after Ad 10s");
                if(City2017ADS.adType == "FullScreenAd")
                {
                    City2017Stats.SendNewEvent("No exit after Ad 10s FullScreenAd");
                    City2017Stats.SendNewEvent("No exit after Ad 10s FullScreenAd - " + City2017ADS.adName);
                }
                if (City2017ADS.adType == "FullScreenRewardedAd")
                {
                    City2017Stats.SendNewEvent("No exit after Ad 10s FullScreenRewardedAd");
                    City2017Stats.SendNewEvent("No exit after Ad 10s FullScreenRewardedAd - " + City2017ADS.adName);
                }
            }

            if (time > 20 && !adExitCheck20)
            {
                adExitCheck20 = true;
                City2017Stats.SendNewEvent("No exit after Ad 20s");
                if (City2017ADS.adType == "FullScreenAd")
                {
                    City2017Stats.SendNewEvent("No exit after Ad 20s FullScreenAd");
                    City2017Stats.SendNewEvent("No exit after Ad 20s FullScreenAd - " + City2017ADS.adName);
                }
                if (City2017ADS.adType == "FullScreenRewardedAd")
                {
                    City2017Stats.SendNewEvent("No exit after Ad 20s FullScreenRewardedAd");
                    City2017Stats.SendNewEvent("No exit after Ad 20s FullScreenRewardedAd - " + City2017ADS.adName);
                }
            }

            if (time > 30 && !adExitCheck30)
            {
                adExitCheck30 = true;
                City2017Stats.SendNewEvent("No exit after Ad 30s");
                if (City2017ADS.adType == "FullScreenAd")
                {
                    City2017Stats.SendNewEvent("No exit after Ad 30s FullScreenAd");
                    City2017Stats.SendNewEvent("No exit after Ad 30s FullScreenAd - " + City2017ADS.adName);
                }
                if (City2017ADS.adType == "FullScreenRewardedAd")
                {
                    City2017Stats.SendNewEvent("No exit after Ad 30s FullScreenRewardedAd");
                    City2017Stats.SendNewEvent("No exit after Ad 30s FullScreenRewardedAd - " + City2017ADS.adName);
                }
            }
        }

        CheckAggressiveAd();
	}

    void CheckAggressiveAd()
    {
        // Ads are considered only while the HUD is active, the car is not blocked, CarIsEmpty
        // holds and the speed is at most 110.
        if (hud.activeSelf && !City2017GameplayMenager.CarIsBlock() && City2017GameplayMenager.CarIsEmpty() && City2017Car.GetSpeed() <= 110)
        {
            // Example: with time at 160, counter at 2 and the last tick 1.5 seconds ago, a Tick ad
            // is shown. With counter at 1, control falls to the time branch, which shows an ad
            // once time reaches 270.
            if (time >= minAggressiveAdTime && (counter >= 2 && tickTime <= 2))
            {
                // When no ad is available nothing is reset, so the check repeats on every
                // FixedUpdate.
                if (City2017ADS.AdsIsAvailable())
                {
                    ShowAd("AggressiveAd Tick");
                }
            }
            else if (time >= aggressiveAdTime)
            {
                if (City2017ADS.AdsIsAvailable())
                {
                    ShowAd("AggressiveAd Time");
                }
            }
        }          
    }

    /// <summary>
    /// Releases the inputs and restarts the clock before requesting the interstitial, so the
    /// conditions are not met again on the next step.
    /// </summary>
    void ShowAd(string adN)
    {
        speedAxisForward.Release();
        speedAxisBackward.Release();
        nitroButton.Release();
        breakButton.Release();

        // The steering axes are optional; Unity's null check skips any that are unassigned.
        if(steerAxisLeft)
        steerAxisLeft.Release();
        if (steerAxisRight)
            steerAxisRight.Release();

        Reset();
        City2017ADS.ShowFullScreenAd(adN);
    }

    /// <summary>
    /// Records a tick. Two ticks, the last within 2 seconds, make the tick ad eligible after 150
    /// seconds.
    /// </summary>
    public static void TickCounter()
    {
        Debug.Log("TickCounter");
		lastTickTime = Time.time;
		counter++;
	}

	/// <summary>
	/// Also sets adShowed, which starts the 10, 20 and 30 second exit events measured from this
	/// call.
	/// </summary>
	public static void Reset()
    {
        Debug.Log("City2017AdManager Reset");
        lastShowAdTime = Time.time;
		time = 0;
		counter = 0;
        adShowed = true;
        adExitCheck10 = false;
        adExitCheck20 = false;
        adExitCheck30 = false;
    }
}
