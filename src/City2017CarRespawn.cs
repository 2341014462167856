/*
 * Moves the player car back onto the road. Respawn clears clients, bonuses and traffic, stops the
 * car, and places it on a lane of the last street detector, or at the first start position if no
 * detector has been recorded. A static lock is set during the respawn and cleared 1 s later, and
 * IsLocked exposes it. The static entry points rely on INSTANCE, which Start sets.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class City2017CarRespawn : MonoBehaviour
{
	[SerializeField] private Vector3[] positions;
	[SerializeField] private Vector3[] rotations;

	[SerializeField] private GameObject car;
	
	[SerializeField] private hands hand;

	/// <summary>
	/// Static, so one detector is shared by every instance; it is set through
	/// SetLastStreetDetector.
	/// </summary>
	private static City2017TrafficDetector detector = null;
	
	private static bool respawnLock;

	/// <summary>
	/// Set in Start; RespawnOnStartPosition needs an instance whose Start has already run.
	/// </summary>
	private static City2017CarRespawn INSTANCE;

	void Start ()
	{
		INSTANCE = this;
	}

	public void Respawn()
	{
		// While the car spot status is Pause, nothing happens and the lock is not set.
		if (City2017CarSettings.carSpotStatus == CarStatus.Pause)
		{
			return;
		}

		City2017Stats.SendNewEvent("HUD - Respawn - Press");
		
		respawnLock = true;
		
		City2017ClientMenager.DestroyAllClients();
		
		City2017BonusMenager.DestroyAllBonus();
		
		City2017TrafficManager.DestroyAllCars();
		
		Debug.Log("Respawn");

		car.GetComponent<Rigidbody>().velocity = Vector3.zero;

		car.GetComponent<VehicleControl>().ColisionDetection();
		
		hand.ResetValue();

		// No street detector yet, so the car goes to the fixed start position; the lock clears 1 s later.
		if(!detector)
		{
			RespawnOnStart();
			
			StartCoroutine(Unlock());
			return;
		}

		bool isFourLine = detector.GetComponentInParent<City2017TrafficLineGenerator>().isFourLine;
		
		// A temporary cube under the detector turns a lane offset in the detector's local space
		// into a world position and rotation for the car.
		GameObject laneMarker = GameObject.CreatePrimitive(PrimitiveType.Cube);
		
		Destroy(laneMarker.GetComponent<BoxCollider>());
		
		laneMarker.transform.parent = detector.transform;
		
		car.GetComponent<Rigidbody>().velocity = Vector3.zero;
		
		car.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;

		float rot = UnityEngine.Random.Range(-100f,100f);

		if(isFourLine)
		{
			// Four-lane streets use x = 3.75 and other streets x = -1.15, both 0.25 above the
			// detector.
			laneMarker.transform.localPosition = new Vector3(3.75f,0.25f,0);
		}
		else
		{
			laneMarker.transform.localPosition = new Vector3(-1.15f,0.25f,0);
		}

		// A zero local rotation gives the car exactly the detector's world rotation.
		laneMarker.transform.localEulerAngles = new Vector3(0,0,0);

		car.transform.position = laneMarker.transform.position;
		
		car.transform.eulerAngles = laneMarker.transform.eulerAngles;

		Destroy(laneMarker);

		City2017CameraMenager.RespawnUpdate();

		StartCoroutine(Unlock());
	}

	IEnumerator Unlock()
	{
		yield return new WaitForSeconds(1);

		respawnLock = false;
	}

	public void RespawnOnStart()
	{
		Debug.Log("RespawnOnStart");

		car.GetComponent<Rigidbody>().velocity = Vector3.zero;
		
		car.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
		
		car.GetComponent<VehicleControl>().ColisionDetection();

		// Needs at least one element in both positions and rotations.
		car.transform.position = positions[0];
		
		car.transform.eulerAngles = rotations[0];

		City2017CameraMenager.RespawnUpdate();
		
		hand.ResetValue();
	}

	public void AddNewPoint()
	{

	}

	public void TestNewPoint()
	{
		Respawn();
	}

	public static void SetLastStreetDetector(City2017TrafficDetector detec)
	{
		Debug.Log("SetLastStreetDetector");
		
		detector = detec;

	}

	public static void RespawnOnStartPosition()
	{
		Debug.Log("RespawnOnStartPosition");
		
		INSTANCE.RespawnOnStart();
	}
	
	public static bool IsLocked()
	{
		return respawnLock;
	}
}
