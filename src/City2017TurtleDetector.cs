using UnityEngine;

/// <summary>
/// Each frame builds a ray from this object along its forward axis.
/// </summary>
public class City2017TurtleDetector : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		Ray ray = new Ray(transform.position, transform.forward);
	}
}
