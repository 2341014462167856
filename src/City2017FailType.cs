/// <summary>
/// Why a ride failed, as shown by the fail ticket.
/// </summary>
public enum City2017FailType
{
	Damaged,
	Gas,
	Time
}
