using UnityEngine;

/// <summary>
/// Keeps the wallet and the car's fuel in PlayerPrefs, so both outlast the session.
/// </summary>
public static class City2017DataStore
{
	private const string WALLET_KEY = "Wallet";
	/// <summary>
	/// The fuel fraction (0..1) stored by SaveFuel and read back by City2017CarSettings.
	/// </summary>
	public const string FUEL_KEY = "Fuel";

	public static float GetWallet()
	{
		return PlayerPrefs.GetFloat(WALLET_KEY);
	}

	public static void AddMoney(float money)
	{
		PlayerPrefs.SetFloat(WALLET_KEY, GetWallet() + money);
	}

	public static void SpendMoney(float money)
	{
		PlayerPrefs.SetFloat(WALLET_KEY, GetWallet() - money);
	}

	public static void ResetMoney()
	{
		PlayerPrefs.SetFloat(WALLET_KEY, 0f);
	}

	public static void SaveFuel()
	{
		PlayerPrefs.SetFloat(FUEL_KEY, City2017CarSettings.FuelPercent());
	}
}
