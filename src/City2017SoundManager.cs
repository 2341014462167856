using UnityEngine;

/// <summary>
/// One AudioSource per game sound.
/// </summary>
public class City2017SoundManager : MonoBehaviour
{
	[SerializeField]
	private AudioSource buttonSound;
	[SerializeField]
	private AudioSource fuelPumpSound;
	[SerializeField]
	private AudioSource fuelEndSound;
	[SerializeField]
	private AudioSource garageRepairSound;
	[SerializeField]
	private AudioSource citySound;
	private static City2017SoundManager INSTANCE;

	// Use this for initialization
	void Start ()
	{
		INSTANCE = this;
	}

	public static void PlayButtonSound1()
	{
		if (!INSTANCE) return;
		INSTANCE.buttonSound.Play();
	}

	public static void PlayFuelPompSound()
	{
		if (!INSTANCE) return;
		INSTANCE.fuelPumpSound.Play();
	}

	public static void StopFuelPompSound()
	{
		if (!INSTANCE) return;
		INSTANCE.fuelPumpSound.Stop();
	}

	public static void PlayFuelEndSound()
	{
		if (!INSTANCE) return;
		INSTANCE.fuelEndSound.Play();
	}

	public static void PlayGarageRepair()
	{
		if (!INSTANCE) return;
		INSTANCE.garageRepairSound.Play();
	}

	public static void MuteCity()
	{
		if (!INSTANCE) return;
		INSTANCE.citySound.mute = true;
	}

	public static void UnmuteCity()
	{
		if (!INSTANCE) return;
		INSTANCE.citySound.mute = false;
	}
}
