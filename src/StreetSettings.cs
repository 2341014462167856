/// <summary>
/// The city-wide cap on street cars, on top of each NPCStreet's own.
/// </summary>
public static class StreetSettings
{
	public static int count;
	public static int maxCars = 10;

	/// <summary>
	/// True while count is below maxCars.
	/// </summary>
	public static bool CheckEmptyCar()
	{
		return count < maxCars;
	}

	public static void AddCar()
	{
		count++;
	}

	public static void DestroyCar()
	{
		count--;
	}
}
