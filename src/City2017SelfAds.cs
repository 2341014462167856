/*
 * Fetches banner settings for this game from a remote service and serves bottom and corner banner
 * data to other code through static getters. Start records the instance and starts
 * DownloadSettings. On a valid reply, DownloadSettings stores the names and codes and starts both
 * image downloads at once. Each image coroutine marks its banner ready only when its image loads.
 * Until then, or if it fails, the getters fall back to the inspector values on the recorded
 * instance, so they need Start to have run first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class City2017SelfAds : MonoBehaviour
{
	[SerializeField]
	private string gameURL = string.Empty;
	// The CITY2017_SELFADS_URL setting points the settings download at another server.
	protected static string settingsUrl => System.Environment.GetEnvironmentVariable("CITY2017_SELFADS_URL") ?? "http://selfads-host.example/selfad/AdSettings.php";
	protected static Texture bannerTexture;
	private static string bottomBannerGameName;
	private static string cornerBannerGameName;
	private static string bottomBannerImageURL;
	private static string cornerBannerImageURL;
	private static string bottomBannerCodeName;
	private static string cornerBannerCodeName;
	private static Sprite bottomBannerSprite;
	private static Sprite cornerBannerSprite;
	private static bool bottomBannerIsOk;
	private static bool cornerBannerIsOk;
	[SerializeField]
	private Sprite staticBottomBannerSprite;
	[SerializeField]
	private Sprite staticCornerBannerSprite;
	[SerializeField]
	private string staticBottomBannerGameName;
	[SerializeField]
	private string staticCornerBannerGameName;
	[SerializeField]
	private string staticBottomBannerCodeName;
	[SerializeField]
	private string staticCornerBannerCodeName;

	private static City2017SelfAds INSTANCE;

	// Use this for initialization
	void Start()
	{
		INSTANCE = this;
		StartCoroutine("DownloadSettings");
	}

	private IEnumerator DownloadSettings()
	{
		// The product name is sent as the game query parameter, and the full request URL is kept
		// in gameURL.
		string url = settingsUrl + "?game=" + Application.productName;
		gameURL = url;
		WWW www = new WWW(url);
		yield return www;
		if (!string.IsNullOrEmpty(www.error))
		{
			Debug.Log("DownloadSettings error " + www.error);
		}
		else
		{
			// The reply is fields joined by '*': the word settings, then the game name, image URL
			// and code name for the bottom banner, then the same three for the corner banner,
			// seven fields in all.
			string[] words = www.text.Split(new char[] { '*' });
			int count = words.Length;
			for (int i = 0; i < count; i++)
			{
				Debug.Log("param "+i+": "+words[i]);
			}
			if (words[0] == "settings")
			{
				bottomBannerGameName = words[1];
				bottomBannerImageURL = words[2];
				bottomBannerCodeName = words[3];

				cornerBannerGameName = words[4];
				cornerBannerImageURL = words[5];
				cornerBannerCodeName = words[6];

				// Because the inspector names and codes are overwritten here, a later image
				// failure leaves the getters returning the downloaded name and code with the
				// inspector sprite.
				staticBottomBannerGameName = bottomBannerGameName;
				staticCornerBannerGameName = cornerBannerGameName;
				staticBottomBannerCodeName = bottomBannerCodeName;
				staticCornerBannerCodeName = cornerBannerCodeName;
				// The two downloads run side by side, so either banner can become ready first.
				StartCoroutine(DownloadBottomImage(bottomBannerImageURL));
				StartCoroutine(DownloadCornerImage(cornerBannerImageURL));
			}
			else
			{
				Debug.Log("Settings Error");
			}
		}
	}

	private IEnumerator DownloadBottomImage(string imageUrl)
	{
		Debug.Log("DownloadBottomImage " + imageUrl);
		WWW www = new WWW(imageUrl);
		yield return www;
		if (!string.IsNullOrEmpty(www.error))
		{
			Debug.Log("DownloadSettings error " + www.error);
		}
		else
		{
			// LoadImageIntoTexture gives the texture the downloaded image's size and pixels.
			Texture2D tex = new Texture2D(2, 2, TextureFormat.DXT1, false);
			www.LoadImageIntoTexture(tex);
			Rect rect = new Rect(0, 0, tex.width, tex.height);
			// The sprite covers the whole loaded image, with its pivot at the center and 100
			// pixels per unit.
			bottomBannerSprite = Sprite.Create(tex, rect, new Vector2(0.5f, 0.5f), 100.0f);
			// Set last, so the getters switch to the downloaded sprite only once it exists.
			bottomBannerIsOk = true;
		}
	}

	private IEnumerator DownloadCornerImage(string imageUrl)
	{
		Debug.Log("DownloadCornerImage " + imageUrl);
		WWW www = new WWW(imageUrl);
		yield return www;
		if (!string.IsNullOrEmpty(www.error))
		{
			Debug.Log("DownloadSettings error " + www.error);
		}
		else
		{
			Texture2D tex = new Texture2D(2, 2, TextureFormat.DXT1, false);
			www.LoadImageIntoTexture(tex);
			Rect rect = new Rect(0, 0, tex.width, tex.height);
			cornerBannerSprite = Sprite.Create(tex, rect, new Vector2(0.5f, 0.5f), 100.0f);
			cornerBannerIsOk = true;
		}
	}

	/// <summary>
	/// Both branches add the same store link prefix to the game name; only the source of the name
	/// differs.
	/// </summary>
	public static string GetBottomBannerGameURL()
	{
		if (!bottomBannerIsOk)
		{
			return "market://details?id=" + INSTANCE.staticBottomBannerGameName;
		}
		return "market://details?id=" + bottomBannerGameName ;
	}

	public static Sprite GetBottomBannerSprite()
	{
		if (!bottomBannerIsOk)
		{
			return INSTANCE.staticBottomBannerSprite;
		}
		return bottomBannerSprite;
	}

	public static string GetBottomBannerCodeName()
	{
		if (!bottomBannerIsOk)
		{
			return INSTANCE.staticBottomBannerCodeName;
		}
		return  bottomBannerCodeName ;
	}

	public static string GetCornerBannerGameURL()
	{
		if (!cornerBannerIsOk)
		{
			return "market://details?id=" + INSTANCE.staticCornerBannerGameName;
		}
		return "market://details?id=" + cornerBannerGameName ;
	}

	public static Sprite GetCornerBannerSprite()
	{
		if (!cornerBannerIsOk)
		{
			return INSTANCE.staticCornerBannerSprite;
		}
		return cornerBannerSprite;
	}

	public static string GetCornerBannerCodeName()
	{
		if (!cornerBannerIsOk)
		{
			return INSTANCE.staticCornerBannerCodeName;
		}
		return cornerBannerCodeName ;
	}
}
