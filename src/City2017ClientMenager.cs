using UnityEngine;

/// <summary>
/// Holds the waiting clients as its children.
/// </summary>
public class City2017ClientMenager : MonoBehaviour
{
	private static City2017ClientMenager INSTANCE;

	// Use this for initialization
	void Start ()
	{
		INSTANCE = this;
	}

	public static void DestroyAllClients()
	{
		if (!INSTANCE) return;
		foreach (Transform client in INSTANCE.transform)
		{
			Destroy(client.gameObject);
		}
	}
}
