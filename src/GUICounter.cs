/*
 * Animates a UI Text from one number to another. SetData stores the range, duration and delay,
 * caches the Text and can start the animation. The coroutine waits out the delay and then switches
 * Update on. Update writes the linearly interpolated value each frame using format until the
 * duration runs out. SetData must come before StartAnimation, since the Text is fetched only
 * there.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GUICounter : MonoBehaviour {
	[SerializeField]
	private float start;
	[SerializeField]
	private float target;
	[SerializeField]
	private float time;
	[SerializeField]
	private float delay;

	private float totalTime;
	private Text text;
	private bool isActive;

	public string format;

	// Use this for initialization
	void Start () {
		
	}

	public void SetData(float startValue, float targetValue, float timeValue, float delayValue, bool autoStart = true)
	{
		start = startValue;
		target = targetValue;
		time = timeValue;
		delay = delayValue;
		text = GetComponent<Text>();
		if (autoStart)
		{
			StartAnimation();
		}
	}

	public void StartAnimation()
	{
		StartCoroutine("StartCounter");
	}

	IEnumerator StartCounter()
	{
		yield return new WaitForSeconds(delay);
		totalTime = 0;
		isActive = true;
	}

	// Update is called once per frame
	void Update()
	{
		if (!isActive)
		{
			return;
		}
		totalTime += Time.deltaTime;
		// The last frame clamps to time, so the final text is exactly target: start 0, target 100,
		// time 2 shows 25 after 0.5 s and 100 at the end.
		if (totalTime > time)
		{
			totalTime = time;
			isActive = false;
		}
		// time must be above zero; at zero this is 0/0.
		float selector = totalTime / time;
		text.text = (start + selector * (target - start)).ToString(format);
	}
}
