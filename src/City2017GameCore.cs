using UnityEngine;

/// <summary>
/// Ties the car services and the ride together: the 3D phone, the car's status after a stop, and
/// the end of a ride.
/// </summary>
public class City2017GameCore : MonoBehaviour
{
	[SerializeField]
	private GameObject phone3d;
	[SerializeField]
	private City2017GUIController guiController;
	private static City2017GameCore INSTANCE;

	// Use this for initialization
	void Start ()
	{
		INSTANCE = this;
	}

	public static void Hide3dPhone()
	{
		if (!INSTANCE) return;
		INSTANCE.phone3d.SetActive(false);
	}

	/// <summary>
	/// Called when the car leaves the fuel pump: the phone comes back and the car runs again.
	/// </summary>
	public static void StartRefuelingPump()
	{
		ShowPhoneAndRun();
	}

	/// <summary>
	/// Called when the car leaves the service: the phone comes back and the car runs again.
	/// </summary>
	public static void StartRepairCar()
	{
		ShowPhoneAndRun();
	}

	public static void EndCarService()
	{
		City2017CarSettings.SetCarStatus(CarStatus.Run);
	}

	public static void RefuelCar(bool playSound)
	{
		City2017CarSettings.SetFuelPercent(1f);
		City2017CarSettings.SetCarStatus(CarStatus.Run);
		if (playSound)
		{
			City2017SoundManager.PlayFuelEndSound();
		}
	}

	public static void RepairCar(bool playSound)
	{
		City2017CarSettings.SetConditionPercent(1f);
		City2017CarSettings.SetCarStatus(CarStatus.Run);
		if (playSound)
		{
			City2017SoundManager.PlayGarageRepair();
		}
	}

	/// <summary>
	/// Ends the ride: the summary closes (the phone goes back to normal) and the car is empty.
	/// </summary>
	public void ClientComplete()
	{
		guiController.HideSummary();
		City2017GameplayMenager.EmptyCar();
	}

	private static void ShowPhoneAndRun()
	{
		EndCarService();
		if (!INSTANCE) return;
		INSTANCE.phone3d.SetActive(true);
	}
}
