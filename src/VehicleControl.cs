using UnityEngine;

/// <summary>
/// The player car, driven through its Rigidbody.
/// </summary>
public class VehicleControl : MonoBehaviour
{
	/// <summary>
	/// Speed in km/h.
	/// </summary>
	public float GetSpeed()
	{
		return GetComponent<Rigidbody>().velocity.magnitude * 3.6f;
	}

	/// <summary>
	/// Turns the Rigidbody's collision detection back on.
	/// </summary>
	public void ColisionDetection()
	{
		GetComponent<Rigidbody>().detectCollisions = true;
	}
}
