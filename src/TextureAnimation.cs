/*
 * Scrolls a shared material's texture offset every physics step at a set speed per second,
 * wrapping the vertical offset upward by 10 once it drops below -10.
 */
using UnityEngine;

public class TextureAnimation : MonoBehaviour 
{

	[SerializeField]
	private Vector2 speed = new Vector2();

	[SerializeField] private Material mat;

	private Vector2 offset;
	void Start () 
	{
		offset = mat.mainTextureOffset;
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	private void FixedUpdate()
	{
		offset.x += speed.x * Time.deltaTime;
		offset.y += speed.y * Time.deltaTime;
		// For example, -10.2 becomes -0.2; the horizontal offset is never wrapped.
		if (offset.y < -10)
		{
			offset.y += 10;
		}
		mat.mainTextureOffset = offset;
	}
}
