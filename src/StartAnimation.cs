using UnityEngine;

/// <summary>
/// Plays a character's animation states by name on its Animator.
/// </summary>
public class StartAnimation : MonoBehaviour
{
	public void PlayAnimation(string animationName)
	{
		GetComponent<Animator>().Play(animationName);
	}

	public void CrossFadeAnimation(string animationName)
	{
		GetComponent<Animator>().CrossFade(animationName, 0.2f);
	}
}
