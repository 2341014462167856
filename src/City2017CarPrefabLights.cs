/*
 * Groups a car body's light objects so that ChangeCar can copy each one into the player car's
 * City2017CarLights.
 */
using UnityEngine;

public class City2017CarPrefabLights : MonoBehaviour 
{

	[System.Serializable]
	public class Light
	{
		/// <summary>
		/// The top and third lights come in ON/OFF pairs, and all four are replaced on every car
		/// change.
		/// </summary>
		[SerializeField] public GameObject topLightON;
		
		[SerializeField] public GameObject topLightOFF;	
		
		[SerializeField] public GameObject thirdLightON;

		[SerializeField] public GameObject thirdLightOFF;
	}

	public Light lights;

	[System.Serializable]
	public class TailLight
	{
		/// <summary>
		/// Left and right brake lights, each with CRASH, OFF and ON variants.
		/// </summary>
		[SerializeField] public GameObject tailLightBrakeL_CRASH;

		[SerializeField] public GameObject tailLightBrakeL_OFF;

		[SerializeField] public GameObject tailLightBrakeL_ON;

		[SerializeField] public GameObject tailLightBrakeR_CRASH;

		[SerializeField] public GameObject tailLightBrakeR_OFF;

		[SerializeField] public GameObject tailLightBrakeR_ON;
	}

	public TailLight tailLights;
	
	[System.Serializable]
	public class TrunkLight
	{
		/// <summary>
		/// ChangeCar copies these six brake lights only when trunkLightBrakeL_CRASH is set; the six
		/// reverse lights below are always copied.
		/// </summary>
		[SerializeField] public GameObject trunkLightBrakeL_CRASH;

		[SerializeField] public GameObject trunkLightBrakeL_OFF;

		[SerializeField] public GameObject trunkLightBrakeL_ON;

		[SerializeField] public GameObject trunkLightBrakeR_CRASH;

		[SerializeField] public GameObject trunkLightBrakeR_OFF;

		[SerializeField] public GameObject trunkLightBrakeR_ON;

		[SerializeField] public GameObject trunkLightRevL_CRASH;

		[SerializeField] public GameObject trunkLightRevL_OFF;

		[SerializeField] public GameObject trunkLightRevL_ON;

		[SerializeField] public GameObject trunkLightRevR_CRASH;

		[SerializeField] public GameObject trunkLightRevR_OFF;

		[SerializeField] public GameObject trunkLightRevR_ON;
	}

	void Start () 
	{
	}
	

	void Update () 
	{
		
	}

	public TrunkLight trunkLights;
}
