using UnityEngine;

/// <summary>
/// The running fare: its price, and a tip and time bonus that shrink as the ride's time runs out.
/// </summary>
public static class City2017Fare
{
	private static float startTime;
	private static float maxTime;
	private static float maxPrice;
	private static float maxTip;

	public static void StartFare(float time, float price, float tip)
	{
		startTime = Time.time;
		maxTime = time;
		maxPrice = price;
		maxTip = tip;
	}

	public static float GetPrice()
	{
		return maxPrice;
	}

	/// <summary>
	/// maxTip scaled by the share of maxTime still left; 0 when late.
	/// </summary>
	public static float GetTip()
	{
		float left = TimeLeft();
		return left > 0f ? maxTip * left / maxTime : 0f;
	}

	/// <summary>
	/// The whole seconds still left; 0 when late.
	/// </summary>
	public static int GetTimeBonus()
	{
		float left = TimeLeft();
		return left > 0f ? (int)left : 0;
	}

	private static float TimeLeft()
	{
		return maxTime - (Time.time - startTime);
	}
}
