/*
 * Runs the buy-car screen. Show pauses the car, mutes the city, hides every button and stat bar,
 * and chooses between a single full-price button and an ad layout with a half-price offer,
 * depending on ad availability and the wallet. StartShowAnimation then fades in the caption and
 * slides in the three stat bars and the close button on timers, while the buy buttons appear on
 * their own 1.6 s timer. Each purchase spends from the data store, calls the car manager's
 * ChangeCar and then CloseScreen, which restores physics, city sound and car status.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

public class City2017GuiCarShop : MonoBehaviour
{
	[Serializable]
	public class CarShopScreens
	{
		[SerializeField]
		public City2017GuiCarNoMoney noMoneyScreen;

		[SerializeField]
		public City2017GuiCarShopOpps oppsScreen;

		[SerializeField]
		public City2017GuiCarShopSpecial specialScreen;
	}

	[SerializeField]
	private CarShopScreens screens;

	[SerializeField]
	private City2017CarManager carManager;

	[SerializeField]
	private GameObject walletLabel;

	[SerializeField]
	private GameObject captionLabel;

	[SerializeField]
	private GameObject buyButton;

	[SerializeField]
	private GameObject buyButtonMini;

	[SerializeField]
	private GameObject buyButtonAd;

	[SerializeField]
	private Text buyButtonCaption;

	[SerializeField]
	private Text buyButtonMiniCaption;

	[SerializeField]
	private Text buyButtonAdCaption;

	[SerializeField]
	private GameObject speedBar;

	[SerializeField]
	private GameObject fuelBar;

	[SerializeField]
	private GameObject healtBar;

	[SerializeField]
	private GameObject closeButton;

	private float barsYPositon;

	[SerializeField]
	private GameObject loader;

	[SerializeField]
	private VehicleControl car;

	private Rigidbody carRigidbody;

	private string carName = string.Empty;

	private float carPrice;

	/// <summary>
	/// Set in Show as carPrice / 2, e.g. 15,000 gives 7,500; it is the amount charged on both ad
	/// paths.
	/// </summary>
	private float carHalfPrice;

	private float carSpeed;

	private float carFuel;

	private float carCondition;

	/// <summary>
	/// The caption starts fully transparent (alpha 0) so that StartShowAnimation can fade it in.
	/// The screen then deactivates itself until Show is called.
	/// </summary>
	private void Start()
	{
		this.carRigidbody = this.car.GetComponent<Rigidbody>();
		this.captionLabel.GetComponent<Text>().color = new Color(0.9843137f, 0.88235295f, 0.5019608f, 0f);
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Speed, fuel and condition are later divided by 5 before they reach the stat bars, so a value
	/// of 3.5 is passed on as 0.7.
	/// </summary>
	public void Show(float price, string carCodeName, float speed, float fuel, float condition)
	{
		Debug.Log("Show pay screen price: " + price);
		City2017Stats.SendNewEvent("Screen - BuyCar - Show");
		City2017Stats.SendNewEvent("Screen - BuyCar - Show - " + carCodeName);
		City2017Stats.SendNewCustomEvent("Screen - BuyCar - Show - Wallet", "Wallet", City2017DataStore.GetWallet());
		City2017Stats.SendNewCustomEvent("Screen - BuyCar - Show - " + carCodeName + " - Wallet", "Wallet", City2017DataStore.GetWallet());
		// The car pause and the city mute set here are undone by CloseScreen, which sets the
		// status back to Run and unmutes the city.
		City2017CarSettings.SetCarStatus(CarStatus.Pause);
		this.carPrice = price;
		this.carSpeed = speed;
		this.carFuel = fuel;
		this.carCondition = condition;
		this.carHalfPrice = this.carPrice / 2f;
		this.carName = carCodeName;
		City2017SoundManager.MuteCity();
		// Everything starts hidden, so buttons and bars appear only through their timed methods.
		// The loader stays visible until HideLoader runs.
		this.closeButton.SetActive(false);
		this.buyButton.SetActive(false);
		this.buyButtonMini.SetActive(false);
		this.buyButtonAd.SetActive(false);
		this.speedBar.SetActive(false);
		this.fuelBar.SetActive(false);
		this.healtBar.SetActive(false);
		this.loader.SetActive(true);
		this.barsYPositon = this.speedBar.GetComponent<RectTransform>().position.y;
		this.walletLabel.GetComponent<Text>().text = "$ " + City2017DataStore.GetWallet().ToString("#,###0");
		// The bars are reset to zero so that their later SetProgress calls animate from empty.
		this.speedBar.GetComponent<City2017HudCarStatBar>().SetProgress(0f, 0.5f, 0f);
		this.fuelBar.GetComponent<City2017HudCarStatBar>().SetProgress(0f, 0.5f, 0f);
		this.healtBar.GetComponent<City2017HudCarStatBar>().SetProgress(0f, 0.5f, 0f);
		// The ad layout needs an ad and a wallet of at least half the price. Example: with price
		// 10,000, a wallet of 6,000 gives 6,000 − 5,000 = 1,000 and the ad layout, and a wallet of
		// exactly 5,000 gives 0, which is not below zero. A wallet of 4,000 gets the full-price
		// button alone, and pressing it leads to the no-money screen.
		if (City2017ADS.AdsRewardedIsAvailable() || City2017ADS.AdsIsAvailable())
		{
			City2017Stats.SendNewEvent("Screen - BuyCar - Show - AdsIsAvailable");
			City2017Stats.SendNewEvent("Screen - BuyCar - Show - " + carCodeName + " - AdsIsAvailable");
			if (City2017DataStore.GetWallet() - this.carHalfPrice < 0f)
			{
				City2017Stats.SendNewEvent("Screen - BuyCar - Show - halfprice < 0");
				City2017Stats.SendNewEvent("Screen - BuyCar - Show - " + carCodeName + " - halfprice < 0");
				this.ShowNormalButtons();
			}
			else
			{
				City2017Stats.SendNewEvent("Screen - BuyCar - Show - halfprice > 0");
				City2017Stats.SendNewEvent("Screen - BuyCar - Show - " + carCodeName + " - halfprice > 0");
				this.ShowAdButtons();
			}
		}
		else
		{
			City2017Stats.SendNewEvent("Screen - BuyCar - Show - AdsIsNoAvailable");
			City2017Stats.SendNewEvent("Screen - BuyCar - Show - " + carCodeName + " - AdsIsNoAvailable");
			this.ShowNormalButtons();
		}
		gameObject.SetActive(true);
	}

	private void ShowNormalButtons()
	{
		// The "#,###0" format groups thousands and drops decimals, so 12500 is shown as "BUY -
		// $12,500" (the separator follows the current culture).
		this.buyButtonCaption.text = "BUY - $" + this.carPrice.ToString("#,###0");
		// Only the full-price button is revealed here; the mini and ad buttons stay hidden in this
		// layout.
		Invoke("ShowButtons", 1.6f);
	}

	private void ShowAdButtons()
	{
		// In the ad layout the main and mini captions show the full price and the ad caption shows
		// the half price.
		this.buyButtonCaption.text = "BUY - $" + this.carPrice.ToString("#,###0");
		this.buyButtonMiniCaption.text = "BUY - $" + this.carPrice.ToString("#,###0");
		this.buyButtonAdCaption.text = "BUY - $" + this.carHalfPrice.ToString("#,###0");
		Invoke("ShowButtonsAd", 1.6f);
	}

	public void CloseScreen()
	{
		// An active ad button marks the ad layout. The ad counter is ticked only in that case,
		// which is why the plain purchase ticks the counter itself.
		if (this.buyButtonAd.activeSelf)
		{
			City2017AdManager.TickCounter();
			City2017Stats.SendNewEvent("Screen - BuyCar - CloseScreen AD YES");
			City2017Stats.SendNewEvent("Screen - BuyCar - " + this.carName + " - CloseScreen AD YES");
		}
		else
		{
			City2017Stats.SendNewEvent("Screen - BuyCar - CloseScreen AD NO");
			City2017Stats.SendNewEvent("Screen - BuyCar - " + this.carName + " - CloseScreen AD NO");
		}
		City2017SoundManager.PlayButtonSound1();
		this.carRigidbody.isKinematic = false;
		// The caption is made transparent again so the next StartShowAnimation fades it in afresh.
		this.captionLabel.GetComponent<Text>().color = new Color(0.9843137f, 0.88235295f, 0.5019608f, 0f);
		gameObject.SetActive(false);
		this.carManager.HideShop();
		City2017SoundManager.UnmuteCity();
		City2017CarSettings.SetCarStatus(CarStatus.Run);
	}

	public void HideLoader()
	{
		this.loader.SetActive(false);
	}

	/// <summary>
	/// Timeline from the call: the caption fades in from 0.5 s to 1.0 s, the speed bar appears at
	/// 0.5 s, fuel at 0.8 s, health at 1.1 s and the close button at 2.2 s.
	/// </summary>
	public void StartShowAnimation()
	{
		this.captionLabel.GetComponent<Text>().DOColor(new Color(0.9843137f, 0.88235295f, 0.5019608f, 1f), 0.5f).SetDelay(0.5f);
		this.HideLoader();
		Invoke("ShowSpeedBar", 0.5f);
		Invoke("ShowFuelBar", 0.8f);
		Invoke("ShowHealtBar", 1.1f);
		Invoke("ShowCloseButton", 2.2f);
	}

	private void ShowSpeedBar()
	{
		// Each bar is placed at local y −270 and springs up to −204 over 0.5 s with OutBack
		// easing, keeping its x and z.
		this.speedBar.GetComponent<RectTransform>().localPosition = new Vector3(this.speedBar.GetComponent<RectTransform>().localPosition.x, -270f, this.speedBar.GetComponent<RectTransform>().localPosition.z);
		this.speedBar.SetActive(true);
		this.speedBar.GetComponent<City2017HudCarStatBar>().SetProgress(this.carSpeed / 5f, 0.5f, 0.25f);
		this.speedBar.GetComponent<RectTransform>().DOLocalMoveY(-204f, 0.5f, false).SetEase(Ease.OutBack);
	}

	private void ShowFuelBar()
	{
		this.fuelBar.GetComponent<RectTransform>().localPosition = new Vector3(this.fuelBar.GetComponent<RectTransform>().localPosition.x, -270f, this.fuelBar.GetComponent<RectTransform>().localPosition.z);
		this.fuelBar.SetActive(true);
		this.fuelBar.GetComponent<City2017HudCarStatBar>().SetProgress(this.carFuel / 5f, 0.5f, 0.25f);
		this.fuelBar.GetComponent<RectTransform>().DOLocalMoveY(-204f, 0.5f, false).SetEase(Ease.OutBack);
	}

	private void ShowHealtBar()
	{
		this.healtBar.GetComponent<RectTransform>().localPosition = new Vector3(this.healtBar.GetComponent<RectTransform>().localPosition.x, -270f, this.healtBar.GetComponent<RectTransform>().localPosition.z);
		this.healtBar.SetActive(true);
		this.healtBar.GetComponent<City2017HudCarStatBar>().SetProgress(this.carCondition / 5f, 0.5f, 0.25f);
		this.healtBar.GetComponent<RectTransform>().DOLocalMoveY(-204f, 0.5f, false).SetEase(Ease.OutBack);
	}

	private void ShowButtons()
	{
		// The scale is set to zero before activation so the button never shows a full-size frame
		// before it pops in over 0.5 s.
		this.buyButton.GetComponent<RectTransform>().localScale = Vector3.zero;
		this.buyButton.GetComponent<RectTransform>().DOScale(new Vector3(1f, 1f, 1f), 0.5f).SetEase(Ease.OutBack);
		this.buyButton.SetActive(true);
	}

	private void ShowButtonsAd()
	{
		this.buyButtonAd.GetComponent<RectTransform>().localScale = Vector3.zero;
		this.buyButtonAd.GetComponent<RectTransform>().DOScale(new Vector3(1f, 1f, 1f), 0.5f).SetEase(Ease.OutBack);
		this.buyButtonAd.SetActive(true);
		this.buyButtonMini.GetComponent<RectTransform>().localScale = Vector3.zero;
		// The mini button follows 0.5 s after the ad button.
		this.buyButtonMini.GetComponent<RectTransform>().DOScale(new Vector3(1f, 1f, 1f), 0.5f).SetEase(Ease.OutBack).SetDelay(0.5f);
		this.buyButtonMini.SetActive(true);
	}

	private void ShowCloseButton()
	{
		this.closeButton.SetActive(true);
	}

	/// <summary>
	/// This is the full-price button of the plain layout. If the wallet is short, e.g. 9,999
	/// against 10,000 (giving −1), the no-money screen opens with its ad option. Otherwise the ad
	/// counter is ticked here, because CloseScreen finds the ad button inactive in this layout; the
	/// counter therefore moves once per purchase.
	/// </summary>
	public void NormalPriceButtonPress()
	{
		if (City2017DataStore.GetWallet() - this.carPrice < 0f)
		{
			City2017Stats.SendNewEvent("Screen - BuyCar - NormalPriceButtonPress NO MONEY");
			City2017Stats.SendNewEvent("Screen - BuyCar - " + this.carName + " - NormalPriceButtonPress NO MONEY");
			this.ShowNoMoney(true);
		}
		else
		{
			City2017Stats.SendNewEvent("Screen - BuyCar - NormalPriceButtonPress");
			City2017Stats.SendNewEvent("Screen - BuyCar - " + this.carName + " - NormalPriceButtonPress");
			City2017AdManager.TickCounter();
			City2017DataStore.SpendMoney(this.carPrice);
			this.carManager.ChangeCar();
			this.CloseScreen();
		}
	}

	/// <summary>
	/// This is the mini full-price button of the ad layout. When the wallet is short, the no-money
	/// screen opens without its ad option.
	/// </summary>
	public void NormalPriceAdButtonPress()
	{
		if (City2017DataStore.GetWallet() - this.carPrice < 0f)
		{
			City2017Stats.SendNewEvent("Screen - BuyCar - NormalPriceAdButtonPress NO MONEY");
			City2017Stats.SendNewEvent("Screen - BuyCar - " + this.carName + " - NormalPriceAdButtonPress NO MONEY");
			this.ShowNoMoney(false);
		}
		else
		{
			City2017Stats.SendNewEvent("Screen - BuyCar - NormalPriceAdButtonPress");
			City2017Stats.SendNewEvent("Screen - BuyCar - " + this.carName + " - NormalPriceAdButtonPress");
			// CloseScreen ticks the ad counter, the ad offer being shown beside this button.
			City2017DataStore.SpendMoney(this.carPrice);
			this.carManager.ChangeCar();
			this.CloseScreen();
		}
	}

	public void HalfNormalPriceAdButtonPress()
	{
		this.ShowHalfPriceAds();
	}

	/// <summary>
	/// A rewarded ad is preferred, and the half price is charged only when RewardedAdComplete
	/// fires. With a plain ad, the half price is charged at once. There is no wallet check here;
	/// the button is offered by Show only when the wallet covered half the price.
	/// </summary>
	public void ShowHalfPriceAds()
	{
		City2017Stats.SendNewEvent("Screen - BuyCar - ShowHalfPriceAds");
		City2017Stats.SendNewEvent("Screen - BuyCar - " + this.carName + " - ShowHalfPriceAds");
		Debug.Log("ShowBonusAds");
		if (City2017ADS.AdsRewardedIsAvailable())
		{
			City2017Stats.SendNewEvent("Screen - BuyCar - ShowHalfPriceAds - AdsRewardedIsAvailable");
			City2017Stats.SendNewEvent("Screen - BuyCar - " + this.carName + " - ShowHalfPriceAds - AdsRewardedIsAvailable");
			// These handlers are removed in both RewardedAdComplete and RewardedAdInComplete. Each
			// call removes any set still pending before adding its own, so a second press while
			// one is pending runs the purchase once.
			City2017ADS.RewardedAdsStartShow -= this.RewardedAdsStartShow;
			City2017ADS.RewardedAdComplete -= this.RewardedAdComplete;
			City2017ADS.RewardedAdInComplete -= this.RewardedAdInComplete;
			City2017ADS.RewardedAdsStartShow += this.RewardedAdsStartShow;
			City2017ADS.RewardedAdComplete += this.RewardedAdComplete;
			City2017ADS.RewardedAdInComplete += this.RewardedAdInComplete;
			City2017ADS.ShowFullScreenRewardedAd("Screen - BuyCar");
		}
		else if (City2017ADS.AdsIsAvailable())
		{
			City2017Stats.SendNewEvent("Screen - BuyCar - ShowHalfPriceAds - AdsIsAvailable");
			City2017Stats.SendNewEvent("Screen - BuyCar - " + this.carName + " - ShowHalfPriceAds - AdsIsAvailable");
			// The charge, the car change and the close follow straight after the ad call; no
			// completion event is waited for.
			City2017DataStore.SpendMoney(this.carHalfPrice);
			City2017ADS.ShowFullScreenAd("Screen - BuyCar");
			this.carManager.ChangeCar();
			this.CloseScreen();
		}
		else
		{
			City2017Stats.SendNewEvent("Screen - BuyCar - ShowHalfPriceAds - NO AdsIsAvailable");
			City2017Stats.SendNewEvent("Screen - BuyCar - " + this.carName + " - ShowHalfPriceAds - NO AdsIsAvailable");
		}
	}

	private void RewardedAdsStartShow()
	{
		Debug.Log("RewardedAdsStartShow");
		City2017Stats.SendNewEvent("Screen - BuyCar - RewardedAdsStartShow");
		City2017Stats.SendNewEvent("Screen - BuyCar - " + this.carName + " - RewardedAdsStartShow");
	}

	private void RewardedAdComplete()
	{
		Debug.Log("RewardedAdComplete");
		City2017Stats.SendNewEvent("Screen - BuyCar - RewardedAdComplete");
		City2017Stats.SendNewEvent("Screen - BuyCar - " + this.carName + " - RewardedAdComplete");
		// The handlers are unsubscribed before the money is spent, so a repeated completion event
		// cannot charge a second time.
		City2017ADS.RewardedAdsStartShow -= this.RewardedAdsStartShow;
		City2017ADS.RewardedAdComplete -= this.RewardedAdComplete;
		City2017ADS.RewardedAdInComplete -= this.RewardedAdInComplete;
		City2017DataStore.SpendMoney(this.carHalfPrice);
		this.carManager.ChangeCar();
		this.CloseScreen();
	}

	private void RewardedAdInComplete()
	{
		Debug.Log("RewardedAdInComplete");
		City2017Stats.SendNewEvent("Screen - BuyCar - RewardedAdInComplete");
		City2017Stats.SendNewEvent("Screen - BuyCar - " + this.carName + " - RewardedAdInComplete");
		City2017ADS.RewardedAdsStartShow -= this.RewardedAdsStartShow;
		City2017ADS.RewardedAdComplete -= this.RewardedAdComplete;
		City2017ADS.RewardedAdInComplete -= this.RewardedAdInComplete;
		// An unfinished ad charges nothing. The screen falls back to the plain layout, whose
		// caption already holds the full price, after 0.2 s. A later CloseScreen then sees the ad
		// button inactive and does not tick the counter.
		this.buyButton.SetActive(false);
		this.buyButtonMini.SetActive(false);
		this.buyButtonAd.SetActive(false);
		Invoke("ShowButtons", 0.2f);
	}

	private void ShowNoMoney(bool showAd)
	{
		// One subscription is added per call and NoMoneyClosed removes one, so each show/close
		// pair leaves the subscription count unchanged.
		this.screens.noMoneyScreen.noMoneyScreenHide += this.NoMoneyClosed;
		this.screens.noMoneyScreen.Show(showAd, this.carName);
	}

	private void NoMoneyClosed()
	{
		Debug.Log("NoMoneyClosed");
		this.screens.noMoneyScreen.noMoneyScreenHide -= this.NoMoneyClosed;
		// The wallet label is refreshed from the data store once the no-money screen closes.
		this.walletLabel.GetComponent<Text>().text = "$ " + City2017DataStore.GetWallet().ToString("#,###0");
	}
}
