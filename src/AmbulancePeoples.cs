/*
 * Lowers a patient and a stretcher out of an ambulance. SetAnimationStartPosition puts the
 * pedestrian in its idle animation, parents the patient to the ambulance, places both objects at
 * their raised heights, and starts an iTween value tween from 1 to 0. iTween calls updateNewValue
 * on each update with the current value, which scales the two heights.
 */
using System.Collections;
using UnityEngine;

public class AmbulancePeoples : MonoBehaviour
{

    public GameObject patient;
    public GameObject pedestrian;
    public GameObject ambulance;
    public GameObject stretcher;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetAnimationStartPosition()
    {
        pedestrian.GetComponent<StartAnimation>().PlayAnimation("idle");
        patient.transform.parent = ambulance.transform;
        // The patient was just re-parented, so this position is relative to the ambulance. The
        // stretcher keeps its current parent.
        patient.transform.localPosition = new Vector3(0.3f, 4f, 0.15f);
        patient.transform.localRotation = new Quaternion(0f, -0.7f, -0.7f, 0f);
        stretcher.transform.localPosition = new Vector3(0, 4.5f, 0.852f);

        // The tween runs linearly over 2 seconds after a 0.3 second delay. The callback names must
        // match the method names on this GameObject.
        Hashtable from2to = iTween.Hash("from", 1f, "to", 0f, "time", 2f, "delay", 0.3f, "easeType", iTween.EaseType.linear, "onupdate", "updateNewValue", "oncomplete", "TweenMoveFinished");
        iTween.ValueTo(this.gameObject, from2to);
    }

    public void updateNewValue(float newValue)
    {
        // The x and z values are kept and only the height is scaled. For example, a value of 0.5
        // gives the patient a height of 2 and the stretcher a height of 2.25, and 0 lowers both to
        // local height 0.
        patient.transform.localPosition = new Vector3(0.3f, 4f * newValue, 0.15f);
        stretcher.transform.localPosition = new Vector3(0f, 4.5f * newValue, 0.852f);
    }
}
