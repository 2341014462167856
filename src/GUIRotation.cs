using UnityEngine;

public class GUIRotation : MonoBehaviour {
	[SerializeField]
	private Vector3 speed;

	// Use this for initialization
	void Start () {
		
	}

	// Update is called once per frame
	void Update()
	{
		// Speed is degrees per second per axis, scaled by deltaTime so it is frame-rate
		// independent.
		transform.Rotate(new Vector3(speed.x * Time.deltaTime, speed.y * Time.deltaTime, speed.z * Time.deltaTime), Space.Self);
	}
}
