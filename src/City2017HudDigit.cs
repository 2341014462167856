/*
 * Shows one digit by turning on the matching object in digits.
 */
using UnityEngine;

public class City2017HUDDigit : MonoBehaviour {

    [SerializeField]
    private GameObject[] digits;

	// Use this for initialization
	void Start () {
		
	}
	
    public void ShowDigit(int id) {

        foreach ( GameObject go in digits) {
            go.SetActive(false);
        }

        // An id outside the array throws, after all digits have already been hidden.
        digits[id].SetActive(true);
    }
}
