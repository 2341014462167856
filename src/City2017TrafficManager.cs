using UnityEngine;

/// <summary>
/// Street traffic around the player car.
/// </summary>
public class City2017TrafficManager : MonoBehaviour
{
	[SerializeField]
	private GameObject playerCar;
	public static GameObject player;

	// Use this for initialization
	void Start ()
	{
		player = playerCar;
	}

	/// <summary>
	/// Removes every street car through its spawn point, which frees the street limits too.
	/// </summary>
	public static void DestroyAllCars()
	{
		foreach (StreetNPC car in Object.FindObjectsOfType<StreetNPC>())
		{
			car.Free();
		}
	}
}
