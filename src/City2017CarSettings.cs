using UnityEngine;

/// <summary>
/// The player car's fuel and condition (fractions 0..1 of GetMaxFuel and GetMaxCondition), its
/// status and its speed limiter.
/// </summary>
public static class City2017CarSettings
{
	public static CarStatus carSpotStatus = CarStatus.Run;
	// Null until first needed, then read from what City2017DataStore.SaveFuel stored (full when
	// nothing was).
	private static float? fuel;
	private static float condition = 1f;
	private static bool speedLimit = true;

	public static float FuelPercent()
	{
		if (fuel == null)
		{
			fuel = PlayerPrefs.HasKey(City2017DataStore.FUEL_KEY) ? PlayerPrefs.GetFloat(City2017DataStore.FUEL_KEY) : 1f;
		}
		return fuel.Value;
	}

	public static void SetFuelPercent(float percent)
	{
		fuel = Mathf.Clamp01(percent);
		if (fuel == 0f)
		{
			carSpotStatus = CarStatus.NoFuel;
		}
	}

	public static float ConditionPercent()
	{
		return condition;
	}

	public static void SetConditionPercent(float percent)
	{
		condition = Mathf.Clamp01(percent);
		if (condition == 0f)
		{
			carSpotStatus = CarStatus.Broken;
		}
	}

	public static float GetMaxFuel()
	{
		return 100f;
	}

	public static float GetFuel()
	{
		return FuelPercent() * GetMaxFuel();
	}

	public static float GetMaxCondition()
	{
		return 100f;
	}

	public static float GetCondition()
	{
		return condition * GetMaxCondition();
	}

	public static CarStatus GetCarStatus()
	{
		return carSpotStatus;
	}

	public static void SetCarStatus(CarStatus status)
	{
		carSpotStatus = status;
	}

	public static void CarInWater()
	{
		carSpotStatus = CarStatus.Water;
	}

	public static void ChangeSpeedLimit()
	{
		speedLimit = !speedLimit;
	}

	public static bool IsSpeedLimit()
	{
		return speedLimit;
	}
}
