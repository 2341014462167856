/*
 * A panel that is inactive after Start and appears on Show; Close raises oppsScreenHide to its
 * subscribers and then deactivates the panel.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class City2017GuiCarShopOpps : MonoBehaviour
{
	public delegate void noMoneyOppsDelegate();

	public event noMoneyOppsDelegate oppsScreenHide;

	[SerializeField]
	private GameObject backImage;

	[SerializeField]
	private GameObject panel;

	[SerializeField]
	private GameObject okButton;

	private void Start()
	{
		gameObject.SetActive(false);
	}

	public void Show()
	{
		gameObject.SetActive(true);
	}

	public void Close()
	{
		this.oppsScreenHide();
		gameObject.SetActive(false);
	}
}
