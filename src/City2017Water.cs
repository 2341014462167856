/*
 * Watches the car against this object's height, which serves as the water surface. On the first
 * frame the car drops below it, a splash plays and City2017CarSettings is told once. The water
 * screen shows when the active camera is also below the surface. An upward impulse is added every
 * frame the car stays under. Unlock must be called to rearm the splash and hide the screen.
 */
using UnityEngine;

public class City2017Water : MonoBehaviour
{
	[SerializeField]
	private GameObject car;
	private Rigidbody carRigidbody;
	[SerializeField]
	private bool carInWater;
	[SerializeField]
	private GameObject waterScreen;
	[SerializeField]
	private AudioSource splashAudio;
	[SerializeField]
	private float power = 500f;
	private static City2017Water INSTANCE;

	// Use this for initialization
	void Start ()
	{
		INSTANCE = this;
		carRigidbody = car.GetComponent<Rigidbody>();
	}

	// Update is called once per frame
	void Update ()
	{
		if (car.transform.position.y < transform.position.y)
		{
			if (!carInWater)
			{
				splashAudio.Play();
				carInWater = true;
				City2017CarSettings.CarInWater();
			}
			if (City2017GameCoreObjects.GetActiveCamera().gameObject.transform.position.y < transform.position.y)
			{
				waterScreen.SetActive(true);
			}
			AddForce();
		}
	}

	public void AddForce()
	{
		carRigidbody.AddForce(Vector3.up * power, ForceMode.Impulse);
	}

	public static void Unlock()
	{
		INSTANCE.carInWater = false;
		INSTANCE.waterScreen.SetActive(false);
	}
}
