/*
 * Shows a pause screen with the wallet amount and a bottom banner whose sprite and link come from
 * City2017SelfAds. Show activates the screen, and Reset shifts the wallet label up and the banner
 * down by amounts scaled to screen height. Show then moves both straight back by the same amounts,
 * so their net position is unchanged. RewardedAdComplete repairs, refuels or respawns the car
 * depending on its status, then hides the screen.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class City2017GUIPause : MonoBehaviour
{
    [SerializeField]
    private GameObject bottomBanner;
    [SerializeField]
    private GameObject walletLabel;
    [SerializeField]
    private Image backImage;
    private float price;
    private float yPosition;

    // Use this for initialization
    void Start()
    {
        this.gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void Reset()
    {
        // 60 units on a 540-tall reference: at a height of 1080 the label moves up 120; Show moves
        // it down by the same amount.
        walletLabel.transform.position = new Vector3(walletLabel.transform.position.x, walletLabel.transform.position.y + 60f * Screen.currentResolution.height / 540f, 0f);
        walletLabel.GetComponent<Text>().text = "$ " + City2017DataStore.GetWallet().ToString("#,###0");
        bottomBanner.transform.position = new Vector3(bottomBanner.transform.position.x, bottomBanner.transform.position.y - 135f * Screen.currentResolution.height / 540f, 0f);
    }


    public void Show()
    {
        this.gameObject.SetActive(true);
        Reset();
        City2017Stats.SendNewEvent("Screen - Pause - Show");

        // The banner sprite is fetched again on every Show.
        bottomBanner.GetComponent<Image>().sprite = City2017SelfAds.GetBottomBannerSprite();

        walletLabel.transform.position = new Vector3(walletLabel.transform.position.x, walletLabel.transform.position.y - 60f * Screen.currentResolution.height / 540f, 0f);
        bottomBanner.transform.position = new Vector3(bottomBanner.transform.position.x, bottomBanner.transform.position.y + 135f * Screen.currentResolution.height / 540f, 0f);
    }

    public void Hide()
    {
        City2017Stats.SendNewEvent("Screen - Pause - Hide");
        this.gameObject.SetActive(false);
    }

    private void RewardedAdsStartShow()
    {
        Debug.Log("RewardedAdsStartShow");
    }

    private void RewardedAdComplete()
    {
        Debug.Log("RewardedAdComplete");

        // Each check reads the status afresh, in the order NoFuel, Broken, Water, so an action
        // that changes the status can let a later branch run as well.
        if (City2017CarSettings.GetCarStatus() == CarStatus.NoFuel)
        {
            City2017GameCore.RefuelCar(true);
        }

        if (City2017CarSettings.GetCarStatus() == CarStatus.Broken)
        {
            City2017GameCore.RepairCar(true);
        }

        // A car in water is repaired, moved back to its start position, and City2017Water.Unlock
        // is called.
        if (City2017CarSettings.GetCarStatus() == CarStatus.Water)
        {
            City2017GameCore.RepairCar(false);
            City2017CarRespawn.RespawnOnStartPosition();
            City2017Water.Unlock();
        }



        Hide();
    }

    private void RewardedAdInComplete()
    {
        Debug.Log("RewardedAdInComplete");

        if (City2017ADS.AdsRewardedIsAvailable() || City2017ADS.AdsIsAvailable())
        {
            return;
        }
    }

    /// <summary>
    /// Logs the banner's code name as an event, then opens the banner's game URL.
    /// </summary>
    public void GoToGooglePlay()
    {
        Debug.Log("GoToGooglePlay " + City2017SelfAds.GetBottomBannerGameURL());
        City2017Stats.SendNewEvent("Screen - Pause - Banner - Press: " + City2017SelfAds.GetBottomBannerCodeName());
        Application.OpenURL(City2017SelfAds.GetBottomBannerGameURL());
    }
}
