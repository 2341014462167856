/*
 * A component whose Start and Update both do nothing.
 */
using UnityEngine;

public class City2017ashndicator : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}
}
