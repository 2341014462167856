/*
 * Shows a timed corner bonus offer only when an ad can be shown. It picks fuel, health or cash
 * from the car's fuel and condition, animates the panel in with DOTween, drains a fill bar over
 * bonusTime and then animates the panel out. ShowBonus schedules delayed tweens; the fill tween's
 * completion calls HideBonus, whose last tween calls HideBonusComplete, which kills the fill tween
 * and raises the static HideComplete event. With no ad available, ShowBonus returns false and
 * HideBonusComplete still runs after two seconds.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class City2017GUIBonus : MonoBehaviour
{
    [SerializeField]
    private City2017AdsCornerBonus cornerBonus;
    [SerializeField]
    private Image bonusBackImage;
    [SerializeField]
    private Image bonusButtonImage;
    [SerializeField]
    private Image bonusExtraImage;
    [SerializeField]
    private Image bonusPercentImage;
    [SerializeField]
    private Image bonusExtraBackImage;
    [SerializeField]
    private Sprite[] icons;

    [SerializeField]
    private float bonusTime = 10.0f;
    /// <summary>
    /// Not serialized, so it keeps 4 seconds unless changed in code; with the defaults ShowBonus
    /// sets time to 14 (10 + 4).
    /// </summary>
    private float extraTime = 4.0f;
    [SerializeField]
    private float displayDelay = 5.0f;

    private float time;
    private bool countdownIsActive = false;
    private bool bonusIsAvaliable = true;
    private BonusType bonusType;
    /// <summary>
    /// The fill-drain tween, kept so enable/disable can pause and resume it and HideBonusComplete
    /// can kill it.
    /// </summary>
    private Tweener tw;

    public delegate void cornerBonusDelegate();
    /// <summary>
    /// Static, so every listener hears every instance; raised from HideBonusComplete on both the
    /// shown and the no-ad paths.
    /// </summary>
    public static event cornerBonusDelegate HideComplete;

    // Use this for initialization
    void Start()
    {
        bonusBackImage.enabled = false;
        bonusButtonImage.transform.localScale = Vector3.zero;

        // Collapsed and offset to x 62.5, the same state ShowBonus resets to before growing the
        // panel.
        bonusBackImage.rectTransform.localPosition = new Vector3(62.5f, 0.0f, 0.0f);
        bonusBackImage.rectTransform.sizeDelta = new Vector2(0.0f, 0.0f);

        bonusExtraBackImage.rectTransform.sizeDelta = new Vector2(0.0f, 0.0f);
        bonusExtraImage.rectTransform.sizeDelta = new Vector2(0.0f, 0.0f);
    }

    private void OnEnable()
    {
        // Resumes the countdown that OnDisable paused, so the fill continues from where it
        // stopped.
        if (tw != null)
        {
            tw.Play();
        }
    }

    private void OnDisable()
    {
        if (tw != null)
        {
            tw.Pause();
        }
    }

    public bool ShowBonus(BonusType type)
    {
        if (City2017ADS.AdsRewardedIsAvailable() || City2017ADS.AdsIsAvailable())
        {
            City2017Stats.SendNewEvent("CornerBonus - Ad - Available");
            bonusIsAvaliable = true;
        }
        else
        {
            bonusIsAvaliable = false;
            // Called by name after 2 s so HideComplete listeners are still notified when nothing
            // is shown.
            Invoke("HideBonusComplete", 2.0f);
        }

        if (!bonusIsAvaliable)
        {
            return false;
        }

        // Fuel is checked first: with fuel 0.2 and condition 0.1 the fuel bonus wins; cash only
        // when both are at least 0.3. icons needs at least three entries.
        if (City2017CarSettings.FuelPercent() < 0.3f)
        {
            bonusExtraImage.sprite = icons[1];

            bonusType = BonusType.Fuel;

            City2017Stats.SendNewEvent("CornerBonus - Show - Fuel");
        }
        else if (City2017CarSettings.ConditionPercent() < 0.3f)
        {
            bonusExtraImage.sprite = icons[0];

            bonusType = BonusType.Health;

            City2017Stats.SendNewEvent("CornerBonus - Show - Health");
        }
        else
        {
            bonusExtraImage.sprite = icons[2];

            bonusType = BonusType.Cash;

            City2017Stats.SendNewEvent("CornerBonus - Show - Cash");
        }

        bonusPercentImage.fillAmount = 1.0f;

        bonusIsAvaliable = true;

        time = bonusTime + extraTime;

        countdownIsActive = true;

        //Show bonus animation
        bonusButtonImage.transform.localScale = Vector3.zero;
        // With displayDelay 5, the button scales in over 5–5.8 s, the panel grows to 400x400 from
        // 5 s, then moves to the centre and widens to 900x400 from 5.5 s, and the icon grows from
        // 6 s.
        bonusButtonImage.transform.DOScale(new Vector3(1.0f, 1.0f, 1.0f), 0.8f).SetDelay(displayDelay).SetEase(Ease.OutQuint);

        bonusBackImage.rectTransform.localPosition = new Vector3(62.5f, 0.0f, 0.0f);
        bonusBackImage.rectTransform.sizeDelta = new Vector2(0.0f, 0.0f);
        // The back image is enabled only when this tween really starts, so it stays invisible
        // during the display delay.
        bonusBackImage.rectTransform.DOSizeDelta(new Vector2(400.0f, 400.0f), 1.0f).SetDelay(displayDelay).SetEase(Ease.OutQuint).OnStart(StartAnimation);
        bonusBackImage.transform.DOLocalMove(new Vector3(0.0f, 0.0f, 0.0f), 1.0f).SetDelay(displayDelay + 0.5f).SetEase(Ease.OutQuint);
        bonusBackImage.rectTransform.DOSizeDelta(new Vector2(900.0f, 400.0f), 1.0f).SetDelay(displayDelay + 0.5f).SetEase(Ease.OutQuint);

        bonusExtraBackImage.rectTransform.sizeDelta = new Vector2(0.0f, 0.0f);
        bonusExtraBackImage.rectTransform.DOSizeDelta(new Vector2(110.0f, 110.0f), 0.8f).SetDelay(displayDelay + 1.0f).SetEase(Ease.OutQuint);

        bonusExtraImage.rectTransform.sizeDelta = new Vector2(0.0f, 0.0f);
        bonusExtraImage.rectTransform.DOSizeDelta(new Vector2(110.0f, 110.0f), 0.8f).SetDelay(displayDelay + 1.0f).SetEase(Ease.OutQuint);

        // The fill drains from 1 to 0 over bonusTime from 2 s after the display delay, then
        // HideBonus runs. Kept in tw so it can be paused or killed.
        tw = bonusPercentImage.DOFillAmount(0.0f, bonusTime).SetDelay(displayDelay + 2.0f).OnComplete(HideBonus);

        return true;
    }

    void StartAnimation()
    {
        bonusBackImage.enabled = true;
    }

    public void HideBonus()
    {
        // False only after ShowBonus found no ad, in which case nothing was animated in and the
        // timed HideBonusComplete handles notification.
        if (!bonusIsAvaliable)
        {
            return;
        }

        countdownIsActive = false;

        //Hide bonus animation
        bonusExtraBackImage.rectTransform.DOSizeDelta(new Vector2(0.0f, 0.0f), 0.4f).SetEase(Ease.OutQuint);
        bonusExtraImage.rectTransform.DOSizeDelta(new Vector2(0.0f, 0.0f), 0.4f).SetEase(Ease.OutQuint);
        bonusBackImage.transform.DOLocalMove(new Vector3(62.5f, 0.0f, 0.0f), 0.5f).SetDelay(0.4f).SetEase(Ease.OutQuint);
        bonusBackImage.rectTransform.DOSizeDelta(new Vector2(400.0f, 400.0f), 0.5f).SetDelay(0.4f).SetEase(Ease.OutQuint);
        bonusButtonImage.transform.DOScale(new Vector3(0.0f, 0.0f, 1.0f), 0.4f).SetDelay(0.9f).SetEase(Ease.OutQuint);
        bonusBackImage.rectTransform.DOSizeDelta(new Vector2(0.0f, 0.0f), 0.4f).SetDelay(0.9f).SetEase(Ease.OutQuint).OnComplete(HideBonusComplete);

        bonusIsAvaliable = true;
    }

    public void HideBonusComplete()
    {
        bonusBackImage.enabled = false;

        if (tw != null)
        {
            // Killing without completing stops OnComplete, so if HideBonus was called before the
            // fill finished it is not called a second time.
            tw.Kill();
        }

        HideComplete?.Invoke();
    }

    public BonusType GetBonusType()
    {
        return bonusType;
    }
}
