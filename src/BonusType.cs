/// <summary>
/// What the corner bonus offers.
/// </summary>
public enum BonusType
{
	Health,
	Fuel,
	Cash
}
