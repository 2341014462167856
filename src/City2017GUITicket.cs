/*
 * Shows a ticket with a price and a text on its own canvas for a fixed time, then hides it. After
 * 1 s the canvas turns on and the ticket scales in, and the texts fade in 0.75 s later. Everything
 * fades out 2.5 s after the canvas turns on, and the canvas turns off 1.75 s after that, 5.25 s
 * after the call. isFree blocks a second ticket for that whole time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class City2017GUITicket : MonoBehaviour {

    [SerializeField]
    private Image bonusBackImage;
    
    [SerializeField]
    private Image bonusButtonImage;

    [SerializeField]
    private Text ticketText;

    [SerializeField]
    private Text priceText;

    private bool isFree = true;

	// Use this for initialization
	void Start () {

        GetComponent<Canvas>().enabled = false;
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public void ShowTicket(float price, string text) {

        // A call made while a ticket is showing is dropped, not queued.
        if (!isFree) { return; }
        isFree = false;

        StartCoroutine(ShowTextDelay(price, text));
    }

    IEnumerator ShowTextDelay(float price, string text) {

        yield return new WaitForSeconds(1);

        // The price prints with float formatting, so 150 gives "-$150" and 12.5 gives "-$12.5".
        priceText.text = "-$" + price;
        ticketText.text = text;

        GetComponent<Canvas>().enabled = true;

        ticketText.CrossFadeAlpha(0f, 0f, false);
        priceText.CrossFadeAlpha(0f, 0f, false);

        // The width starts at zero so the ticket opens sideways to full size.
        this.transform.localScale = new Vector3(0, 1, 1);

        this.transform.DOScale(new Vector3(1, 1, 1), 0.4f).SetEase(Ease.OutQuint).SetDelay(0.5f);

        bonusBackImage.CrossFadeAlpha(1f, 0f, false);
        bonusButtonImage.CrossFadeAlpha(1f, 0f, false);

        bonusButtonImage.rectTransform.sizeDelta = new Vector2(0, 0);
        
        // The button grows from zero to a fixed 77.8 by 80.1 once the ticket has begun opening.
        bonusButtonImage.rectTransform.DOSizeDelta(new Vector2(77.8f, 80.1f), 0.5f, false).SetEase(Ease.OutQuint).SetDelay(0.75f);

        // Both coroutines start now, so their waits count from the moment the canvas turns on.
        StartCoroutine("ShowText");
        StartCoroutine("Hide");
    }

    IEnumerator ShowText() {

        yield return new WaitForSeconds(0.75f);

        ticketText.CrossFadeAlpha(1f, 0.25f, false);
        priceText.CrossFadeAlpha(1f, 0.25f, false);
    }

    IEnumerator Hide() {
        yield return new WaitForSeconds(2.5f);

        ticketText.CrossFadeAlpha(0f, 0.25f, false);
        priceText.CrossFadeAlpha(0f, 0.25f, false);
        bonusButtonImage.CrossFadeAlpha(0f, 0.25f, false);
        bonusBackImage.CrossFadeAlpha(0f, 0.25f, false);

        StartCoroutine("HideComplete");
    }

    IEnumerator HideComplete() {

        yield return new WaitForSeconds(1.75f);

        GetComponent<Canvas>().enabled = false;

        this.isFree = true;
    }
}
