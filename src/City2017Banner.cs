using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds inspector-set texture and image references; it has no behaviour.
/// </summary>
public class City2017Banner : MonoBehaviour {
	public Texture imageTexture;
	public Image imageSptrite;
	// Use this for initialization
	void Start () {
		
	}
}
