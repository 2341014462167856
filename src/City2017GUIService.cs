/*
 * Runs the car-service screen: Show resets the widgets to a hidden pose, then ShowSummary prices
 * the repair from the car's lost condition and animates the panels and buttons in. The player can
 * pay (PayClick), leave (ExitClick), or watch an ad (ExtraClick, then ShowBonusAds). A completed
 * ad leads to a free repair through Pay(true). Pay and ExitClick share one ending: a full-screen
 * fade whose second tween calls ShowCar and then Hide. The shared field price is set in
 * ShowSummary and later read by Pay, ClickPay and the stats calls, so ShowSummary must run before
 * any of them.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DG.Tweening.Core;
using System.Collections;

public class City2017GUIService : MonoBehaviour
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
	float price;
    float yPosition;

    [SerializeField]
    private GameObject panelPayButton;
    [SerializeField]
    private GameObject panelExitButton;
    [SerializeField]
    private GameObject closeButton;

    [SerializeField]
    private City2017HUDDigitDisplay moneyDisplay;
    [SerializeField]
    private City2017HUDDigitDisplay fuelDisplay;
    [SerializeField]
    private City2017HUDDigitDisplay fuelPriceDisplay;

    bool cameraInside;

	void Start () 
    {


        gameObject.SetActive(false);

	}

	void Update () {
	
	}

    /// <summary>
    /// Puts every widget in its start pose before ShowSummary animates it in. yPosition must be
    /// read here, before ShowSummary moves centerPanel, because it is the slide target for both the
    /// centre and right panels. The banner drop scales with screen height: at 1080 pixels it moves
    /// down 135 * 1080 / 540 = 270 units, and ShowSummary adds back exactly that amount.
    /// </summary>
    void Reset()
    {
        yPosition = centerPanel.transform.position.y;
        closeButton.SetActive(false);
        // DOFade sets the Image colour alpha, while CrossFadeAlpha below sets the separate
        // CanvasRenderer alpha to 0. The backdrop therefore stays invisible until ShowSummary
        // cross-fades the renderer alpha back to 1.
        backImage.DOFade(0.69803923f, 0f);
        walletLabel.GetComponent<Text>().text = "$ " + City2017DataStore.GetWallet().ToString("#,###0");
        bottomBanner.transform.position = new Vector3(bottomBanner.transform.position.x, bottomBanner.transform.position.y - 135f * Screen.currentResolution.height / 540, 0f);

        backImage.CrossFadeAlpha(0f, 0f, false);

        leftPanel.transform.localScale = new Vector3(0f, 0f, 1f);
        payButton.transform.localScale = new Vector3(0f, 0f, 1f);
        playAdButton.transform.localScale = new Vector3(0f, 0f, 1f);
        // The lines keep full width and collapse only in height, so ShowSummary's scale tween
        // grows them vertically.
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


        City2017Stats.SendNewEvent("Screen - Service - Show");
        City2017Stats.SendNewCustomEvent("Screen - Service - Show - Wallet", "Wallet", City2017DataStore.GetWallet());

        Reset();

        ShowSummary();

    }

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

    public void PayClick()
    {
        City2017SoundManager.PlayButtonSound1(); 
        // A wallet short of the bill shows the no-money panel instead of repairing.
        if (City2017DataStore.GetWallet() - price < 0f)
        {
            ShowPanel();
            return;
        }
        City2017AdManager.TickCounter();
        Pay(false);
    }

    /// <summary>
    /// Shared repair path for paid and ad-funded repairs. Only a false argument deducts price; both
    /// cases restore full condition. ShowCloseButton is cancelled so a pending Invoke cannot pop
    /// the close button over the fade.
    /// </summary>
    void Pay(bool free)
    {
        walletLabel.SetActive(false);
        leftPanel.SetActive(false);
        centerPanel.SetActive(false);
        rightPanel.SetActive(false);
        bottomBanner.SetActive(false);
        closeButton.SetActive(false);
        CancelInvoke("ShowCloseButton");

        City2017CarSettings.SetConditionPercent(1f);

        if (!free)
        {
            City2017DataStore.SpendMoney(price);
        }

        // Timeline: the backdrop turns opaque from 0 to 0.5 s and holds until 1.5 s. The second
        // tween then starts, which fires ShowCar behind the still-opaque backdrop. It fades out by
        // 2.0 s and then calls Hide. The two tweens on the same alpha do not overlap because the
        // 1.5 s delay exceeds the 0.5 s duration.
        backImage.DOFade(1f, 0.5f);
        City2017SoundManager.PlayGarageRepair(); 
        backImage.DOFade(0f, 0.5f).SetDelay(1.5f).OnStart(ShowCar).OnComplete(Hide);
    }

    void ShowCar()
    {
        HideAfterRepair();
        City2017GameCore.StartRepairCar();
    }

    /// <summary>
    /// Leaves through the same fade, ShowCar and Hide sequence as Pay, but it keeps condition and
    /// wallet as they are. The 0.5 s delay equals the first fade's length, so the fade-out begins
    /// as soon as the backdrop is opaque.
    /// </summary>
    public void ExitClick()
    {
        City2017Stats.SendNewEvent("Screen - Service - ExitClick");
        City2017AdManager.TickCounter();
        walletLabel.SetActive(false);
        leftPanel.SetActive(false);
        centerPanel.SetActive(false);
        rightPanel.SetActive(false);
        bottomBanner.SetActive(false);
        closeButton.SetActive(false);
        CancelInvoke("ShowCloseButton");
        backImage.DOFade(1f, 0.5f);
        backImage.DOFade(0f, 0.5f).SetDelay(0.5f).OnStart(ShowCar).OnComplete(Hide);
    }

    void HideAfterRepair()
    {
        City2017GameCore.EndCarService();
        City2017GameplayMenager.UnblockCar();
    }

	/// <summary>
	/// Charges 5 per point of missing condition, with a floor of 50. For example, a max of 100 and
	/// condition 80 give 20 * 5 = 100, while condition 95 gives 25, which is raised to 50.
	/// </summary>
	float GetBill ()
	{

        float faktor = (City2017CarSettings.GetMaxCondition() - City2017CarSettings.GetCondition());

        faktor *= 5f;

        if (faktor < 50f)
            faktor = 50f;
		
		return faktor;
		
	}

    /// <summary>
    /// Computes price and plays the staggered entrance. The banner rises for 1 s and the left panel
    /// scales in at 0.5 s. The centre panel drops from above the screen to yPosition. The lines
    /// grow at 1.0 s and 1.5 s, and the buttons at 1.2 s and 1.7 s.
    /// </summary>
    public void ShowSummary()
    {
        City2017GameCore.Hide3dPhone();

        walletLabel.SetActive(true);
        leftPanel.SetActive(true);
        centerPanel.SetActive(true);

        price = GetBill();
        // N0 uses the current culture's grouping, so a bill of 1250 shows as "-$1,250" under an
        // English culture.
        priceText.text = "-$" + string.Format("{0:N0}", price);

        bottomBanner.transform.DOMove(new Vector3(bottomBanner.transform.position.x, bottomBanner.transform.position.y + 135f * Screen.currentResolution.height / 540, 0f), 1f).SetEase(Ease.OutQuint);
        backImage.CrossFadeAlpha(1f, 0.5f, false);
        leftPanel.transform.DOScale(new Vector3(0.25f, 0.25f, 1f), 0.5f).SetDelay(0.5f).SetEase(Ease.OutBack);

        centerPanel.GetComponent<GUIMove>().SetData(new Vector2(centerPanel.transform.position.x, Screen.currentResolution.height + 20f), new Vector2(centerPanel.transform.position.x, yPosition), 0.5f, 0.5f, true);

        payButtonLine.transform.DOScale(new Vector3(1f, 1f, 1f), 0.5f).SetDelay(1f).SetEase(Ease.OutBack);
        playAdButtonLine.transform.DOScale(new Vector3(1f, 1f, 1f), 0.5f).SetDelay(1.5f).SetEase(Ease.OutBack);
        payButton.transform.DOScale(new Vector3(5f, 5f, 1f), 0.5f).SetDelay(1.2f).SetEase(Ease.OutBack);
        playAdButton.transform.DOScale(new Vector3(5f, 5f, 1f), 0.5f).SetDelay(1.7f).SetEase(Ease.OutBack);

        // 2.2 s matches the last button tween (1.7 s delay plus 0.5 s), so the close button
        // appears only after the menu has finished animating; paying or leaving cancels it.
        this.Invoke("ShowCloseButton", 2.2f);

        // The ad panel is offered when either a rewarded or a plain ad can be shown, matching the
        // two branches of ShowBonusAds.
        if (City2017ADS.AdsRewardedIsAvailable() || City2017ADS.AdsIsAvailable())
        {
            City2017Stats.SendNewEvent("Screen - Service - AdsIsAvailable");
            ShowBonus();
        }

    }

    /// <summary>
    /// Started by name from ShowBonus. It activates the right panel only after the wait, then drops
    /// it from 20 units above the screen top to the same yPosition as the centre panel.
    /// </summary>
    IEnumerator StartShowBonusAnimation(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        rightPanel.SetActive(true);
        rightPanel.GetComponent<GUIMove>().SetData(new Vector2(rightPanel.transform.position.x, Screen.currentResolution.height + 20f), new Vector2(rightPanel.transform.position.x, yPosition), 0.5f, 0f, true);
    }

    void ShowBonus()
    {
        StartCoroutine("StartShowBonusAnimation", 1f);
    }

    void HideBonus()
    {
        // Slides the ad panel from wherever it currently is back above the screen.
        rightPanel.GetComponent<GUIMove>().SetData(new Vector2(rightPanel.transform.position.x, rightPanel.transform.position.y), new Vector2(rightPanel.transform.position.x, Screen.currentResolution.height + 20f), 0.5f, 0f, true);
    }

    public void Hide()
    {



        // Deactivating the GameObject also stops any coroutine still running on this component,
        // such as a pending StartShowBonusAnimation.
        gameObject.SetActive(false);

        if (cameraInside)
        {
            City2017CameraMenager.SetNextCamera();
        }
    }

    /// <summary>
    /// Unlike PayClick, this charges price without comparing it to the wallet. It then starts the
    /// refuelling pump and hides the screen. The statements after Hide still run in this call, and
    /// the wallet stat is taken after the charge.
    /// </summary>
    public void ClickPay()
    {

        Debug.Log("ClickPay");

        City2017DataStore.SpendMoney(price);
        City2017GameCore.StartRefuelingPump();
        Hide();


        City2017SoundManager.PlayButtonSound1(); 
        City2017DataStore.SaveFuel();

        City2017Stats.SendNewEvent("Screen - Service - ClickPay");
        City2017Stats.SendNewCustomEvent("Screen - Service - ClickPay", "Bill", price);
        City2017Stats.SendNewCustomEvent("Screen - Service - ClickPay - Wallet", "Wallet", City2017DataStore.GetWallet());
    }

    /// <summary>
    /// The ad panel is slid away before the ad flow starts, so it is already gone whichever branch
    /// ShowBonusAds takes.
    /// </summary>
    public void ExtraClick()
    {
        Debug.Log("ExtraClick");
        HideBonus();
        ShowBonusAds();
        City2017SoundManager.PlayButtonSound1();


        City2017Stats.SendNewEvent("Screen - Service - ExtraClick");
        City2017Stats.SendNewCustomEvent("Screen - Service - ExtraClick", "Bill", price);
        City2017Stats.SendNewCustomEvent("Screen - Service - ExtraClick - Wallet", "Wallet", City2017DataStore.GetWallet());
    }

    public void ShowBonusAds()
    {
        Debug.Log("ShowBonusAds");

        // The handlers are added only for a rewarded ad, and each outcome handler removes all
        // three. This stops them from piling up across repeated visits to this screen.
        if (City2017ADS.AdsRewardedIsAvailable())
        {
            City2017ADS.RewardedAdsStartShow += RewardedAdsStartShow;
            City2017ADS.RewardedAdComplete += RewardedAdComplete;
            City2017ADS.RewardedAdInComplete += RewardedAdInComplete;
            City2017ADS.ShowFullScreenRewardedAd("Screen - Service");
            City2017Stats.SendNewEvent("Screen - Service - ShowBonusAds - AdsRewardedIsAvailable ");
        }
        else if (City2017ADS.AdsIsAvailable())
        {
            City2017ADS.ShowFullScreenAd("Screen - Service");
            City2017Stats.SendNewEvent("Screen - Service - ShowBonusAds - AdsIsAvailable ");
            // A plain ad grants the free repair straight away, without waiting for any ad outcome.
            Pay(true);
        }
        else
        {
            City2017Stats.SendNewEvent("Screen - Service - ShowBonusAds - NoAdsIsAvailable ");
        }
    }

    private void RewardedAdsStartShow()
    {
        Debug.Log("RewardedAdsStartShow");
        City2017Stats.SendNewEvent("Screen - Service - RewardedAdsStartShow");
    }

    private void RewardedAdComplete()
    {
        Debug.Log("RewardedAdComplete");
        City2017Stats.SendNewEvent("Screen - Service - RewardedAdComplete");
        City2017ADS.RewardedAdsStartShow -= RewardedAdsStartShow;
        City2017ADS.RewardedAdComplete -= RewardedAdComplete;
        City2017ADS.RewardedAdInComplete -= RewardedAdInComplete;

        Pay(true);
    }

    /// <summary>
    /// An unfinished ad removes the handlers and grants nothing. The summary stays up, without the
    /// ad panel, so the player can still pay or leave.
    /// </summary>
    private void RewardedAdInComplete()
    {
        Debug.Log("RewardedAdInComplete");
        City2017Stats.SendNewEvent("Screen - Service - RewardedAdInComplete");
        City2017ADS.RewardedAdsStartShow -= RewardedAdsStartShow;
        City2017ADS.RewardedAdComplete -= RewardedAdComplete;
        City2017ADS.RewardedAdInComplete -= RewardedAdInComplete;


    }

    /// <summary>
    /// Reached only through the string-named Invoke and CancelInvoke calls, so renaming it requires
    /// changing those strings too.
    /// </summary>
    private void ShowCloseButton()
    {
        closeButton.SetActive(true);
    }

}
