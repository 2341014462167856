/// <summary>
/// The player car as seen by the rest of the game.
/// </summary>
public static class City2017Car
{
	/// <summary>
	/// The player car's speed in km/h; 0 when there is no player car.
	/// </summary>
	public static float GetSpeed()
	{
		if (!City2017TrafficManager.player) return 0f;
		return City2017TrafficManager.player.GetComponent<VehicleControl>().GetSpeed();
	}
}
