using UnityEngine;

/// <summary>
/// The player car's light objects; City2017CarManager swaps them for the new body's when the car
/// changes.
/// </summary>
public class City2017CarLights : MonoBehaviour
{
	public GameObject tailLightBrakeL_CRASH;
	public GameObject tailLightBrakeL_OFF;
	public GameObject tailLightBrakeL_ON;
	public GameObject tailLightBrakeR_CRASH;
	public GameObject tailLightBrakeR_OFF;
	public GameObject tailLightBrakeR_ON;

	public GameObject trunkLightRevL_CRASH;
	public GameObject trunkLightRevL_OFF;
	public GameObject trunkLightRevL_ON;
	public GameObject trunkLightRevR_CRASH;
	public GameObject trunkLightRevR_OFF;
	public GameObject trunkLightRevR_ON;

	public GameObject trunkLightBrakeL_CRASH;
	public GameObject trunkLightBrakeL_OFF;
	public GameObject trunkLightBrakeL_ON;
	public GameObject trunkLightBrakeR_CRASH;
	public GameObject trunkLightBrakeR_OFF;
	public GameObject trunkLightBrakeR_ON;

	public GameObject topLightOFF;
	public GameObject topLightON;
	public GameObject thirdLightOFF;
	public GameObject thirdLightON;
}
