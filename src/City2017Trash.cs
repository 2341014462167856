using UnityEngine;

/// <summary>
/// A piece of roadside trash; it goes once the player is far away.
/// </summary>
public class City2017Trash : MonoBehaviour
{
	void FixedUpdate ()
	{
		// More than 160 units from the player, it counts itself out and destroys itself, once:
		// disabled, it gets no more physics steps before the end of the frame.
		if (Vector3.Distance(transform.position, City2017TrafficManager.player.transform.position) > 160)
		{
			City2017TrashMenager.DestroyTrash();
			Destroy(gameObject);
			enabled = false;
		}
	}
}
