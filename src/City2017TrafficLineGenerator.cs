using UnityEngine;

/// <summary>
/// A street's lane layout and its count of pedestrians.
/// </summary>
public class City2017TrafficLineGenerator : MonoBehaviour
{
	public bool isFourLine;
	public int npcCounter;
}
