using UnityEngine;

/// <summary>
/// Front trigger: pauses the parent pedestrian on any overlap and resumes it when the overlap ends.
/// </summary>
public class City2017NPCFrontCollider : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    private void OnTriggerEnter(Collider other) {

        Debug.Log("OnTriggerEnter " + other.gameObject.name);

        GetComponentInParent<City2017NPC>().Pause();
    }

    private void OnTriggerExit(Collider other) {

        Debug.Log("OnTriggerExit " + other.gameObject.name);

        GetComponentInParent<City2017NPC>().Resume();
    }
}
