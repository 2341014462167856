/*
 * Animates one HUD stat bar. SetProgress tweens the fill amount, and Show and Hide fade the icon,
 * bar and background together with one duration and delay.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class City2017HudCarStatBar : MonoBehaviour {

    [SerializeField]
    private Image iconImage;

    [SerializeField]
    private Image progressImage;

    [SerializeField]
    private Image backImage;
    
	// Use this for initialization
	void Start () {
		
	}
	
    public void SetProgress(float progress, float time = 0.5f, float delay = 0)
    {
        // Progress is a fill amount from 0 to 1; for example, 0.5 fills half the bar over the
        // default 0.5 s.
        progressImage.DOFillAmount(progress, time).SetDelay(delay);
    }

    public void Hide(float duration, float delay)
    {
        iconImage.DOFade(0, duration).SetDelay(delay);
        progressImage.DOFade(0, duration).SetDelay(delay);
        backImage.DOFade(0, duration).SetDelay(delay);
    }

    public void Show(float duration, float delay)
    {
        iconImage.DOFade(1, duration).SetDelay(delay);
        progressImage.DOFade(1, duration).SetDelay(delay);
        backImage.DOFade(1, duration).SetDelay(delay);
    }
}
