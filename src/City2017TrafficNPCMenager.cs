/// <summary>
/// Counts the city's pedestrians.
/// </summary>
public static class City2017TrafficNPCMenager
{
	private static int npcCount = 0;

	public static void DestroyNPC()
	{
		// Clamped at zero so an extra destroy call cannot push the count negative.
		npcCount--;
		if (npcCount < 0)
		{
			npcCount = 0;
		}
	}
}
