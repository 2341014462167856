/// <summary>
/// Game-wide switches read by the HUD scripts.
/// </summary>
public static class GameSettings
{
	/// <summary>
	/// The player's steering choice as HUD_SteerWheel reads it: 0 is the draggable wheel, 1 the
	/// left/right buttons.
	/// </summary>
	public static int STEERING_TYPE
	{
		get { return City2017UserSettings.GetSterringType() == City2017UserSteeringType.Wheel ? 0 : 1; }
	}

	public static bool TIME_TRIAL = false;
}
