/*
 * Wraps the Heyzap SDK for interstitial and rewarded ads through static methods and events. Start
 * switches to test mode in the editor; on a device it starts the SDK and registers listeners. The
 * rewarded listener turns result states into the RewardedAdComplete and RewardedAdInComplete
 * events. Each show request records adName and adType, sends stats events, restarts
 * City2017AdManager's clock through Reset, and then shows the ad if one is available.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Heyzap;
using UnityEngine;

public class City2017ADS : MonoBehaviour {
	/// <summary>
	/// This is true only when running in the editor. In that mode the availability checks report
	/// true and rewarded requests report completion without showing anything.
	/// </summary>
	private static bool isTest = false;
	/// <summary>
	/// The last requested ad code name and type, "FullScreenAd" or "FullScreenRewardedAd".
	/// City2017AdManager reads both to label its "No exit" stats events.
	/// </summary>
	public static string adName = string.Empty;
	public static string adType = string.Empty;
	private static City2017ADS INSTANCE;
	public delegate void adsDelegate();
	/// <summary>
	/// Raised on every rewarded request before availability is checked, so listeners get it even
	/// when no ad ends up showing.
	/// </summary>
	public static event adsDelegate RewardedAdsStartShow;
	public static event adsDelegate RewardedAdComplete;
	public static event adsDelegate RewardedAdInComplete;
	private static HeyzapAds.NetworkCallbackListener networkListener;
	private static HZInterstitialAd.AdDisplayListener interstitialDisplayListener;
	private static HZIncentivizedAd.AdDisplayListener incentivizedDisplayListener;


	void Start () {
		INSTANCE = this;

        // The SDK is not started in the editor, so no listeners are registered there.
        if (Application.isEditor)
        {
			isTest = true;
        }
        else
        {
            StartHeyzap();
        }
    }

	private void StartHeyzap()
	{
		
		// Logs each mediation network callback as "[network]: callback".
		HeyzapAds.NetworkCallbackListener networkCallbackListener = (string network, string callback) => {
			Debug.Log ("[" + network + "]: " + callback);
		};
		HeyzapAds.SetNetworkCallbackListener (networkCallbackListener);

		HeyzapAds.Start ("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);

        

        HZInterstitialAd.AdDisplayListener interstitialListener = delegate (string adState, string adTag)
        {
			if (adState.Equals ("show")) {
			}
			if (adState.Equals ("hide")) {
            }
            if (adState.Equals ("click"))
            {
            }
            if (adState.Equals("failed"))
            {
            }
            if (adState.Equals("available"))
            {
            }
            if (adState.Equals("fetch_failed"))
            {
            }
            if (adState.Equals("audio_starting"))
            {
            }
            if (adState.Equals("audio_finished"))
            {
            }

        };
		HZInterstitialAd.SetDisplayListener (interstitialListener);



        HZIncentivizedAd.AdDisplayListener incentivizedListener = delegate (string adState, string adTag)
        {
            // Only the two result states raise events; any other incentivized state is ignored.
            if (adState.Equals("incentivized_result_complete"))
            {
				RewardedAdComplete ();
            }
            if (adState.Equals("incentivized_result_incomplete"))
            {
				RewardedAdInComplete ();
            }
        };
		HZIncentivizedAd.SetDisplayListener (incentivizedListener);
    }

	/// <summary>
	/// A coroutine that waits 10 seconds and then opens the mediation test suite.
	/// </summary>
	IEnumerator ShowTestSuite(){
		yield return new WaitForSeconds (10);
		HeyzapAds.ShowMediationTestSuite ();
	}

	public static void ShowFullScreenAd(string adCodeName)
    {
        Debug.Log("ShowFullScreenAd: " + HZInterstitialAd.IsAvailable());
		adName = adCodeName;
		adType = "FullScreenAd";
		City2017Stats.SendNewEvent("ShowFullScreenAd");
        City2017Stats.SendNewEvent("ShowFullScreenAd - " + adName);
        // In test mode the ad manager's clock is reset even though nothing is shown.
        if (isTest) {
			City2017AdManager.Reset();
		}
		// Reset happens only when an ad can actually be shown. Otherwise City2017AdManager's timer
		// keeps running and it can retry.
		if (HZInterstitialAd.IsAvailable ()) {
			City2017AdManager.Reset();
			HZInterstitialAd.Show();
		}
    }

	public static void ShowFullScreenRewardedAd(string adCodeName)
	{
		Debug.Log("ShowFullScreenRewardedAd: " + HZIncentivizedAd.IsAvailable());
		adName = adCodeName;
		adType = "FullScreenRewardedAd";
		City2017Stats.SendNewEvent("ShowFullScreenRewardedAd");
        City2017Stats.SendNewEvent("ShowFullScreenRewardedAd - " + adName);
		// Raised before the test-mode and availability checks.
		RewardedAdsStartShow ();

        // Test mode reports completion immediately and returns before the SDK is queried.
        if (isTest)
        {          
			RewardedAdComplete ();
            City2017AdManager.Reset();
            return;
        }

        if (HZIncentivizedAd.IsAvailable())
        {
            City2017AdManager.Reset();
            HZIncentivizedAd.Show();
        }
    }

    /// <summary>
    /// Reports whether an interstitial can be shown now; it is true in test mode regardless of the
    /// SDK.
    /// </summary>
    public static bool AdsIsAvailable()
    {
        if (isTest)return true;
        if (HZInterstitialAd.IsAvailable())
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// The same check as AdsIsAvailable, but for rewarded ads.
    /// </summary>
    public static bool AdsRewardedIsAvailable()
    {
        if (isTest) return true;
        if (HZIncentivizedAd.IsAvailable())
        {
            return true;
        }
        return false;
    }
}
