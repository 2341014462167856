using UnityEngine;

/// <summary>
/// Switches between the outside and the inside camera, and puts the outside camera behind the car.
/// </summary>
public class City2017CameraMenager : MonoBehaviour
{
	[SerializeField]
	private GameObject outCamera;
	[SerializeField]
	private GameObject inCamera;
	[SerializeField]
	private Transform car;
	// The outside camera's place in the car's local space: above and behind it.
	[SerializeField]
	private Vector3 outCameraOffset = new Vector3(0f, 3f, -7f);
	private static City2017CameraMenager INSTANCE;

	// Use this for initialization
	void Start ()
	{
		INSTANCE = this;
	}

	public static void SetNextCamera()
	{
		if (!INSTANCE) return;
		bool inside = CameraInside();
		INSTANCE.inCamera.SetActive(!inside);
		INSTANCE.outCamera.SetActive(inside);
	}

	public static bool CameraInside()
	{
		if (!INSTANCE) return false;
		return INSTANCE.inCamera.activeSelf;
	}

	/// <summary>
	/// Puts the outside camera behind the car at once, looking the car's way.
	/// </summary>
	public static void FastOutCameraUpdate()
	{
		if (!INSTANCE) return;
		INSTANCE.outCamera.transform.position = INSTANCE.car.TransformPoint(INSTANCE.outCameraOffset);
		INSTANCE.outCamera.transform.rotation = INSTANCE.car.rotation;
	}

	public static void RespawnUpdate()
	{
		FastOutCameraUpdate();
	}
}
