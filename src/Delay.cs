using UnityEngine;

/// <summary>
/// Adding this component has no effect at runtime.
/// </summary>
public class Delay : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
