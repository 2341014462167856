/// <summary>
/// What the player car is doing; City2017CarSettings.carSpotStatus holds it.
/// </summary>
public enum CarStatus
{
	Run,
	Pause,
	NoFuel,
	Broken,
	Water
}
