/*
 * Offers a cash reward for watching an ad. Show records the amount and the car code, writes the
 * price label and plays the falling-coins effect. ShowAd prefers a rewarded ad and pays only when
 * RewardedAdComplete fires; otherwise it shows a plain full-screen ad and pays at once. Close, the
 * plain-ad path and both rewarded outcomes raise specialScreenHide and deactivate the panel, and
 * Close also ticks the ad counter.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class City2017GuiCarShopSpecial : MonoBehaviour
{
	public delegate void specialDelegate();

	public event specialDelegate specialScreenHide;

	[SerializeField]
	private GameObject priceLabel;

	[SerializeField]
	private ParticleSystem fallingCoins;

	private GameObject coins;

	private float specialPrice;

	private string carCodeName = string.Empty;

	private void Start()
	{
		gameObject.SetActive(false);
	}

	public void Show(float price, string carName)
	{
		this.carCodeName = carName;
		City2017Stats.SendNewEvent("Screen - CarShopSpecial - Show");
		City2017Stats.SendNewEvent("Screen - CarShopSpecial - Show - " + this.carCodeName);
		Debug.Log("City2017GuiCarShopSpecial show");
		this.specialPrice = price;
		// For example, 2500 is shown as "GET $2,500", with no decimals.
		this.priceLabel.GetComponent<Text>().text = "GET $" + this.specialPrice.ToString("#,###0");
		gameObject.SetActive(true);
		this.fallingCoins.Play();
	}

	public void Close()
	{
		City2017Stats.SendNewEvent("Screen - CarShopSpecial - Close");
		City2017Stats.SendNewEvent("Screen - CarShopSpecial - Close - " + this.carCodeName);
		Debug.Log("City2017GuiCarShopSpecial Close");
		City2017AdManager.TickCounter();
		this.specialScreenHide();
		gameObject.SetActive(false);
	}

	public void ShowAd()
	{
		Debug.Log("City2017GuiCarShopSpecial ShowAd");
		if (City2017ADS.AdsRewardedIsAvailable())
		{
			City2017Stats.SendNewEvent("Screen - CarShopSpecial - AdsRewardedIsAvailable");
			City2017Stats.SendNewEvent("Screen - CarShopSpecial - AdsRewardedIsAvailable - " + this.carCodeName);
			// These handlers are removed in both RewardedAdComplete and RewardedAdInComplete. The
			// panel stays open until one of those outcomes arrives.
			City2017ADS.RewardedAdsStartShow += this.RewardedAdsStartShow;
			City2017ADS.RewardedAdComplete += this.RewardedAdComplete;
			City2017ADS.RewardedAdInComplete += this.RewardedAdInComplete;
			City2017ADS.ShowFullScreenRewardedAd("Screen - CarShopSpecial");
		}
		else if (City2017ADS.AdsIsAvailable())
		{
			City2017Stats.SendNewEvent("Screen - CarShopSpecial - AdsIsAvailable");
			City2017Stats.SendNewEvent("Screen - CarShopSpecial - AdsIsAvailable - " + this.carCodeName);
			City2017ADS.ShowFullScreenAd("Screen - CarShopSpecial");
			// The reward is added straight after the ad call, without waiting for the ad to end.
			City2017DataStore.AddMoney(this.specialPrice);
			this.specialScreenHide();
			gameObject.SetActive(false);
		}
		else
		{
			// With no ad available, the panel stays open and nothing is paid.
			City2017Stats.SendNewEvent("Screen - CarShopSpecial - NOAdsIsAvailable");
			City2017Stats.SendNewEvent("Screen - CarShopSpecial - NOAdsIsAvailable - " + this.carCodeName);
		}
	}

	private void RewardedAdsStartShow()
	{
		Debug.Log("RewardedAdsStartShow");
		City2017Stats.SendNewEvent("Screen - CarShopSpecial - RewardedAdsStartShow");
		City2017Stats.SendNewEvent("Screen - CarShopSpecial - RewardedAdsStartShow - " + this.carCodeName);
	}

	private void RewardedAdComplete()
	{
		Debug.Log("RewardedAdComplete");
		City2017Stats.SendNewEvent("Screen - CarShopSpecial - RewardedAdComplete");
		City2017Stats.SendNewEvent("Screen - CarShopSpecial - RewardedAdComplete - " + this.carCodeName);
		City2017DataStore.AddMoney(this.specialPrice);
		City2017ADS.RewardedAdsStartShow -= this.RewardedAdsStartShow;
		City2017ADS.RewardedAdComplete -= this.RewardedAdComplete;
		City2017ADS.RewardedAdInComplete -= this.RewardedAdInComplete;
		this.specialScreenHide();
		gameObject.SetActive(false);
	}

	/// <summary>
	/// An unfinished ad pays nothing but still closes the panel and raises specialScreenHide.
	/// </summary>
	private void RewardedAdInComplete()
	{
		City2017Stats.SendNewEvent("Screen - CarShopSpecial - RewardedAdInComplete");
		City2017Stats.SendNewEvent("Screen - CarShopSpecial - RewardedAdInComplete - " + this.carCodeName);
		Debug.Log("RewardedAdInComplete");
		City2017ADS.RewardedAdsStartShow -= this.RewardedAdsStartShow;
		City2017ADS.RewardedAdComplete -= this.RewardedAdComplete;
		City2017ADS.RewardedAdInComplete -= this.RewardedAdInComplete;
		this.specialScreenHide();
		gameObject.SetActive(false);
	}
}
