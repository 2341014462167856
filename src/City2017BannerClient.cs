using UnityEngine;

public class City2017BannerClient : MonoBehaviour {

	public static City2017BannerClient INSTANCE;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Always returns null, so callers must handle having no banner.
	/// </summary>
	public Texture GetBanner()
	{
		return null;
	}
}
