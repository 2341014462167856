/*
 * Each frame, places this UI element at the screen point of a world object, projecting through the
 * inside camera when the camera manager reports the camera inside, and through the outside camera
 * otherwise.
 */
using UnityEngine;

public class City2017GuiPin : MonoBehaviour
{
    [SerializeField]
    private Camera outCamera;
    [SerializeField]
    private Camera inCamera;

    [SerializeField]
    private Transform objectTransform;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (City2017CameraMenager.CameraInside())
        {
            GetComponent<RectTransform>().position = inCamera.WorldToScreenPoint(objectTransform.position);
        }
        else
        {
            GetComponent<RectTransform>().position = outCamera.WorldToScreenPoint(objectTransform.position);
        }
    }
}
