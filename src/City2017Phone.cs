using UnityEngine;

/// <summary>
/// The in-game phone: its normal view, or the fare view while a ride runs.
/// </summary>
public class City2017Phone : MonoBehaviour
{
	[SerializeField]
	private GameObject normalView;
	[SerializeField]
	private GameObject fareView;

	public void StartFare(float maxTime, float maxPrice, float maxTip)
	{
		City2017Fare.StartFare(maxTime, maxPrice, maxTip);
	}

	public void ShowFare()
	{
		normalView.SetActive(false);
		fareView.SetActive(true);
	}

	public void ShowNormal()
	{
		fareView.SetActive(false);
		normalView.SetActive(true);
	}
}
