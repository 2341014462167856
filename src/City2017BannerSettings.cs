using UnityEngine;

/// <summary>
/// It has no behaviour; Start is empty.
/// </summary>
public class City2017BannerSettings : MonoBehaviour
{

	// Use this for initialization
	void Start()
	{
		
	}
}
