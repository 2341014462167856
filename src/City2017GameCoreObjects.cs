using UnityEngine;

/// <summary>
/// Scene objects of the game core that other scripts look up.
/// </summary>
public class City2017GameCoreObjects : MonoBehaviour
{
	[SerializeField]
	private Camera outCamera;
	[SerializeField]
	private Camera inCamera;
	private static City2017GameCoreObjects INSTANCE;

	// Use this for initialization
	void Start ()
	{
		INSTANCE = this;
	}

	/// <summary>
	/// The camera that City2017CameraMenager has on.
	/// </summary>
	public static Camera GetActiveCamera()
	{
		if (!INSTANCE) return null;
		return City2017CameraMenager.CameraInside() ? INSTANCE.inCamera : INSTANCE.outCamera;
	}
}
