/*
 * Holds the chosen steering type in a static field, so it is kept across scenes and can be read
 * anywhere; it starts as ACCELERATOR.
 */
using UnityEngine;

public class City2017UserSettings : MonoBehaviour {

	private static City2017UserSteeringType STEERING_TYPE = City2017UserSteeringType.ACCELERATOR;

	// Use this for initialization
	void Start () {
		
	}

	public static void SetSterringType(City2017UserSteeringType type)
	{
		STEERING_TYPE = type;
	}

	public static City2017UserSteeringType GetSterringType()
	{
		return STEERING_TYPE;
	}
}
