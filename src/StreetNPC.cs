using SWS;
using UnityEngine;

/// <summary>
/// A street car: drives from its spawn point along its street's path and frees the spawn at the
/// path's end or when far from the player.
/// </summary>
public class StreetNPC : MonoBehaviour
{
	public int spawnPointId;
	public NPCStreetSpawn spawn;
	public PathManager pathContainer;
	public GameObject playerCar;
	public bool reverse;
	public float speed = 10f;

	private Vector3[] path;
	private int nextPoint;

	// Use this for initialization
	void Start ()
	{
		// A copy, so reversing it leaves the path's own points alone.
		path = (Vector3[])pathContainer.GetPathPoints(false).Clone();
		if (reverse)
		{
			System.Array.Reverse(path);
		}
		// Starts from the path point nearest its spawn point.
		for (int i = 1; i < path.Length; i++)
		{
			if (Vector3.Distance(path[i], transform.position) < Vector3.Distance(path[nextPoint], transform.position))
			{
				nextPoint = i;
			}
		}
	}

	void Update ()
	{
		if (Vector3.Distance(transform.position, playerCar.transform.position) > 160)
		{
			Free();
			return;
		}
		transform.position = Vector3.MoveTowards(transform.position, path[nextPoint], speed * Time.deltaTime);
		if (transform.position == path[nextPoint])
		{
			nextPoint++;
			if (nextPoint == path.Length)
			{
				Free();
				return;
			}
		}
		transform.LookAt(path[nextPoint]);
	}

	/// <summary>
	/// Frees the spawn point (which destroys this car at the end of the frame). Once only: the car
	/// is disabled, so neither its Update nor City2017TrafficManager.DestroyAllCars frees it twice.
	/// </summary>
	public void Free()
	{
		if (!enabled) return;
		enabled = false;
		spawn.DestroyNPCar();
	}
}
