/// <summary>
/// Counts the city's pedestrians.
/// </summary>
public static class City2017TrafficNPCMenager
{
	private static int npcCount = 0;

	public static void DestroyNPC()
	{
		npcCount--;
	}
}
