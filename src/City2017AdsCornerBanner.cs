/*
 * Animates a clickable corner banner with DOTween fill tweens. Show loads the sprite from
 * City2017SelfAds and fills the image over 0.5 s after displayDelay. On completion it sends a
 * stat, enables clicks and schedules Hide. Hide empties the image after displayTime, and clicking
 * empties it at once; both raise HideComplete. The current tween is kept in tw so it can be
 * paused, resumed or killed.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class City2017AdsCornerBanner : MonoBehaviour
{
    public delegate void cornerBannerDelegate();
    public static event cornerBannerDelegate HideComplete;


    /// <summary>
    /// The seconds the banner stays full before the hide tween starts.
    /// </summary>
    public float displayTime = 35;
	[SerializeField]
	private float displayDelay = 5;
    [SerializeField]
    private Image bannerButtonImage;

    private Tweener tw;
    /// <summary>
    /// True only between a finished show and the hide or click that follows.
    /// </summary>
    private bool clickEnable = false;

    // Use this for initialization
    void Start() {
        // The banner starts empty until Show is called.
        bannerButtonImage.fillAmount = 0;
    }

    /// <summary>
    /// Resumes a tween paused by OnDisable, so the delays continue where they stopped.
    /// </summary>
    void OnEnable()
    {
        if (tw != null)
            tw.Play();
    }

    void OnDisable()
    {
        if (tw != null)
            tw.Pause();
    }

    public void Show()
    {
		bannerButtonImage.sprite = City2017SelfAds.GetCornerBannerSprite();
		// The tween is stored in tw so that enabling, disabling, hiding or clicking can act on it.
		tw = bannerButtonImage.DOFillAmount (1, 0.5f).SetDelay (displayDelay).SetEase(Ease.OutQuint).OnComplete(ShowCompleteEvent); 
    }

    public void ShowCompleteEvent()
    {
        Debug.Log("ShowCompleteEvent");
		City2017Stats.SendNewEvent ("CornerBanner - Show");
        clickEnable = true;
        Hide();
    }


    public void Hide()
    {
        tw = bannerButtonImage.DOFillAmount(0, 0.5f).SetDelay(displayTime).OnComplete(HideCompleteEvent);
    }

    /// <summary>
    /// HideComplete is raised only when someone listens.
    /// </summary>
    public void HideCompleteEvent()
    {
        clickEnable = false;
        if (tw != null)
            tw.Kill(false);
        HideComplete?.Invoke();    
    }

    /// <summary>
    /// Clicks are ignored unless the banner is fully shown. A valid click kills the pending hide
    /// tween, clears the fill at once, raises HideComplete, sends a stat and opens the URL from
    /// City2017SelfAds.
    /// </summary>
    public void GoToGooglePlay()
    {
        if(clickEnable)
        {
            clickEnable = false;
            if (tw != null)
                tw.Kill(false);
            bannerButtonImage.DOFillAmount(0, 0);
            HideComplete?.Invoke();
            Debug.Log("GoToGooglePlay " + City2017SelfAds.GetCornerBannerGameURL());
			City2017Stats.SendNewEvent ("CornerBanner - Press: " + City2017SelfAds.GetCornerBannerCodeName());
            Application.OpenURL(City2017SelfAds.GetCornerBannerGameURL());
        }
    }

}
