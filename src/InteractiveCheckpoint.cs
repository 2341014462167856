/*
 * Runs a scripted list of actions when the object named characterName enters the trigger. Each
 * entry pairs an object with a comma-separated command, walked by SendMessages from lastId onward.
 * A "Sleep,seconds" entry records the next index, sets isSleeping and starts the Sleep coroutine,
 * which resumes the list after the delay.
 */
using UnityEngine;
using System.Collections;

public class InteractiveCheckpoint : MonoBehaviour {
	public string characterName;
	public GameObject[] nextTargetObject;
	public string[] nextTargetFuntcionName;
	private int lastId;
	private float sleepTime;
	private bool isSleeping;
	public bool isDebug;
	
	// Use this for initialization
	void Start () {
		if(isDebug){
			SendMessages ();
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnTriggerEnter(Collider other){
		Debug.Log("OnTriggerEnter: " + other.gameObject.name);
		// While a Sleep entry is pending, the rest of the list waits for it.
		if(other.gameObject.name == characterName && !isSleeping){
			SendMessages ();
		}
	}
	
	void SendMessages(){
		int num = nextTargetObject.Length;
		for(int i=lastId; i<num; i++){
			// Entries whose object is null are skipped, including Sleep commands.
			if(nextTargetObject[i]){
				string[] subStrArr = nextTargetFuntcionName[i].Split(',');
				string functionName = subStrArr[0];
				Debug.Log("functionName :" + functionName + " object: " + nextTargetObject[i]);
				
				if(functionName == "Active"){
					nextTargetObject[i].SetActive(true);
					
				}else if(functionName == "Deactive"){
					nextTargetObject[i].SetActive(false);
				}else if(functionName =="PlayAnimation"){
					string animName = subStrArr[1];
					nextTargetObject[i].SendMessage("PlayAnimation", animName);
				}else if(functionName =="CrossFadeAnimation"){
					string animName = subStrArr[1];
					nextTargetObject[i].SendMessage("CrossFadeAnimation", animName);
				}else if(functionName =="Sleep"){
					lastId = i+1;
					isSleeping = true;
					// For "Sleep,2.5" this waits 2.5 seconds, resuming from the entry after this
					// one.
					sleepTime = float.Parse(nextTargetFuntcionName[i].Split(',')[1]);
					Debug.Log("sleepTime " + sleepTime);
					StartCoroutine(Sleep());
					break;
				}else if(functionName =="SetInventoryPosition"){
					// Passes the previous entry's object as the argument.
					nextTargetObject[i].SendMessage("SetInventoryPosition", nextTargetObject[i-1]);
				}else if(functionName != string.Empty){
					nextTargetObject[i].SendMessage(functionName);
				}
			}
		}
	}

	// Deactivating stops the Sleep coroutine, so the character's next entry runs the rest.
	void OnDisable(){
		isSleeping = false;
	}

	IEnumerator Sleep() {
		yield return new WaitForSeconds(sleepTime);
		isSleeping = false;
		SendMessages();
	}
	
	public void ShowEndLevel(){
		LevelCore.ShowEndLevel();
	}
}
