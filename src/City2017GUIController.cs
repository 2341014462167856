/*
 * Switches the summary, fuel, assistance and service panels on and off, and passes fare and fail
 * calls on to the phone and fail-ticket components. Each delayable Show can activate its canvas at
 * once or after a wait: six seconds for the summary and half a second for fuel, both through
 * coroutines started by name, and two seconds for service through Invoke. Hiding the summary also
 * returns the phone to its normal view.
 */
using System.Collections;
using UnityEngine;

public class City2017GUIController : MonoBehaviour
{
	[SerializeField]
	private GameObject summaryCanvas;

	[SerializeField]
	private GameObject fuelCanvas;

	[SerializeField]
	private GameObject assistanceCanvas;

	[SerializeField]
	private GameObject serviceCanvas;

	[SerializeField]
	private City2017Phone phone;

	[SerializeField]
	private City2017GUIFailTicket failTicket;

	private void Start()
	{
	}

	private void Update()
	{
	}

	/// <summary>
	/// The canvas is activated before Show is called, so the summary component runs on an active
	/// object; price, tip, time bonus and wallet are read at the moment of showing, not at the
	/// moment of the call.
	/// </summary>
	public void ShowSummary(bool delay = true)
	{
		if (delay)
		{
			// Started by string name, so StopCoroutine("ShowSummaryDelay") can cancel the pending
			// showing during the six seconds.
			StartCoroutine("ShowSummaryDelay");
		}
		else
		{
			this.summaryCanvas.SetActive(true);
			this.summaryCanvas.GetComponent<City2017GUISummary>().Show(City2017Fare.GetPrice(), City2017Fare.GetTip(), City2017Fare.GetTimeBonus(), City2017DataStore.GetWallet(), true, 5);
		}
	}

	private IEnumerator ShowSummaryDelay()
	{
		yield return new WaitForSeconds(6f);
		this.summaryCanvas.SetActive(true);
		this.summaryCanvas.GetComponent<City2017GUISummary>().Show(City2017Fare.GetPrice(), City2017Fare.GetTip(), City2017Fare.GetTimeBonus(), City2017DataStore.GetWallet(), true, 5);
	}

	public void HideSummary()
	{
		this.summaryCanvas.SetActive(false);
		this.phone.ShowNormal();
	}

	public void ShowFuel(bool delay = true)
	{
		if (delay)
		{
			StartCoroutine("ShowFuelDelay");
		}
		else
		{
			this.fuelCanvas.SetActive(true);
			this.fuelCanvas.GetComponent<City2017GUIFuel>().Show();
		}
	}

	private IEnumerator ShowFuelDelay()
	{
		yield return new WaitForSeconds(0.5f);
		this.fuelCanvas.SetActive(true);
		this.fuelCanvas.GetComponent<City2017GUIFuel>().Show();
	}

	public void HideFuel()
	{
		this.fuelCanvas.SetActive(false);
	}

	public void StartFare(float maxTime, float maxPrice, float maxTip)
	{
		this.phone.StartFare(maxTime, maxPrice, maxTip);
		this.phone.ShowFare();
	}

	public void ShowAssistance()
	{
		Debug.Log("ShowAssistance");
		this.assistanceCanvas.SetActive(true);
		this.assistanceCanvas.GetComponent<City2017GUIAssistance>().Show(1000f);
	}

	public void ShowFailTicket(City2017FailType type)
	{
		this.failTicket.ShowTicket(type);
	}

	public void ShowService(bool delay = true)
	{
		if (delay)
		{
			// A pending call can be stopped with CancelInvoke("ShowServiceDelay") during the two
			// seconds.
			Invoke("ShowServiceDelay", 2f);
		}
		else
		{
			this.serviceCanvas.SetActive(true);
			this.serviceCanvas.GetComponent<City2017GUIService>().Show();
		}
	}

	private void ShowServiceDelay()
	{
		this.serviceCanvas.SetActive(true);
		this.serviceCanvas.GetComponent<City2017GUIService>().Show();
	}

	public void HideService()
	{
		this.serviceCanvas.SetActive(false);
	}
}
