using UnityEngine;

/// <summary>
/// The player car's four wheels (front left, front right, back left, back right), turning with the
/// car's speed.
/// </summary>
public class City2017TireController : MonoBehaviour
{
	[SerializeField]
	private Transform[] tires = new Transform[4];
	// What each wheel turns by per frame for each km/h of speed.
	[SerializeField]
	private Vector3[] tireVectorSpeeds = new Vector3[4];

	void Update ()
	{
		float speed = City2017Car.GetSpeed();
		for (int i = 0; i < tires.Length; i++)
		{
			tires[i].Rotate(tireVectorSpeeds[i] * speed, Space.Self);
		}
	}

	/// <summary>
	/// Puts the wheels under the car's new body.
	/// </summary>
	public void SetRootObject(GameObject root)
	{
		foreach (Transform tire in tires)
		{
			tire.parent = root.transform;
		}
	}

	public void SetTirePosition(Vector3 frontLeft, Vector3 frontRight, Vector3 backLeft, Vector3 backRight)
	{
		tires[0].localPosition = frontLeft;
		tires[1].localPosition = frontRight;
		tires[2].localPosition = backLeft;
		tires[3].localPosition = backRight;
	}

	public void SetTireScale(Vector3 frontLeft, Vector3 frontRight, Vector3 backLeft, Vector3 backRight)
	{
		tires[0].localScale = frontLeft;
		tires[1].localScale = frontRight;
		tires[2].localScale = backLeft;
		tires[3].localScale = backRight;
	}

	public void SetTireVectorSpeed(Vector3 frontLeft, Vector3 frontRight, Vector3 backLeft, Vector3 backRight)
	{
		tireVectorSpeeds = new Vector3[] { frontLeft, frontRight, backLeft, backRight };
	}
}
