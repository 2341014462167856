/*
 * Spawns trash objects on roads and keeps a shared count of how many exist, at most three.
 * CreateTrash takes a detector object, raises the count and has the instance from the latest Start
 * build a copy of the next template. The copy is parented to the detector and pushed two units to
 * its left or right. DestroyTrash lowers the count so that more can spawn.
 */
using UnityEngine;

public class City2017TrashMenager : MonoBehaviour
{
	[SerializeField]
	private Transform[] trashObjects;
	[SerializeField]
	private GameObject car;
	/// <summary>
	/// Static, so the count is shared by all instances and outlives any one of them.
	/// </summary>
	private static int trashCount = 0;
	static City2017TrashMenager INSTANCE;
	private int trashTypeCount;
	private int trashId = -1;

	// Use this for initialization
	void Start ()
	{
		INSTANCE = this;
		trashTypeCount = trashObjects.Length;
	}
	
	public static void CreateTrash(GameObject detector)
	{
		// Checked before the increment, so the count tops out at three and further calls do
		// nothing.
		if(trashCount == 3)
		{
			return;
		}
		trashCount++;
		INSTANCE.CreateTrashObject(detector);
	}

	public static void DestroyTrash()
	{
		trashCount--;
		if (trashCount < 0)
		{
			trashCount = 0;
		}
	}

	private void CreateTrashObject(GameObject detector)
	{
		// The detector needs a City2017TrafficLineGenerator on itself or a parent.
		bool fourLane = detector.GetComponentInParent<City2017TrafficLineGenerator>().isFourLine;
		GameObject spawn = Instantiate(GetRandomTrash());
		spawn.transform.parent = detector.transform;
		spawn.AddComponent<City2017Trash>();
		//Check which edge of the road to place a trash object, right or left
		float sign = Random.Range(-100f, 100f);
		// A positive draw gives local x 2, otherwise -2; both lane settings use the same offsets.
		if (sign > 0)
		{
			if (fourLane)
			{
				spawn.transform.localPosition = new Vector3(2f, 0.015f, 0f);
			}
			else
			{
				spawn.transform.localPosition = new Vector3(2f, 0.015f, 0f);
			}
		}
		else
		{
			if (fourLane)
			{
				spawn.transform.localPosition = new Vector3(-2f, 0.015f, 0f);
			}
			else
			{
				spawn.transform.localPosition = new Vector3(-2f, 0.015f, 0f);
			}
		}
		// The template may be inactive, so the copy is switched on only after it is placed.
		spawn.SetActive(true);
	}

	private GameObject GetRandomTrash()
	{
		// Templates are taken in turn, not at random: starting from -1, three templates give 0, 1,
		// 2, 0 and so on.
		trashId++;
		if (trashId == trashTypeCount)
		{
			trashId = 0;
		}
		return trashObjects[trashId].gameObject;
	}

	public static int GetCount()
	{
		return trashCount;
	}
}
