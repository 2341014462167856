using UnityEngine;

public static class LevelSettings
{
	/// <summary>
	/// Screen height against the 540-pixel reference, e.g. 2 at 1080.
	/// </summary>
	public static float getScaleY()
	{
		return Screen.height / 540f;
	}
}
