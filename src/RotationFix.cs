/*
 * Helpers for cleaning up a hierarchy: snapping nearly aligned rotations, counting objects,
 * removing mesh filters that lack renderers and counting mirrored transforms. Each one walks this
 * object and all its descendants, inactive ones included.
 */
using UnityEngine;

public class RotationFix : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}

	// Update is called once per frame
	void Update () {
		
	}

	public void FixRotations()
	{
		Transform[] transforms = GetComponentsInChildren<Transform>(true);
		foreach (Transform tr in transforms)
		{
			tr.transform.localEulerAngles = new Vector3(GetFixedValue(tr.localEulerAngles.x), GetFixedValue(tr.localEulerAngles.y), GetFixedValue(tr.localEulerAngles.z));
			
		}
	}

	private float GetFixedValue(float rv)
	{
		float targetValue = rv;
		// Any angle within 4 degrees of a multiple of 45 is snapped to it: 88 becomes 90, while
		// 100 stays. Unity reports angles in 0..360, so 359 becomes 360.
		if (Mathf.Abs(rv - Mathf.RoundToInt(rv / 45) * 45) < 4)
		{
			targetValue = Mathf.RoundToInt(rv / 45) * 45;
		}
		Debug.Log(targetValue);
		return targetValue;
	}

	public int GetObjectCount()
	{
		Transform[] transforms = GetComponentsInChildren<Transform>(true);
		return transforms.Length;
	}

	/// <summary>
	/// DestroyImmediate removes each such component at once, and the method returns how many were
	/// removed.
	/// </summary>
	public int RemoveWrongMeshFilter()
	{
		int count = 0;
		Transform[] transforms = GetComponentsInChildren<Transform>(true);
		foreach (Transform tr in transforms)
		{
			MeshFilter filter = tr.GetComponent<MeshFilter>();
			if (filter)
			{
				MeshRenderer renderer = tr.GetComponent<MeshRenderer>();
				if (renderer == null)
				{
					DestroyImmediate(filter);
					count++;
				}
			}
		}
		return count;
	}

	/// <summary>
	/// This only counts; no scale is changed.
	/// </summary>
	public int CheckInverseScale()
	{
		int count = 0;
		Transform[] transforms = GetComponentsInChildren<Transform>(true);
		foreach (Transform tr in transforms)
		{
			if (tr.localScale.x < 0 || tr.localScale.y < 0 || tr.localScale.z < 0)
			{
				count++;
			}
		}
		return count;
	}
}
