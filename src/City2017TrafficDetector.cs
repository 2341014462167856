using UnityEngine;

/// <summary>
/// A street's trigger: when the player car enters, this street becomes the respawn street and gets
/// trash.
/// </summary>
public class City2017TrafficDetector : MonoBehaviour
{
	void OnTriggerEnter(Collider other)
	{
		VehicleControl car = other.GetComponentInParent<VehicleControl>();
		if (!car || car.gameObject != City2017TrafficManager.player)
		{
			return;
		}
		City2017CarRespawn.SetLastStreetDetector(this);
		City2017TrashMenager.CreateTrash(gameObject);
	}
}
