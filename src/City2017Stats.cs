using UnityEngine;

/// <summary>
/// Analytics wrapper. There is no analytics service here, so each event is written to the log.
/// </summary>
public static class City2017Stats
{
	public static void SendNewEvent(string name)
	{
		Debug.Log("Stats: " + name);
	}

	public static void SendNewCustomEvent(string name, string param, float value)
	{
		Debug.Log("Stats: " + name + " - " + param + ": " + value);
	}
}
