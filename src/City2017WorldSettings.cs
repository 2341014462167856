using UnityEngine;

public class City2017WorldSettings : MonoBehaviour
{
	/// <summary>
	/// A static shared by every reader; changing it affects all NPCs at once.
	/// </summary>
	public static float NPC_SPEED = 3f;

	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}
}
