/*
 * Runs a fuel-station screen. Show logs stats and switches the camera if it is inside. It also
 * zeroes the pump counters from the car's current and maximum fuel, puts the summary widgets back
 * to their start state and opens the pump panel. While StartFuel has the pump active, FixedUpdate
 * raises the pumped amount, the bill and the car's fuel level until the remaining tank room is
 * filled or StopFuel runs. PayClick animates the summary in and, when an ad can play, slides in a
 * bonus panel. ClickPay then charges the bill, while ExtraClick plays an ad and finishes the
 * refuel with no SpendMoney call.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class City2017GUIFuel : MonoBehaviour
{
    [SerializeField]
    private GameObject leftPanel;
    [SerializeField]
    private GameObject centerPanel;
    [SerializeField]
    private GameObject rightPanel;
    [SerializeField]
    private GameObject bottomBanner;
    [SerializeField]
    private GameObject icon;
    [SerializeField]
    private GameObject iconBack;
    [SerializeField]
    private GameObject payButton;
    [SerializeField]
    private GameObject payButtonLine;
    [SerializeField]
    private GameObject playAdButton;
    [SerializeField]
    private GameObject playAdButtonLine;
    [SerializeField]
    private GameObject walletLabel;
    [SerializeField]
    private GameObject panel;
    [SerializeField]
    private Image backImage;
    [SerializeField]
    private Text priceText;
    /// <summary>
    /// The bill as frozen when the summary opens. ClickPay spends this value and the stats events
    /// report it.
    /// </summary>
    private float price;
    /// <summary>
    /// The centre panel's resting world y, read in Reset. GUIMove slides the centre and right
    /// panels down from above the screen to this height.
    /// </summary>
    private float yPosition;

    [SerializeField]
    private GameObject panelPayButton;
    [SerializeField]
    private GameObject panelExitButton;

    [SerializeField]
    private City2017HUDDigitDisplay moneyDisplay;
    [SerializeField]
    private City2017HUDDigitDisplay fuelDisplay;
    [SerializeField]
    private City2017HUDDigitDisplay fuelPriceDisplay;

    /// <summary>
    /// Recorded in Show. Hide and ExitClick call SetNextCamera again only when it is true, pairing
    /// with the switch made in Show.
    /// </summary>
    private bool cameraInside;

    // Fuel

    private bool fuelIsActive;
    /// <summary>
    /// Set once the pumped amount reaches maxFuel. It blocks StartFuel and FixedUpdate until
    /// InitFuel clears it on the next Show.
    /// </summary>
    private bool fuelIsMax;
    [SerializeField]
    private float fuelFuled;
    [SerializeField]
    private float maxFuel;
    [SerializeField]
    private float startFuel;
    [SerializeField]
    private float bill;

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
        // Read before any slide moves the panel, so the later slides end at its layout height.
        yPosition = centerPanel.transform.position.y;
        // The "#,###0" format groups thousands, so a wallet of 12345 shows as "$ 12,345" with the
        // current culture's separator.
        walletLabel.GetComponent<Text>().text = "$ " + City2017DataStore.GetWallet().ToString("#,###0");
        // Shifts the banner down by 135 units scaled to a 540-tall reference, so at 1080 it moves
        // 270; ShowSummary, or ExitClick, moves it back up by the same amount. The offsets must
        // stay equal or the banner drifts each time the screen opens.
        bottomBanner.transform.position = new Vector3(bottomBanner.transform.position.x, bottomBanner.transform.position.y - 135f * Screen.currentResolution.height / 540f, 0f);

        // A duration of zero hides the backdrop at once, so the 0.5 s fade in ShowSummary starts
        // from transparent.
        backImage.CrossFadeAlpha(0f, 0f, false);

        // Zero scale here is the starting point the DOScale tweens in ShowSummary grow from.
        leftPanel.transform.localScale = new Vector3(0f, 0f, 1f);

        payButton.transform.localScale = new Vector3(0f, 0f, 1f);
        playAdButton.transform.localScale = new Vector3(0f, 0f, 1f);

        // The lines keep their width but have zero height, so in the summary they grow vertically
        // only.
        payButtonLine.transform.localScale = new Vector3(1f, 0f, 1f);
        playAdButtonLine.transform.localScale = new Vector3(1f, 0f, 1f);

        bottomBanner.SetActive(true);
        walletLabel.SetActive(false);
        leftPanel.SetActive(false);
        centerPanel.SetActive(false);
        rightPanel.SetActive(false);
    }

    public void Show()
    {
        City2017Stats.SendNewEvent("Screen - Fuel - Show");
        City2017Stats.SendNewCustomEvent("Screen - Fuel - Show", "Fuel", City2017CarSettings.GetFuel());
        City2017Stats.SendNewCustomEvent("Screen - Fuel - Show - Wallet", "Wallet", City2017DataStore.GetWallet());
        cameraInside = City2017CameraMenager.CameraInside();

        // Switches away from the inside camera while the screen is open; Hide and ExitClick switch
        // again using the same flag.
        if (cameraInside)
        {
            City2017CameraMenager.SetNextCamera();
        }

        // Counters and readouts must be zeroed before the panel opens, or the displays would show
        // the last visit's amounts.
        InitFuel();
        Reset();

        ShowPanel();
    }

    /// <summary>
    /// The pay button stays hidden until StartFuel begins pumping, so before any fuel flows the
    /// only choice is to exit.
    /// </summary>
    public void ShowPanel()
    {
        panelPayButton.SetActive(false);
        panelExitButton.SetActive(true);
        panel.SetActive(true);
    }

    public void HidePanel()
    {
        panel.SetActive(false);
    }

    /// <summary>
    /// Only swaps the pump panel for the summary; no money moves until ClickPay.
    /// </summary>
    public void PayClick()
    {
        City2017Stats.SendNewEvent("Screen - Fuel - PayClick");
        City2017SoundManager.PlayButtonSound1();
        HidePanel();
        ShowSummary();
    }

    public void ExitClick()
    {
        City2017Stats.SendNewEvent("Screen - Fuel - ExitClick");
        City2017SoundManager.PlayButtonSound1();
        HidePanel();
        // Instantly undoes the downward banner shift made in Reset, since this path never reaches
        // the tween in ShowSummary.
        bottomBanner.transform.position = new Vector3(bottomBanner.transform.position.x, bottomBanner.transform.position.y + 135f * Screen.currentResolution.height / 540f, 0f);
        City2017GameCore.StartRefuelingPump();

        if (cameraInside)
        {
            City2017CameraMenager.SetNextCamera();
        }
    }

    public void ShowSummary()
    {
        City2017GameCore.Hide3dPhone();

        walletLabel.SetActive(true);
        leftPanel.SetActive(true);
        centerPanel.SetActive(true);

        // Freezes the bill here, so the charge stays fixed even if the counters change later.
        price = bill;

        // N0 groups thousands with no decimals: a bill of 1500 shows as "-$1,500".
        priceText.text = "-$" + string.Format("{0:N0}", price);

        // Tweens the banner back up over 1 s by the same resolution-scaled offset that Reset moved
        // it down.
        bottomBanner.transform.DOMove(new Vector3(bottomBanner.transform.position.x, bottomBanner.transform.position.y + 135f * Screen.currentResolution.height / 540f, 0f), 1f).SetEase(Ease.OutQuint);

        backImage.CrossFadeAlpha(1f, 0.5f, false);

        // Timeline after PayClick: backdrop fades over 0–0.5 s, left panel grows over 0.5–1.0 s,
        // and the button lines grow from 1.0 s and 1.5 s. The buttons grow from 1.2 s and 1.7 s,
        // and the bonus panel starts after 1 s.
        leftPanel.transform.DOScale(new Vector3(0.25f, 0.25f, 1f), 0.5f).SetDelay(0.5f).SetEase(Ease.OutBack);

        // The centre panel starts 20 units above the top of the screen and slides down to
        // yPosition.
        centerPanel.GetComponent<GUIMove>().SetData(new Vector2(centerPanel.transform.position.x, Screen.currentResolution.height + 20), new Vector2(centerPanel.transform.position.x, yPosition), 0.5f, 0.5f, true);

        payButtonLine.transform.DOScale(new Vector3(1f, 1f, 1f), 0.5f).SetDelay(1f).SetEase(Ease.OutBack);
        playAdButtonLine.transform.DOScale(new Vector3(1f, 1f, 1f), 0.5f).SetDelay(1.5f).SetEase(Ease.OutBack);

        payButton.transform.DOScale(new Vector3(5f, 5f, 1f), 0.5f).SetDelay(1.2f).SetEase(Ease.OutBack);
        playAdButton.transform.DOScale(new Vector3(5f, 5f, 1f), 0.5f).SetDelay(1.7f).SetEase(Ease.OutBack);

        // Either kind of ad is enough to offer the bonus; ShowBonusAds checks again at click time
        // and prefers the rewarded ad.
        if (City2017ADS.AdsRewardedIsAvailable() || City2017ADS.AdsIsAvailable())
        {
            City2017Stats.SendNewEvent("Screen - Fuel - AdsIsAvailable");
            ShowBonus();
        }
    }

    /// <summary>
    /// Waits the given seconds, then activates the right panel and slides it from above the screen
    /// down to yPosition.
    /// </summary>
    IEnumerator StartShowBonusAnimation(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        rightPanel.SetActive(true);
        rightPanel.GetComponent<GUIMove>().SetData(new Vector2(rightPanel.transform.position.x, Screen.currentResolution.height + 20), new Vector2(rightPanel.transform.position.x, yPosition), 0.5f, 0, true);
    }

    private void ShowBonus()
    {
        StartCoroutine("StartShowBonusAnimation", 1f);
    }

    private void HideBonus()
    {
        // Slides the right panel from wherever it is to 20 units above the top of the screen.
        rightPanel.GetComponent<GUIMove>().SetData(new Vector2(rightPanel.transform.position.x, rightPanel.transform.position.y), new Vector2(rightPanel.transform.position.x, Screen.currentResolution.height + 20), 0.5f, 0, true);
    }

    /// <summary>
    /// Deactivates the whole screen and reverses the camera switch that Show made, if any.
    /// </summary>
    public void Hide()
    {
        this.gameObject.SetActive(false);

        if (cameraInside)
        {
            City2017CameraMenager.SetNextCamera();
        }
    }

    /// <summary>
    /// Charges the frozen price, restarts the pump, hides the screen, then calls SaveFuel. The
    /// car's level was already raised step by step in FixedUpdate.
    /// </summary>
    public void ClickPay()
    {
        Debug.Log("ClickPay");

        City2017Stats.SendNewEvent("Screen - Fuel - ClickPay");
        City2017Stats.SendNewCustomEvent("Screen - Fuel - ClickPay", "Bill", price);
        City2017Stats.SendNewCustomEvent("Screen - Fuel - ClickPay - Wallet", "Wallet", City2017DataStore.GetWallet());

        City2017AdManager.TickCounter();

        City2017DataStore.SpendMoney(price);
        City2017GameCore.StartRefuelingPump();
        Hide();

        City2017SoundManager.PlayButtonSound1();

        City2017DataStore.SaveFuel();
    }

    /// <summary>
    /// Hides the bonus panel and tries an ad in place of payment; this path never calls SpendMoney.
    /// </summary>
    public void ExtraClick()
    {
        City2017Stats.SendNewEvent("Screen - Fuel - ExtraClick");
        City2017Stats.SendNewCustomEvent("Screen - Fuel - ExtraClick", "Bill", price);
        City2017Stats.SendNewCustomEvent("Screen - Fuel - ExtraClick - Wallet", "Wallet", City2017DataStore.GetWallet());

        Debug.Log("ExtraClick");
        HideBonus();
        ShowBonusAds();

        City2017SoundManager.PlayButtonSound1();

    }

    /// <summary>
    /// A rewarded ad finishes the refuel only when its completion event arrives. A plain ad
    /// finishes it at once, without waiting for the ad to end. With no ad available, only an event
    /// is logged, and the screen stays open with the bonus panel hidden, so ClickPay is still
    /// possible.
    /// </summary>
    public void ShowBonusAds()
    {
        Debug.Log("ShowBonusAds");

        if (City2017ADS.AdsRewardedIsAvailable())
        {
            // Handlers are attached before the ad starts, so events raised while it shows reach
            // this screen.
            City2017ADS.RewardedAdsStartShow += RewardedAdsStartShow;
            City2017ADS.RewardedAdComplete += RewardedAdComplete;
            City2017ADS.RewardedAdInComplete += RewardedAdInComplete;
            City2017ADS.ShowFullScreenRewardedAd("Screen - Fuel");
            City2017Stats.SendNewEvent("Screen - Fuel - ShowBonusAds - AdsRewardedIsAvailable");
        }
        else if (City2017ADS.AdsIsAvailable())
        {
            // The refuel completes immediately after the ad call, with no charge.
            City2017ADS.ShowFullScreenAd("Screen - Fuel");

            City2017GameCore.StartRefuelingPump();
            Hide();

            City2017DataStore.SaveFuel();

            City2017Stats.SendNewEvent("Screen - Fuel - ShowBonusAds - AdsIsAvailable");
        }
        else
        {
            City2017Stats.SendNewEvent("Screen - Fuel - ShowBonusAds - NoAdsIsAvailable");
        }
    }

    private void RewardedAdsStartShow()
    {
        Debug.Log("RewardedAdsStartShow");
        City2017Stats.SendNewEvent("Screen - Fuel - RewardedAdsStartShow");
    }

    /// <summary>
    /// Detaches all three handlers first, so a later ShowBonusAds does not attach them a second
    /// time. It then finishes like ClickPay, but without spending money.
    /// </summary>
    private void RewardedAdComplete()
    {
        Debug.Log("RewardedAdComplete");
        City2017Stats.SendNewEvent("Screen - Fuel - RewardedAdComplete");

        City2017ADS.RewardedAdsStartShow -= RewardedAdsStartShow;
        City2017ADS.RewardedAdComplete -= RewardedAdComplete;
        City2017ADS.RewardedAdInComplete -= RewardedAdInComplete;

        City2017GameCore.StartRefuelingPump();
        Hide();

        City2017DataStore.SaveFuel();
    }

    /// <summary>
    /// Only detaches the handlers; the summary stays open and the player can still pay.
    /// </summary>
    private void RewardedAdInComplete()
    {
        Debug.Log("RewardedAdInComplete");
        City2017Stats.SendNewEvent("Screen - Fuel - RewardedAdInComplete");

        City2017ADS.RewardedAdsStartShow -= RewardedAdsStartShow;
        City2017ADS.RewardedAdComplete -= RewardedAdComplete;
        City2017ADS.RewardedAdInComplete -= RewardedAdInComplete;
    }

    // Fuel

    private void InitFuel()
    {
        // Resets the per-visit counters and readouts and records the starting fuel. maxFuel
        // becomes the room left: with a maximum of 60 and a current level of 45 it is 15.
        fuelFuled = 0;
        maxFuel = 0;
        startFuel = 0;
        bill = 0;
        fuelDisplay.SetValue(0);
        moneyDisplay.SetValue(0);
        startFuel = City2017CarSettings.GetFuel();
        maxFuel = City2017CarSettings.GetMaxFuel() - City2017CarSettings.GetFuel();
        // A full tank gives 0 room, which is raised to 1, so one unit can still be pumped.
        if (maxFuel < 1) maxFuel = 1;
        fuelIsMax = false;
    }

    // Begin fuel
    public void StartFuel()
    {
        // Starts only when the tank is not full and the pump is not already running; otherwise it
        // plays the end sound. Once pumping starts, the exit button is swapped for the pay button.
        if (!fuelIsMax && !fuelIsActive)
        {
            fuelIsActive = true;
            City2017SoundManager.PlayFuelPompSound();
            panelPayButton.SetActive(true);
            panelExitButton.SetActive(false);
        }
        else
        {
            City2017SoundManager.PlayFuelEndSound();
        }
    }

    // End Fuel
    public void StopFuel()
    {
        // Leaves fuelIsMax alone, so pumping can resume until the tank is full.
        fuelIsActive = false;
        City2017SoundManager.StopFuelPompSound();
    }

    public void FixedUpdate()
    {
        if (fuelIsActive && !fuelIsMax)
        {
            // Inside FixedUpdate, Time.deltaTime is the fixed step. With a 0.02 s step this adds
            // 0.075 per step, 50 times a second, which is 3.75 units per second.
            fuelFuled += 0.0015f / Time.deltaTime;

            // The first step jumps to 1 unit, so the bill is at least 5 as soon as pumping begins.
            if (fuelFuled < 1)
            {
                fuelFuled = 1;
            }

            // Clamps to the room left, marks the tank full and stops the pump with the end sound.
            if (fuelFuled >= maxFuel)
            {
                City2017SoundManager.PlayFuelEndSound();
                fuelFuled = maxFuel;
                fuelIsMax = true;
                StopFuel();
            }

            // Truncates before pricing: 3.9 units pumped gives a bill of 3 × 5 = 15.
            bill = (int)fuelFuled * 5;

            fuelDisplay.SetValue((int)fuelFuled);
            moneyDisplay.SetValue((int)bill);
            // Writes the car's level as a fraction of its maximum on every step: a start of 45, 10
            // pumped and a maximum of 60 gives 55/60 ≈ 0.917. The car gains fuel while pumping,
            // before any payment.
            City2017CarSettings.SetFuelPercent((startFuel + fuelFuled) / City2017CarSettings.GetMaxFuel());
        }
    }

}
