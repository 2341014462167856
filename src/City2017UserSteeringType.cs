/// <summary>
/// The player's steering choice: the left/right buttons or the draggable wheel.
/// </summary>
public enum City2017UserSteeringType
{
	ACCELERATOR,
	Wheel
}
