using UnityEngine;

public class Pavements : MonoBehaviour
{

	// Use this for initialization
	void Start()
	{
		// Removes every mesh collider under this object at start.
		MeshCollider[] colliders = GetComponentsInChildren<MeshCollider>();
		foreach (MeshCollider col in colliders)
		{
			Destroy(col);
		}
	}

	// Update is called once per frame
	void Update()
	{

	}
}
