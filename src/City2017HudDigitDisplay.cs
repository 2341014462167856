/*
 * Shows a number on three HUD digits, with digits[0] as the ones place.
 */
using UnityEngine;

public class City2017HUDDigitDisplay : MonoBehaviour {

    [SerializeField]
    private City2017HUDDigit[] digits;

    [SerializeField]
    private int count;

    private int testValue;

    // Use this for initialization
    void Start () {

        SetValue(0);
    }

    public void SetValue(int val) {
        
        digits[0].ShowDigit(this.digit(val, 1));
        digits[1].ShowDigit(this.digit(val, 2));
        digits[2].ShowDigit(this.digit(val, 3));
    }

    /// <summary>
    /// Divides by 10 to the power digit - 1 and keeps the last whole digit. For example, 472 gives
    /// 2, 7 and 4, and 1234 gives 4, 3 and 2, so only three places ever show.
    /// </summary>
    private int digit(int val, int digit) {
        
        float result = val / Mathf.Pow(10, digit - 1);

        return (int)result % 10;
    }
}
