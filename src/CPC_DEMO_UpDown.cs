using UnityEngine;

public class CPC_DEMO_UpDown : MonoBehaviour
{
    private Vector3 startPos; // This GameObject's starting position
    public float height;        // Height it will move up and down, in meters
    public float speed;         // Speed of the up and down movements

    void Start()
    {
        startPos = transform.position; // Set this GameObject's starting position
    }

    /// <summary>
    /// Moves between startPos - height and startPos + height; one full cycle takes 2π / speed
    /// seconds, about 6.3 s at speed 1.
    /// </summary>
    void Update()
    {
        // Make this GameObject move up and down forever according to the perameters set in the inspector
        transform.position = startPos + Vector3.up * height * Mathf.Sin(Time.time * speed);
    }
}
