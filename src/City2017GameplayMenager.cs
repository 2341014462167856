using UnityEngine;

/// <summary>
/// The ride's state (car blocked, car empty) and the fines shown on the HUD's ticket.
/// </summary>
public class City2017GameplayMenager : MonoBehaviour
{
	[SerializeField]
	private City2017GUIHUD hud;
	private static City2017GameplayMenager INSTANCE;
	private static bool carIsBlock;
	// True until a client sits in.
	private static bool carIsEmpty = true;

	// Use this for initialization
	void Start ()
	{
		INSTANCE = this;
	}

	public static bool CarIsBlock()
	{
		return carIsBlock;
	}

	public static void UnblockCar()
	{
		carIsBlock = false;
	}

	public static bool CarIsEmpty()
	{
		return carIsEmpty;
	}

	public static void EmptyCar()
	{
		carIsEmpty = true;
	}

	/// <summary>
	/// Takes the fine from the wallet and shows it on the HUD's ticket.
	/// </summary>
	public static void GivePunishment(float price, string text)
	{
		City2017DataStore.SpendMoney(price);
		if (!INSTANCE) return;
		INSTANCE.hud.ShowTicket(price, text);
	}
}
