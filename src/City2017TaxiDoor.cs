using UnityEngine;
using DG.Tweening;

/// <summary>
/// The taxi's client door: closed at local Y angle 0, open at openAngle.
/// </summary>
public class City2017TaxiDoor : MonoBehaviour
{
	[SerializeField]
	private GameObject door;
	[SerializeField]
	private float openAngle = 70f;

	public void SetDoor(GameObject newDoor)
	{
		door = newDoor;
	}

	public void Open(float delay)
	{
		TurnDoor(openAngle, delay);
	}

	public void Close(float delay)
	{
		TurnDoor(0f, delay);
	}

	private void TurnDoor(float angle, float delay)
	{
		Vector3 euler = door.transform.localEulerAngles;
		door.transform.DOLocalRotate(new Vector3(euler.x, angle, euler.z), 0.5f).SetDelay(delay);
	}
}
