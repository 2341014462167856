/*
 * Shows a daily bonus screen that rewards visits on consecutive days. Start calls Reset, which
 * hides the panels and moves the wallet and banner off their rest positions. A call to CheckBonus
 * shrinks the loader, and 0.5 s later GetActiveDay reads the saved run date from PlayerPrefs and
 * picks one of three paths: the next day advances the bonus day, the same day skips to the start
 * screen, and any other gap restarts at day 0. The show sequence is a chain of tweens linked by
 * OnComplete callbacks. Hide pays crash[activeDay] and, like the skip path, ends in HideComplete,
 * which opens the start screen and destroys this object.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;

public class City2017GUIDailyBonus : MonoBehaviour
{
	/// <summary>
	/// Length of the bonus cycle; dayCaption, payCaption and crash must each hold at least this
	/// many entries, because the loops and activeDay index them up to dayCount - 1.
	/// </summary>
	private int dayCount = 5;
	/// <summary>
	/// Every date read or saved here is DateTime.Now moved forward by this many days.
	/// </summary>
	private int testDay = 11;

	[SerializeField] private Image backImage;

	[SerializeField] private GameObject playButton;
	[SerializeField] private GameObject walletLabel;
	[SerializeField] private GameObject nameLabel;
	[SerializeField] private GameObject bottomBanner;
	[SerializeField] private GameObject centerPanel;
	[SerializeField] private GameObject bottomLine;
	[SerializeField] private GameObject[] dayCaption;
	[SerializeField] private GameObject[] payCaption;
	[SerializeField] private Color whiteOn;
	[SerializeField] private Color goldOn;
	[SerializeField] private Color whiteOff;
	[SerializeField] private Color goldOff;
	[SerializeField] private Color whiteDisable;
	[SerializeField] private Color goldDisable;
	/// <summary>
	/// Zero-based index of the current bonus day, from 0 to dayCount - 1, set by AddBonus. It picks
	/// the highlighted captions and the crash payout.
	/// </summary>
	private int activeDay;
	/// <summary>
	/// When true, GetActiveDay treats every visit as a first run and restarts the cycle.
	/// </summary>
	private bool reset = false;
	private bool hidden = false;
	[SerializeField] private City2017GUIStart guiStartScreen;

	[SerializeField] private float[] crash;

	[SerializeField] private GameObject loader;

	void Start ( ) 
	{
		Reset ( );
	}

	public void CheckBonus ( ) 
	{
		loader.transform.DOScale (Vector3.zero, 0.5f).SetEase (Ease.OutQuint).OnComplete (DestroyLoader);

		// Invoke by name runs GetActiveDay after the same 0.5 s the loader takes to shrink.
		Invoke ("GetActiveDay", 0.5f);
	}

	public void DestroyLoader()
	{
		Destroy (loader);
	}

	void GetActiveDay ( ) 
	{
		DateTime testNow = DateTime.Now.AddDays (testDay);

		// A stored -1 means no date has been saved yet, so the cycle starts at day 0.
		if ( PlayerPrefs.GetInt ("LastRunDay", -1) == -1 || reset )
		{
			Debug.Log ("GetActiveDay first run");

			PlayerPrefs.SetInt ("LastRunDay", testNow.Day);
			PlayerPrefs.SetInt ("LastRunMonth", testNow.Month);
			PlayerPrefs.SetInt ("LastRunYear", testNow.Year);

			AddBonus (-1);
		}
		else
		{
			DateTime lastRun = new DateTime (PlayerPrefs.GetInt ("LastRunYear", 1), PlayerPrefs.GetInt ("LastRunMonth", 1), PlayerPrefs.GetInt ("LastRunDay", 2000));
			DateTime nextDay = lastRun.AddDays (1);

			Debug.Log ("lastRun: " + lastRun);
			Debug.Log ("nextDay: " + nextDay);
			Debug.Log ("today: " + testNow);	

			// The saved date is Mar 3, so nextDay is Mar 4. A visit on Mar 4 continues the streak,
			// a visit on Mar 3 goes to GoToNextScreen, and a visit on Mar 6 reaches ResetBonus.
			if ( nextDay.Day == testNow.Day && nextDay.Month == testNow.Month && nextDay.Year == testNow.Year )
			{
				int lastPlayedDay = PlayerPrefs.GetInt ("LastBonusDay", 0);
				AddBonus (lastPlayedDay);
			}
			else if ( lastRun.Day == testNow.Day && lastRun.Month == testNow.Month && lastRun.Year == testNow.Year )
			{
				GoToNextScreen ( );
			}
			else
			{
				ResetBonus ( );
			}
		}
	}

	void AddBonus ( int day ) 
	{	
		Debug.Log ("AddBonus");

		City2017Stats.SendNewEvent ("Screen - DailyBonus - Show");
		City2017Stats.SendNewEvent ("Screen - DailyBonus - Day: " + day);

		// The stored index is advanced and wraps at dayCount: -1 becomes 0, 2 becomes 3, and 4
		// becomes 5, which wraps to 0.
		activeDay = day;
		activeDay ++;

		if ( activeDay == dayCount )
		{
			activeDay = 0;
		}

		// Saving before Show lets the next consecutive visit continue from this index. Rewriting
		// the run date makes a second visit on the same day take the GoToNextScreen path.
		PlayerPrefs.SetInt ("LastBonusDay", activeDay);

		DateTime testNow = DateTime.Now.AddDays (testDay);
		PlayerPrefs.SetInt ("LastRunDay", testNow.Day);
		PlayerPrefs.SetInt ("LastRunMonth", testNow.Month);
		PlayerPrefs.SetInt ("LastRunYear", testNow.Year);

		Show ( );
	}

	void ResetBonus ( )
	{
		Debug.Log ("ResetBonus");

		AddBonus (-1);
	}

	void GoToNextScreen ( )
	{
		Debug.Log ("GoToNextScreen");

		City2017Stats.SendNewEvent ("Screen - DailyBonus - ShowNextScreen");

		// Slides the wallet and banner back from the offsets set by Reset, then hands over to the
		// start screen without paying anything.
		walletLabel.transform.DOMove (new Vector3(walletLabel.transform.position.x, walletLabel.transform.position.y - 60f * Screen.currentResolution.height / 540f, 0), 1, false).SetEase (Ease.OutQuint).SetDelay (1);
		bottomBanner.transform.DOMove (new Vector3(bottomBanner.transform.position.x, bottomBanner.transform.position.y + 135f * Screen.currentResolution.height / 540f, 0), 1, false).SetEase (Ease.OutQuint).SetDelay (1).OnComplete (HideComplete);
	}

	void Reset ( ) 
	{
		centerPanel.SetActive (false);
		playButton.SetActive (false);
		bottomLine.SetActive (false);

		for (int i = 0; i < dayCount; i ++ )
		{
			dayCaption [i].GetComponent<Text> ( ).color = whiteDisable;
			payCaption [i].GetComponent<Text> ( ).color = goldDisable;
		}

		backImage.CrossFadeAlpha (1, 0, false);

		walletLabel.GetComponent<Text> ( ).text = "$ " + City2017DataStore.GetWallet ().ToString("#,###0");
		Color nameColor = nameLabel.GetComponent<Text> ( ).color;
		nameColor.a = 0;
		nameLabel.GetComponent<Text> ( ).color = nameColor;

		// Moves the wallet up and the banner down by amounts scaled to screen height, 60 and 135
		// per 540 px, which is 120 and 270 at 1080. Show and GoToNextScreen move them back by the
		// same amounts, so this must run once before either of them.
		walletLabel.transform.position = new Vector3(walletLabel.transform.position.x, walletLabel.transform.position.y + 60f * Screen.currentResolution.height / 540f, 0);		
		bottomBanner.transform.position = new Vector3(bottomBanner.transform.position.x, bottomBanner.transform.position.y - 135f * Screen.currentResolution.height / 540f, 0);
	}

	void Show ( ) 
	{
		bottomBanner.GetComponent<Image> ( ).sprite = City2017SelfAds.GetBottomBannerSprite ( );

		walletLabel.transform.DOMove (new Vector3(walletLabel.transform.position.x, walletLabel.transform.position.y - 60f * Screen.currentResolution.height / 540f, 0), 1, false).SetEase (Ease.OutQuint).SetDelay (1);
		bottomBanner.transform.DOMove (new Vector3(bottomBanner.transform.position.x, bottomBanner.transform.position.y + 135f * Screen.currentResolution.height / 540f, 0), 1, false).SetEase (Ease.OutQuint).SetDelay (1);
		// The name fade starts once the 1 s slides end, and its OnComplete begins the chain:
		// center panel, days, active day, bottom line, button.
		nameLabel.GetComponent<Text> ( ).DOFade (1, 1).SetDelay (2).OnComplete (ShowCenterPanel);
	}

	public void ShowCenterPanel ( )
	{
		Vector2 panelSize = centerPanel.GetComponent<RectTransform>( ).sizeDelta;
		// The designed size is read first so the tween can grow the panel from zero width back to
		// it.
		centerPanel.GetComponent<RectTransform>( ).sizeDelta = new Vector2 (0, panelSize.y);

		centerPanel.GetComponent<RectTransform>( ).DOSizeDelta (panelSize, 0.5f, false).OnComplete (ShowDays);

		centerPanel.SetActive (true);
	}

	public void ShowDays ( )
	{
		for (int i = 0; i < dayCount; i ++ )
		{
			// Captions brighten one after another, 0.2 s apart; with five days the last one starts
			// at 0.8 s and ends at 1.8 s.
			dayCaption [i].GetComponent<Text> ( ).DOColor (whiteOff, 1).SetDelay (0.2f * i);
			payCaption [i].GetComponent<Text> ( ).DOColor (goldOff, 1).SetDelay (0.2f * i);
		}

		ShowDay ( );
	}

	public void ShowDay ( )
	{
		// The 2 s delay lets the staggered fades finish before the active day switches to the
		// highlight colours.
		dayCaption [activeDay].GetComponent<Text> ( ).DOColor (whiteOn, 0.5f).SetDelay (2);
		payCaption [activeDay].GetComponent<Text> ( ).DOColor (goldOn, 0.5f).SetDelay (2).OnComplete (ShowBottomLine);
	}

	public void ShowBottomLine ( )
	{
		Vector2 lineSize = bottomLine.GetComponent<RectTransform>( ).sizeDelta;
		bottomLine.GetComponent<RectTransform>( ).sizeDelta = new Vector2 (0, lineSize.y);

		bottomLine.GetComponent<RectTransform>( ).DOSizeDelta (lineSize, 0.3f, false).OnComplete (ShowButton);

		bottomLine.SetActive (true);
	}

	public void ShowButton ( )
	{
		Vector2 buttonSize = playButton.GetComponent<RectTransform>( ).sizeDelta;
		// The button grows on both axes from zero, unlike the panel and line, which grow only in
		// width.
		playButton.GetComponent<RectTransform>( ).sizeDelta = new Vector2 (0, 0);

		playButton.GetComponent<RectTransform>( ).DOSizeDelta (buttonSize, 0.3f, false);

		playButton.SetActive (true);
	}

	public void Hide ()
	{
		// The play button stays up while it shrinks; a second press pays nothing more.
		if ( hidden )
		{
			return;
		}
		hidden = true;

		for (int i = 0; i < dayCount; i ++ )
		{
			dayCaption [i].GetComponent<Text> ( ).DOColor (whiteDisable, 0.5f);
			payCaption [i].GetComponent<Text> ( ).DOColor (goldDisable, 0.5f);
		}

		nameLabel.GetComponent<Text> ( ).DOFade (0, 1);
		playButton.GetComponent<RectTransform>( ).DOSizeDelta (Vector2.zero, 0.5f, false);

		bottomLine.GetComponent<RectTransform>( ).DOSizeDelta (new Vector2 (0, bottomLine.GetComponent<RectTransform>( ).sizeDelta.y), 0.5f, false);
		centerPanel.GetComponent<RectTransform>( ).DOSizeDelta (new Vector2 (0, centerPanel.GetComponent<RectTransform>( ).sizeDelta.y), 0.5f, false).SetDelay (0.5f).OnComplete (HideComplete);

		// The payout is taken from crash at the current day index.
		City2017DataStore.AddMoney (crash[activeDay]);

		walletLabel.GetComponent<Text> ( ).text = "$ " + City2017DataStore.GetWallet ().ToString ("#,###0");

		City2017SoundManager.PlayButtonSound1 ( );
	}

	public void HideComplete ( )
	{
		guiStartScreen.gameObject.SetActive (true);
		guiStartScreen.Show ( );

		// Once the start screen is active, this screen removes itself, so each path through it
		// runs only once.
		Destroy (this.gameObject);
	}

	public void GoToGooglePlay ( )
	{
		Debug.Log ("GoToGooglePlay " + City2017SelfAds.GetBottomBannerGameURL());
		City2017Stats.SendNewEvent ("Screen - DailyBonus - Banner - Press: " + City2017SelfAds.GetBottomBannerCodeName());

		// Opens the link that City2017SelfAds returns for the banner currently shown.
		Application.OpenURL (City2017SelfAds.GetBottomBannerGameURL ( ));
	}
}
