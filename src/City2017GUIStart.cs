/*
 * Runs the start screen. Show fills in the wallet and banner, then schedules the backdrop fade, an
 * optional ad-bonus widget and the play button through coroutines started by name with delays.
 * Pressing play shrinks the button and bonus, and the button tween's completion hands off to the
 * steering-select screen and destroys this object. Watching an ad from the bonus widget adds 500
 * to the wallet, either immediately for a plain ad or on completion for a rewarded one.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DG.Tweening.Core;
using System.Collections;

public class City2017GUIStart : MonoBehaviour
{
    [SerializeField]
    private Image
        backImage;
    [SerializeField]
    private GameObject
        playButton;
    [SerializeField]
    private GameObject
        walletLabel;
    [SerializeField]
    private GameObject
        bottomBanner;
    [SerializeField]
    private Image
        bonusBackImage;
    [SerializeField]
    private Image
        bonusButtonImage;
    [SerializeField]
    private Image
        bonusExtraImage;
    [SerializeField]
    private Image
        bonusExtraBackImage;
    [SerializeField]
    private GameObject
        bonus;

    /// <summary>
    /// Guards StartGame against a second press while the hide animation is running. Hide clears it,
    /// and nothing sets it back.
    /// </summary>
    [SerializeField]
    private bool
        buttonIsActive = true;
    [SerializeField]
    private City2017GameCore
        gameCore;

    [SerializeField]
    private City2017GUISteeringSelect
        steeringSelect;

    /// <summary>
    /// Hides the screen and puts the backdrop and play button into their pre-show state.
    /// </summary>
    void Start()
    {
        gameObject.SetActive(false);
        Reset();

    }

    public void Show()
    {
        City2017Stats.SendNewEvent("Screen - Start - Show");
        bottomBanner.GetComponent<Image>().sprite = City2017SelfAds.GetBottomBannerSprite();
        walletLabel.GetComponent<Text>().text = "$ " + City2017DataStore.GetWallet().ToString("#,###0");

        // Timings with ads: the backdrop fade starts at 2 s, the bonus at 2 s and the play button
        // at 5.5 s. Without ads the play button comes in at 1.5 s, so the player gets to play
        // sooner.
        StartCoroutine("ShowWalletBanner", 0f);
        StartCoroutine("ShowBottomBanner", 0f);
        StartCoroutine("FadeBackground", 1f);

        //sprawdzenie czy są dostępne reklamy
        if(City2017ADS.AdsRewardedIsAvailable() || City2017ADS.AdsIsAvailable())
        {
            City2017Stats.SendNewEvent("Screen - Start - Ad - Available");
            StartCoroutine("ShowBonus", 2f);
            StartCoroutine("ShowPlayButton", 5.5f);
        }
        else
        {
            City2017Stats.SendNewEvent("Screen - Start - Ad - NotAvailable");
            StartCoroutine("ShowPlayButton", 1.5f);
        }

    }

    private void Reset()
    {
        bonus.SetActive(false);
        // A zero-duration CrossFadeAlpha sets the renderer alpha to fully visible at once.
        // FadeBackground later dims the colour alpha to 0.7.
        backImage.CrossFadeAlpha(1f, 0f, false);

        playButton.transform.localScale = Vector3.zero;
    }

    IEnumerator FadeBackground(float waitTime)
    {
        // The one-second coroutine wait plus the one-second tween delay means the dimming begins 2
        // s after Show and ends at 3 s.
        yield return new WaitForSeconds(waitTime);

        backImage.DOFade(0.7f, 1f).SetDelay(1f);
    }

    IEnumerator ShowBottomBanner(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
    }

    IEnumerator ShowWalletBanner(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
    }

    IEnumerator ShowPlayButton(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        playButton.transform.DOScale(new Vector3(1f, 1f, 1f), 1f).SetEase(Ease.OutQuint);
    }

    /// <summary>
    /// Sets every start position and size before the bonus becomes active, so the first visible
    /// frame already shows the start pose. The back image grows from 400 to 900 wide while its
    /// centre moves from -50 to -112.5. The button slides right from -40 to 22.5, and the two extra
    /// images grow from 0 to 110 starting at 1 s.
    /// </summary>
    IEnumerator ShowBonus(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        City2017Stats.SendNewEvent("Screen - Start - Show - BonusButton");

        bonus.transform.localScale = Vector3.zero;
        bonus.transform.DOScale(new Vector3(1f, 1f, 1f), 0.8f).SetEase(Ease.OutQuint);

        bonusButtonImage.rectTransform.localPosition = new Vector3(-40f, -40f, 0f);
        bonusButtonImage.transform.DOLocalMove(new Vector3(22.5f, -40f, 0f), 1f).SetDelay(0.5f).SetEase(Ease.OutQuint);

        bonusBackImage.rectTransform.localPosition = new Vector3(-50f, -50f, 0f);
        bonusBackImage.rectTransform.sizeDelta = new Vector2(400f, 400f);

        bonusBackImage.transform.DOLocalMove(new Vector3(-112.5f, -50f, 0f), 1f).SetDelay(0.5f).SetEase(Ease.OutQuint);
        bonusBackImage.rectTransform.DOSizeDelta(new Vector2(900f, 400f), 1).SetDelay(0.5f).SetEase(Ease.OutQuint);

        bonusExtraBackImage.rectTransform.sizeDelta = new Vector2(0f, 0f);
        bonusExtraBackImage.rectTransform.DOSizeDelta(new Vector2(110f, 110f), 0.8f).SetDelay(1f).SetEase(Ease.OutQuint);

        bonusExtraImage.rectTransform.sizeDelta = new Vector2(0f, 0f);
        bonusExtraImage.rectTransform.DOSizeDelta(new Vector2(110f, 110f), 0.8f).SetDelay(1f).SetEase(Ease.OutQuint);

        bonus.SetActive(true);

    }

    /// <summary>
    /// Runs at most once, because Hide clears buttonIsActive and the guard then rejects later
    /// presses.
    /// </summary>
    public void StartGame()
    {
        if(buttonIsActive == false)
        {
            return;
        }


        City2017Stats.SendNewEvent("Screen - Start - StartButton - Press");

        City2017SoundManager.PlayButtonSound1();

        Hide();

    }

    void Hide()
    {
        buttonIsActive = false;

        StartHideAnimation();


    }

    private void StartHideAnimation()
    {
        HidePlayButton();
        HideBonus();
    }

    private void HidePlayButton()
    {
        // The scale-down takes 0.5 s, and its completion is the only shown route to the next
        // screen.
        playButton.transform.DOScale(new Vector3(0f, 0f, 1f), 0.5f).SetEase(Ease.Linear).OnComplete(GoToNextScreen);
    }

    private void HideBonus()
    {
        bonus.transform.DOScale(new Vector3(0f, 0f, 1f), 0.5f).SetEase(Ease.Linear);
    }

    private void HideBottomBanner()
    {

        bottomBanner.transform.DOMove(new Vector3(bottomBanner.transform.position.x, bottomBanner.transform.position.y - 135f * Screen.currentResolution.height / 540, 0f), 0.5f).SetEase(Ease.OutQuint);
    }


    /// <summary>
    /// The steering screen is activated before its Show is called. This object is destroyed
    /// afterwards, so the start screen cannot be shown again from this instance.
    /// </summary>
    public void GoToNextScreen()
    {
        steeringSelect.gameObject.SetActive(true);
        steeringSelect.Show();

        Object.Destroy(gameObject);
    }

    public void ShowBonusAds()
    {
        Debug.Log("ShowBonusAds");
        City2017Stats.SendNewEvent("Screen - Start - BonusButton - Press");

        // The rewarded branch pays the 500 only in RewardedAdComplete. The plain branch pays it
        // before the ad is shown. If neither kind of ad is available, nothing happens and the
        // bonus stays visible.
        if (City2017ADS.AdsRewardedIsAvailable())
        {
            City2017ADS.RewardedAdsStartShow += RewardedAdsStartShow;
            City2017ADS.RewardedAdComplete += RewardedAdComplete;
            City2017ADS.RewardedAdInComplete += RewardedAdInComplete;
            City2017ADS.ShowFullScreenRewardedAd("Screen - Start - Bonus");
        }
        else if (City2017ADS.AdsIsAvailable())
        {
            City2017Stats.SendNewEvent("Screen - Start - NormalAd - Start");
            City2017DataStore.AddMoney(500f);
            // The label is rebuilt from the stored wallet rather than adjusted locally, so it
            // reflects the balance after AddMoney.
            walletLabel.GetComponent<Text>().text = "$ " + City2017DataStore.GetWallet().ToString("#,###0");
            HideBonus();
            City2017ADS.ShowFullScreenAd("Screen - Start - Bonus");
        }
    }

    private void RewardedAdsStartShow()
    {
        Debug.Log("RewardedAdsStartShow");
        City2017Stats.SendNewEvent("Screen - Start - RewardedAd - Start");
    }

    /// <summary>
    /// Credits the reward, refreshes the label and removes all three handlers, so a later ad does
    /// not fire these handlers again.
    /// </summary>
    private void RewardedAdComplete()
    {
        Debug.Log("RewardedAdComplete");
        City2017Stats.SendNewEvent("Screen - Start - RewardedAd - Complete");
        City2017DataStore.AddMoney(500f);
        walletLabel.GetComponent<Text>().text = "$ " + City2017DataStore.GetWallet().ToString("#,###0");
        City2017ADS.RewardedAdsStartShow -= RewardedAdsStartShow;
        City2017ADS.RewardedAdComplete -= RewardedAdComplete;
        City2017ADS.RewardedAdInComplete -= RewardedAdInComplete;
        HideBonus();
    }

    /// <summary>
    /// An unfinished ad credits nothing, but it still removes the bonus so the offer cannot be
    /// retried on this screen.
    /// </summary>
    private void RewardedAdInComplete()
    {
        Debug.Log("RewardedAdInComplete");
        City2017Stats.SendNewEvent("Screen - Start - RewardedAd - InComplete");
        City2017ADS.RewardedAdsStartShow -= RewardedAdsStartShow;
        City2017ADS.RewardedAdComplete -= RewardedAdComplete;
        City2017ADS.RewardedAdInComplete -= RewardedAdInComplete;
        HideBonus();
    }

    /// <summary>
    /// Opens the URL that City2017SelfAds supplies for the bottom banner, the same source whose
    /// sprite Show placed on the banner.
    /// </summary>
    public void GoToGooglePlay()
    {
        Debug.Log("GoToGooglePlay " + City2017SelfAds.GetBottomBannerGameURL());
        City2017Stats.SendNewEvent("Screen - Start - Banner - Press: " + City2017SelfAds.GetBottomBannerCodeName());
        Application.OpenURL(City2017SelfAds.GetBottomBannerGameURL());
    }


}
