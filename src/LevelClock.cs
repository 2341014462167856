/*
 * Keeps one static level timer that counts up, or down from 30 in time trial, unless paused.
 */
using UnityEngine;

public class LevelClock : MonoBehaviour {
	
	private static float time = 0;
	public bool pause;

	void Start () {
		time = 0;
		if(GameSettings.TIME_TRIAL)
			time = 30;
	}
	
	void Update () {
		if(pause)return;
		if(GameSettings.TIME_TRIAL)
			time -= Time.deltaTime;
		else
			time += Time.deltaTime;
	}
	
	public static float GetTime(){
		// Rounds to hundredths: 12.3456 becomes 12.35.
		return Mathf.Round(time*100)/100.0f;
	}
	
	public static long GetLongTime(){
		return (long)(time*1000);
	}
	
	public static void AddExtraTime(int et)
	{
		time+=et;
	}
}
