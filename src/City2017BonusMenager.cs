using UnityEngine;

/// <summary>
/// Holds the bonuses placed in the city as its children.
/// </summary>
public class City2017BonusMenager : MonoBehaviour
{
	private static City2017BonusMenager INSTANCE;

	// Use this for initialization
	void Start ()
	{
		INSTANCE = this;
	}

	public static void DestroyAllBonus()
	{
		if (!INSTANCE) return;
		foreach (Transform bonus in INSTANCE.transform)
		{
			Destroy(bonus.gameObject);
		}
	}
}
