/*
 * Holds a car body's setup data, filled in the Inspector and read by ChangeCar when the player car
 * is rebuilt.
 */
using UnityEngine;

public class City2017CarPrefab : MonoBehaviour 
{
	/// <summary>
	/// Moved out of the body copy by ChangeCar and used as the player car's collider.
	/// </summary>
	[SerializeField] public GameObject bodyCollider;
	
	public Wheel wheels;
	
	/// <summary>
	/// The four tire vectors, in front left, front right, back left, back right order, are passed
	/// unchanged to the tire controller.
	/// </summary>
	[SerializeField] public Vector3 tireFLV;
	
	[SerializeField] public Vector3 tireFRV;

	[SerializeField] public Vector3 tireBLV;
	
	[SerializeField] public Vector3 tireBRV;

	[SerializeField] public Transform fuelPistolPosition;
	
	[SerializeField] public Transform clientDoorPosition;
	
	[SerializeField] public Transform clientOutDoorPosition;
	
	[SerializeField] public Transform exhaustPipe1;
	
	[SerializeField] public Transform exhaustPipe2;

	[System.Serializable]
	public class Wheel
	{
		public GameObject wheelFrontLeft;
		
		public GameObject wheelFrontRight;
		
		public GameObject wheelBackLeft;
		
		public GameObject wheelBackright;
	}

	[SerializeField] public Vector3 position;

	[SerializeField] public Vector3 rotation;

	[SerializeField] public Vector3 scale;

	[System.Serializable]
	public class Body
	{
		/// <summary>
		/// ChangeCar copies this object and places the copy with the position, rotation and scale
		/// given next to it.
		/// </summary>
		[SerializeField] public GameObject body;
		
		[SerializeField] public Vector3 position;
		
		[SerializeField] public Vector3 rotation;
		
		[SerializeField] public Vector3 scale;
	}

	public Body body;

	[System.Serializable]
	public class Door
	{
		/// <summary>
		/// ChangeCar takes this object from the new body copy and hands it to City2017TaxiDoor.
		/// </summary>
		[SerializeField] public GameObject body;
		
		[SerializeField] public Vector3 position;
		
		[SerializeField] public Vector3 rotation;
		
		[SerializeField] public Vector3 scale;
	}
	
	public Door door;
	
	public City2017CarPrefabLights lights;
	
	void Start () 
	{
	}

}
