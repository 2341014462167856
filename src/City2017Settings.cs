/// <summary>
/// Fines for hitting a pedestrian; statics shared by every reader.
/// </summary>
public static class City2017Settings
{
	public static float NPC_PUNISHMENT = 100f;
	public static float NPC_CLIENT_PUNISHMENT = 200f;
}
