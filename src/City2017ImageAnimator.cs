/*
 * Cycles through the images, showing one at a time, every speed seconds.
 */
using UnityEngine;

public class City2017ImageAnimator : MonoBehaviour {

    [SerializeField]
    private GameObject[] images;

    [SerializeField]
    private float speed = 0.1f;

    private int index;

    private int count;

	// Use this for initialization
	void Start () {
        count = images.Length;
        // Speed is read only here. The first tick runs at once, hiding images[0] and showing
        // images[1], and the index wraps to 0 after the last image.
        InvokeRepeating("NextImage", 0, speed);
    }
	
    private void NextImage() {

        images[index].SetActive(false);

        index++;
        if (index >= count) {
            index = 0;
        }
        
        images[index].SetActive(true);
    }
}
