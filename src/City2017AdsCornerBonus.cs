using UnityEngine;

/// <summary>
/// Marks the corner bonus object that City2017GUIBonus refers to; it has no behaviour of its own.
/// </summary>
public class City2017AdsCornerBonus : MonoBehaviour
{
}
