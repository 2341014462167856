/*
 * Shakes this object around its starting local position and shows a red overlay for a short burst.
 * Shake sets the strength from a magnitude and restarts the burst. FixedUpdate jitters X and Z for
 * fourteen physics steps, then restores the position and hides the overlay.
 */
using UnityEngine;

public class ObjectShake : MonoBehaviour {

	private Vector3 startPos;
	private Vector3 shake = default(Vector3);
	private float power = 1f;
	private int count;
	private bool isActive;
	[SerializeField]
	private GameObject redEffect;

	// Use this for initialization
	void Start()
	{
		// The rest position is read only once here, so any later move of the object is undone when
		// a shake ends.
		startPos = transform.localPosition;
		redEffect.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width, Screen.height);
	}

	public void Shake(float magnitude)
	{
		// The magnitude is scaled, then clamped to 0.05..0.3: 10 gives 0.15, 40 gives 0.3 and 1
		// gives 0.05.
		power = (0.3f * magnitude / 20);
		if (power > 0.3f)
		{
			power = 0.3f;
		}
		if (power < 0.05f)
		{
			power = 0.05f;
		}
		count = 0;
		isActive = true;
		if (redEffect)
		{
			redEffect.SetActive(true);
		}
	}

	void FixedUpdate()
	{
		if (isActive)
		{
			count++;
			shake = Random.insideUnitSphere * power;
			// The step that reaches 15 ends the burst, so 14 steps move the object, and Y never
			// changes.
			if (count < 15)
			{
				transform.localPosition = new Vector3(startPos.x + shake.x, startPos.y, startPos.z + shake.z);
			}
			else
			{
				if (redEffect)
				{
					redEffect.SetActive(false);
				}
				isActive = false;
				transform.localPosition = startPos;
				
			}
		}
	}
}
