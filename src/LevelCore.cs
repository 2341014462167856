/*
 * Each Start stores its instance statically; ShowEndLevel then activates that instance's end-level
 * object, or does nothing before any Start.
 */
using UnityEngine;

public class LevelCore : MonoBehaviour
{
	[SerializeField]
	private GameObject endLevel;
	private static LevelCore INSTANCE;

	// Use this for initialization
	void Start ()
	{
		INSTANCE = this;
	}

	public static void ShowEndLevel()
	{
		if (!INSTANCE) return;
		INSTANCE.endLevel.SetActive(true);
	}
}
