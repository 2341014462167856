using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Screen showing what the road assistance costs.
/// </summary>
public class City2017GUIAssistance : MonoBehaviour
{
	[SerializeField]
	private Text priceText;

	public void Show(float price)
	{
		gameObject.SetActive(true);
		priceText.text = "-$" + string.Format("{0:N0}", price);
	}
}
