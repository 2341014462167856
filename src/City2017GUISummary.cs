/*
 * Shows the summary after a trip. Show resets the panel and counts up the earned, tip, extra and
 * total amounts. When either kind of ad can be shown, it also counts up the multiplied amounts and
 * brings in the bonus panel six seconds later. The base sum and the multiplied sum are kept in
 * money and extraMoney for the two buttons: NormalClick pays the base sum, and ExtraClick plays an
 * ad and then pays the multiplied sum. A rewarded ad pays only when its completion event fires,
 * and its three handlers are attached just before showing and detached on either outcome.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class City2017GUISummary : MonoBehaviour {

    [SerializeField]
    private GameObject leftPanel;

    [SerializeField]
    private GameObject centerPanel;

    [SerializeField]
    private GameObject rightPanel;

    [SerializeField]
    private GameObject bottomBanner;

    [SerializeField]
    private Image multiplerImage;

    [SerializeField]
    private Text earnedText;

    [SerializeField]
    private Text tipText;

    [SerializeField]
    private Text extraText;

    [SerializeField]
    private Text totalText;

    [SerializeField]
    private Text mEarnedText;

    [SerializeField]
    private Text mTipText;

    [SerializeField]
    private Text mExtraText;

    [SerializeField]
    private Text mTotalText;

    [SerializeField]
    private Sprite multiplier2;

    [SerializeField]
    private Sprite multiplier3;

    [SerializeField]
    private Sprite multiplier5;

    [SerializeField]
    private Image backImage;

    [SerializeField]
    private City2017GameCore gameCore;

    [SerializeField]
    private GameObject normalButton;

    [SerializeField]
    private GameObject extraButton;

    /// <summary>
    /// Base payout, earned + tip + extra, credited by NormalClick.
    /// </summary>
    private float money;

    /// <summary>
    /// Multiplied payout credited after an ad; Show sets both sums on each showing.
    /// </summary>
    private float extraMoney;

    bool changePanelPosition;

    Vector3 fixCenterPosition;
    Vector3 fixRightPosition;
    // Use this for initialization
    void Start () {
        // The object hides itself at startup, and Start runs only once, so the two panel positions
        // below are read a single time in their scene layout.
        this.gameObject.SetActive(false);

        // Each panel's starting position is stored under the other's name, so applying them in
        // Show puts each panel where the other one started.
        fixRightPosition = centerPanel.GetComponent<RectTransform>().position;
        fixCenterPosition = rightPanel.GetComponent<RectTransform>().position;
    }

    /// <summary>
    /// Debug entry point that hides the bonus panel and shows a summary for 200 + 100 + 30, with
    /// the multiplied rows on and multiplier 5.
    /// </summary>
    public void Test() {
        rightPanel.SetActive(false);
        Show(200, 100, 30, 2000, true, 5);
    }

    // Update is called once per frame
    void Update () {
		
	}

    /// <summary>
    /// Returns every part of the summary to a hidden, zeroed state so Show can animate it in again;
    /// Show calls it first on each showing.
    /// </summary>
    private void Reset() {
        backImage.CrossFadeAlpha(0f, 0f, false);

        // With no ad of either kind, the bonus panel stays off for the whole showing; with one,
        // it stays off until StartShowBonusAnimation turns it on.
        if (City2017ADS.AdsRewardedIsAvailable() || City2017ADS.AdsIsAvailable()) {
            rightPanel.SetActive(false);
        }
        else {
            rightPanel.SetActive(false);
        }

        earnedText.text = "$0";
        tipText.text = "$0";
        extraText.text = "$0";
        totalText.text = "$0";

        mEarnedText.text = "$0";
        mTipText.text = "$0";
        mExtraText.text = "$0";
        mTotalText.text = "$0";

        // The buttons start at zero scale and pop up to scale 5 in Show.
        normalButton.transform.localScale = new Vector3(0, 0, 1);
        extraButton.transform.localScale = new Vector3(0, 0, 1);

        // Lowers the banner by 100 units scaled to a 540-line screen, using integer arithmetic: a
        // 1080-high screen gives 100 * 1080 / 540 = 200. Show then tweens it back up from this
        // lowered position.
        bottomBanner.transform.position = new Vector3(bottomBanner.transform.position.x, bottomBanner.transform.position.y - 100 * Screen.currentResolution.height / 540, 0);
    }

    public void Show(float earned, float tip, float extra, float total, bool showExtra = false, int multiplier = 1) {

        City2017Stats.SendNewEvent("Screen - Summary - Show");

        Debug.Log("earned: " + earned + " tip: " + tip + " extra: " + extra);
        
        this.Reset();

        // When changePanelPosition is true, the center and right panels trade places using the
        // positions captured once in Start.
        if (changePanelPosition) {
            centerPanel.GetComponent<RectTransform>().position = fixCenterPosition;
            rightPanel.GetComponent<RectTransform>().position = fixRightPosition;
        }

        bottomBanner.GetComponent<Image>().sprite = City2017SelfAds.GetBottomBannerSprite();

        total = 0;

        // Fades the backdrop in from the zero alpha that Reset set.
        backImage.CrossFadeAlpha(1f, 0.5f, false);
        earnedText.GetComponent<GUICounter>().SetData(0, earned, 2, 1, true);
        tipText.GetComponent<GUICounter>().SetData(0, tip, 2, 3, true);
        extraText.GetComponent<GUICounter>().SetData(0, extra, 1, 5, true);
        // The total row runs to the sum of the three amounts; for example, 200, 100 and 30 give
        // 330.
        totalText.GetComponent<GUICounter>().SetData(total, total + tip + earned + extra, 5, 1, true);

        // With earned 200, tip 100, extra 30 and multiplier 5 (the Test values), money is 330 and
        // extraMoney is 1650.
        money = earned + tip + extra;
        extraMoney = ((earned + tip + extra) * multiplier);

        // With an ad available, the plain button waits 5 s so the counters can run first; without
        // one, it comes after 1 s. The extra button always comes at 5.5 s.
        if (City2017ADS.AdsRewardedIsAvailable() || City2017ADS.AdsIsAvailable()) {
            normalButton.transform.DOScale(new Vector3(5, 5, 1), 0.5f).SetDelay(5).SetEase(Ease.OutBack);
        }
        else {
            normalButton.transform.DOScale(new Vector3(5, 5, 1), 0.5f).SetDelay(1f).SetEase(Ease.OutBack);
        }
        extraButton.transform.DOScale(new Vector3(5, 5, 1), 0.5f).SetDelay(5.5f).SetEase(Ease.OutBack);

        // Raises the banner by the same offset Reset took off, so Reset must run first or the
        // banner would drift up by that offset on each showing.
        bottomBanner.transform.DOMove(new Vector3(bottomBanner.transform.position.x, bottomBanner.transform.position.y + 100 * Screen.currentResolution.height / 540, 0), 1f, false).SetDelay(0).SetEase(Ease.OutQuint);

        if (City2017ADS.AdsRewardedIsAvailable() || City2017ADS.AdsIsAvailable()) {

            City2017Stats.SendNewEvent("Screen - Summary - Ad - Available");

            // The multiplied rows fill only when showExtra is true; otherwise they keep the "$0"
            // that Reset wrote.
            if (showExtra) {
                mEarnedText.GetComponent<GUICounter>().SetData(0, earned * multiplier, 2, 1, true);
                mTipText.GetComponent<GUICounter>().SetData(0, tip * multiplier, 2, 3, true);
                mExtraText.GetComponent<GUICounter>().SetData(0, extra * multiplier, 1, 5, true);
                mTotalText.GetComponent<GUICounter>().SetData(0, (earned + tip + extra) * multiplier, 5, 1, true);
            }

            // Only 2, 3 and 5 have sprites; any other multiplier leaves the image with its
            // previous sprite.
            switch (multiplier) {
                case 2: {
                    multiplerImage.sprite = multiplier2;
                    break;
                }
                case 3: {
                    multiplerImage.sprite = multiplier3;
                    break;
                }
                case 5: {
                    multiplerImage.sprite = multiplier5;
                    break;
                }
            }

            this.ShowBonus();
        }
        else {
            City2017Stats.SendNewEvent("Screen - Summary - Ad - NotAvailable");
        }
    }

    /// <summary>
    /// Started by name from ShowBonus, so renaming this method would stop the bonus panel from
    /// appearing without any compile error.
    /// </summary>
    IEnumerator StartShowBonusAnimation(float waitTime) {
        yield return new WaitForSeconds(waitTime);

        rightPanel.SetActive(true);
    }
    
    private void ShowBonus() {

        City2017Stats.SendNewEvent("Screen - Summary - ShowAd");

        // The bonus panel turns on 6 s after Show, just after the extra button has popped up at
        // 5.5 s.
        StartCoroutine("StartShowBonusAnimation", 6f);

    }

    private void HideBonus() {
    }

    /// <summary>
    /// Pays only the base sum, then completes the client and advances the ad counter.
    /// </summary>
    public void NormalClick() {

        City2017DataStore.AddMoney(money);

        gameCore.ClientComplete();
        City2017AdManager.TickCounter();

        City2017Stats.SendNewEvent("Screen - Summary - GetNormal");
    }

    public void ExtraClick() {

        City2017Stats.SendNewEvent("Screen - Summary - GetExtra");

        this.HideBonus();
        this.ShowBonusAds();
    }

    /// <summary>
    /// A rewarded ad is preferred: its handlers are attached just before showing, and the payout
    /// waits for RewardedAdComplete. With only a full-screen ad, the multiplied sum is paid right
    /// after ShowFullScreenAd is called, without waiting for any result. With neither ad available,
    /// nothing happens.
    /// </summary>
    public void ShowBonusAds() {

        Debug.Log("ShowBonusAds");

        if (City2017ADS.AdsRewardedIsAvailable()) {
            City2017ADS.RewardedAdsStartShow += this.RewardedAdsStartShow;
            City2017ADS.RewardedAdComplete += this.RewardedAdComplete;
            City2017ADS.RewardedAdInComplete += this.RewardedAdInComplete;

            City2017ADS.ShowFullScreenRewardedAd("Screen - Summary");
        }
        else if (City2017ADS.AdsIsAvailable()) {

            City2017Stats.SendNewEvent("Screen - Summary - NormalAd - Start");

            City2017ADS.ShowFullScreenAd("Screen - Summary");

            City2017DataStore.AddMoney(extraMoney);

            gameCore.ClientComplete();
        }
    }

    private void RewardedAdsStartShow() {

        Debug.Log("RewardedAdsStartShow");

        City2017Stats.SendNewEvent("Screen - Summary - RewardedAd - Start");
    }

    private void RewardedAdComplete() {

        Debug.Log("RewardedAdComplete");

        City2017Stats.SendNewEvent("Screen - Summary - RewardedAd - Complete");

        // Detached on each outcome, so the next showing, which attaches them again, doesn't run
        // each handler twice.
        City2017ADS.RewardedAdsStartShow -= this.RewardedAdsStartShow;
        City2017ADS.RewardedAdComplete -= this.RewardedAdComplete;
        City2017ADS.RewardedAdInComplete -= this.RewardedAdInComplete;

        City2017DataStore.AddMoney(extraMoney);

        gameCore.ClientComplete();
    }

    private void RewardedAdInComplete() {

        Debug.Log("RewardedAdInComplete");

        City2017Stats.SendNewEvent("Screen - Summary - RewardedAd - InComplete");

        // Detaches the handlers the same way as on completion, but pays no money and doesn't
        // complete the client.
        City2017ADS.RewardedAdsStartShow -= this.RewardedAdsStartShow;
        City2017ADS.RewardedAdComplete -= this.RewardedAdComplete;
        City2017ADS.RewardedAdInComplete -= this.RewardedAdInComplete;
    }

    /// <summary>
    /// Opens the store page of the game currently on the bottom banner and records which banner was
    /// pressed.
    /// </summary>
    public void GoToGooglePlay() {

        Debug.Log("GoToGooglePlay " + City2017SelfAds.GetBottomBannerGameURL());

        City2017Stats.SendNewEvent("Screen - Summary - Banner - Press: " + City2017SelfAds.GetBottomBannerCodeName());
        Application.OpenURL(City2017SelfAds.GetBottomBannerGameURL());
    }
}
