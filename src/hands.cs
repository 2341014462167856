using UnityEngine;

/// <summary>
/// The driver's hands on the steering wheel.
/// </summary>
public class hands : MonoBehaviour
{
	/// <summary>
	/// Puts the steering back to the middle.
	/// </summary>
	public void ResetValue()
	{
		HUD_SteerWheel.Reset();
	}
}
