/*
 * Stops its particle emitters and then triggers follow-up actions on listed objects; the Example
 * coroutine waits one second, stops emission, waits 1.1 more seconds and then runs SendMessages.
 */
using UnityEngine;
using System.Collections;

public class Hydrant : MonoBehaviour {
	
	public ParticleEmitter emiter;
	public ParticleSystem emiter2;
	public GameObject[] nextTargetObject;
	public string[] nextTargetFuntcionName;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void TurnOff(){
		if(emiter){
			emiter.emit = false;
		}
		
		if(emiter2){
			emiter2.enableEmission = false;
		}
	}
	
	IEnumerator Example() {
		yield return new WaitForSeconds (1.0f);
		if(emiter){
			emiter.emit = false;
		}
		
		if(emiter2){
			emiter2.enableEmission = false;
		}
		yield return new WaitForSeconds (1.1f);
		
		SendMessages ();
	}
	
	/// <summary>
	/// Pairs each object with the name at the same index; "Active" and "Deactive" toggle it, and
	/// any other name is sent as a message.
	/// </summary>
	void SendMessages(){
		int num = nextTargetObject.Length;
		for(int i=0; i<num; i++){
			if(nextTargetFuntcionName[i] == "Active"){
				nextTargetObject[i].SetActive(true);
				
			}else if(nextTargetFuntcionName[i] == "Deactive"){
				nextTargetObject[i].SetActive(false);
			}else{
				nextTargetObject[i].SendMessage(nextTargetFuntcionName[i]);
			}
		}
	}
}
