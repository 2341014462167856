/*
 * Shows a failure ticket for a City2017FailType. Start disables the Canvas, so nothing appears
 * until ShowTicket sets the text and icon, re-enables the Canvas and starts the open tweens. Two
 * coroutines then fade the text in at 0.75 s and fade everything out at 2.5 s. A last coroutine
 * disables the Canvas 1.75 s after that.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class City2017GUIFailTicket : MonoBehaviour
{
	[SerializeField] private Image bonusBackImage;
	[SerializeField] private Image bonusButtonImage;
	[SerializeField] private Sprite damagedIcon;
	[SerializeField] private Sprite gasIcon;
	[SerializeField] private Sprite timeIcon;

	[SerializeField] private Text captionText;
	[SerializeField] private Text ticketText;

	void Start ( ) 
	{
		GetComponent<Canvas> ( ).enabled = false;
	}

	void Update ( ) 
	{
		
	}

	public void ShowTicket ( City2017FailType type ) 
	{
		switch (type) 
		{
			case City2017FailType.Damaged:
				ticketText.text = "CAR DEMAGED";
				bonusButtonImage.sprite = damagedIcon;
				break;

			case City2017FailType.Gas:
				ticketText.text = "OUT OF GAS";
				bonusButtonImage.sprite = gasIcon;
				break;

			case City2017FailType.Time:
				ticketText.text = "OUT OF TIME";
				bonusButtonImage.sprite = timeIcon;
				break;

			// Fail types not listed keep the text and icon from the previous ticket.
			default:
				break;
		}

		GetComponent<Canvas> ( ).enabled = true;

		// Zero-duration fades hide both texts at once; ShowText brings them back after the ticket
		// has widened.
		ticketText.CrossFadeAlpha (0, 0, false);
		captionText.CrossFadeAlpha (0, 0, false);

		// The ticket starts squashed to zero width and widens over 0.4 s after a 0.5 s delay.
		transform.localScale = new Vector3 (0, 1, 1);
		transform.DOScale (new Vector3(1, 1, 1), 0.4f).SetEase (Ease.OutQuint).SetDelay (0.5f);

		bonusBackImage.CrossFadeAlpha (1, 0, false);
		bonusButtonImage.CrossFadeAlpha (1, 0, false);
		bonusButtonImage.rectTransform.sizeDelta = new Vector2 (0, 0);
		bonusButtonImage.rectTransform.DOSizeDelta (new Vector2 (77.8f, 80.1f), 0.5f, false).SetEase (Ease.OutQuint).SetDelay (0.75f);

		// Both coroutines start now and run side by side, so the 2.5 s in Hide counts from this
		// call, not from the end of ShowText.
		StartCoroutine ("ShowText");
		StartCoroutine ("Hide");
	}

	IEnumerator ShowText ( ) 
	{
		yield return new WaitForSeconds (0.75f);

		ticketText.CrossFadeAlpha (1, 0.25f, false);
		captionText.CrossFadeAlpha (1, 0.25f, false);
	}

	IEnumerator Hide ( ) 
	{
		yield return new WaitForSeconds (2.5f);

		ticketText.CrossFadeAlpha (0, 0.25f, false);
		captionText.CrossFadeAlpha (0, 0.25f, false);

		bonusBackImage.CrossFadeAlpha (0, 0.25f, false);
		bonusButtonImage.CrossFadeAlpha (0, 0.25f, false);

		StartCoroutine ("HideComplete");
	}

	IEnumerator HideComplete ( ) 
	{
		// Waits past the 0.25 s fades, so the Canvas turns off 4.25 s after ShowTicket.
		yield return new WaitForSeconds (1.75f);

		GetComponent<Canvas> ( ).enabled = false;
	}
}
