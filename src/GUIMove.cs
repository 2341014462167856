/*
 * Slides this transform from one screen point to another, with an ease that overshoots the target
 * before settling. SetData puts the transform at the start point at once and can begin the move.
 * After the delay, Update eases X and Y separately over time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GUIMove : MonoBehaviour
{
	[SerializeField]
	private Vector2 start;
	[SerializeField]
	private Vector2 target;
	[SerializeField]
	private float time;
	[SerializeField]
	private float delay;

	private float totalTime;
	private bool isActive;


	// Use this for initialization
	void Start()
	{
		
	}

	public void SetData(Vector2 startValue, Vector2 targetValue, float timeValue, float delayValue, bool autoStart = true)
	{
		start = startValue;
		target = targetValue;
		time = timeValue;
		delay = delayValue;
		transform.position = new Vector3(startValue.x, startValue.y, 0);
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
		if (totalTime > time)
		{
			totalTime = time;
			isActive = false;
		}
		float selector = totalTime / time;
		Vector3 newPos = new Vector3();
		newPos.x = start.x + EaseOutBack(selector, 0, (target.x - start.x), 1);
		newPos.y = start.y + EaseOutBack(selector, 0, (target.y - start.y), 1);
		// Z is always written as 0.
		transform.position = newPos;
	}

	/// <summary>
	/// With b 0 and d 1 this gives 0 at t 0 and c at t 1, and overshoots in between: at t 0.5 it is
	/// about 1.088 c. s sets how far past the target it goes.
	/// </summary>
	public static float EaseOutBack(float t, float b, float c, float d)
	{
		float s = 1.70158f;
		// The assignment shifts t to t/d - 1 before the rest is evaluated.
		return c * ((t = t / d - 1) * t * ((s + 1) * t + s) + 1) + b;
	}

}
