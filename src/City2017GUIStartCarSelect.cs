using UnityEngine;

/// <summary>
/// The car-select screen, opened at the home spot.
/// </summary>
public class City2017GUIStartCarSelect : MonoBehaviour
{
	public void ShowHome()
	{
		gameObject.SetActive(true);
	}
}
