using UnityEngine;

public class AutoPilot : MonoBehaviour {

	[SerializeField]
	private Vector3[] position;
	[SerializeField]
	private Quaternion[] rotation;
	/// <summary>
	/// Fixed capacity of 10000 samples, one per FixedUpdate. At the default 0.02 s step that is 200
	/// seconds.
	/// </summary>
	private int count = 10000;
	/// <summary>
	/// Samples that playback runs through: those recorded this run, else the whole capacity.
	/// </summary>
	private int length = 10000;
	public GameObject target;
	public bool record;
	public bool play;
	private int id;

	// Use this for initialization
	void Start () {
		// Buffers are allocated only when recording at start; otherwise the serialized arrays are
		// played.
		if (record)
		{
			position = new Vector3[count];
			rotation = new Quaternion[count];
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void FixedUpdate()
	{
		if (record)
		{
			RecordPosition(target.transform.position, target.transform.rotation);
		}
		else if (play)
		{
			// The id advances before the read, so sample 0 is applied only by StartAutoPlay. At
			// the last recorded sample playback stops and holds it.
			id++;
			if (id >= length)
			{
				play = false;
				id = length - 1;
			}
			target.transform.position = position[id];
			target.transform.rotation = rotation[id];
		}
	}

	public void RecordPosition(Vector3 pos, Quaternion rot)
	{
		// Past capacity, samples are dropped silently after one warning at the last slot.
		if (id >= count)
		{
			return;
		}
		if (id == count - 1)
		{
			Debug.LogWarning("Recorded max");
		}
		position[id] = pos;
		rotation[id] = rot;
		id++;
		length = id;
	}

	public void StartAutoPlay()
	{
		id = 0;
		target.transform.position = position[id];
		target.transform.rotation = rotation[id];
		play = true;
	}

	public float GetFrameId()
	{
		return id;
	}

	public int GetCount()
	{
		return count;
	}
}
