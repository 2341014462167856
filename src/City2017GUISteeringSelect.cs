using UnityEngine;

/// <summary>
/// Lets the player pick the steering, then opens the HUD with it. One button per steering type.
/// </summary>
public class City2017GUISteeringSelect : MonoBehaviour
{
	[SerializeField]
	private City2017GUIHUD hud;

	public void Show()
	{
		gameObject.SetActive(true);
	}

	public void SelectWheel()
	{
		Select(City2017UserSteeringType.Wheel);
	}

	public void SelectAccelerator()
	{
		Select(City2017UserSteeringType.ACCELERATOR);
	}

	private void Select(City2017UserSteeringType type)
	{
		City2017UserSettings.SetSterringType(type);
		gameObject.SetActive(false);
		hud.Show(type);
	}
}
