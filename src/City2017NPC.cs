/*
 * Walks a pedestrian back and forth between startPosition and targetPosition, turning around at
 * each end. Update moves it only when it isn't dead, paused or playing the turn animation.
 * Turn180LeftComplete ends the turn, restores walking and faces the NPC the new way. Resume takes
 * effect 2 s after it is called. FixedUpdate despawns the NPC once it is more than 160 units from
 * the player.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class City2017NPC : MonoBehaviour {

    public Vector3 startPosition;

    public Vector3 targetPosition;

    public Vector3 roadPositon;

    /// <summary>
    /// 1 heads toward targetPosition and -1 back toward startPosition.
    /// </summary>
    private float direct;

    public float speed;

    private bool customAnimationIsActive;

    private bool isPause;

    private bool isDeath;

    private bool isRun;

    public City2017TrafficLineGenerator lineGenerator;

    // Use this for initialization
    void Start () {

        // Any speed assigned earlier is replaced here; the road position must be set before Start
        // for it to place the NPC.
        speed = City2017WorldSettings.NPC_SPEED;

        direct = 1;

        transform.position = roadPositon;

        GetComponentInChildren<StartAnimation>().PlayAnimation("walk");
    }

    // Update is called once per frame
    void Update () {

        if (isDeath)
        {
            return;
        }

        if (customAnimationIsActive) {
            return;
        }

        if (isPause) {
            return;
        }   

        this.Move();
    }

    void FixedUpdate() {

        // More than 160 units from the player, it takes itself off the line's count and destroys
        // itself, once: disabled, it gets no more physics steps before the end of the frame.
        float distance = Vector3.Distance(transform.position, City2017TrafficManager.player.transform.position);

        if (distance > 160) {

            lineGenerator.npcCounter--;

            City2017TrafficNPCMenager.DestroyNPC();
            Destroy(this.gameObject);
            enabled = false;
        }
    }

    private void Move() {

        // Step size for this frame, so speed is in units per second.
        float distance = speed * Time.deltaTime;

        if (direct == 1) {
            transform.position = Vector3.MoveTowards(transform.position, targetPosition, distance);

            // Within 1 unit of an end, it flips direction and stops moving until the turn
            // finishes.
            if (Vector3.Distance(transform.position, targetPosition) < 1) {
                direct = -1;
                this.RunTurnAnimation();
            }
        } else {
            transform.position = Vector3.MoveTowards(transform.position, startPosition, distance);

            if (Vector3.Distance(transform.position, startPosition) < 1) {
                direct = 1;
                this.RunTurnAnimation();
            }
        }
        
    }

    private void RunTurnAnimation() {
        this.customAnimationIsActive = true;

        // Root motion lets the turn animation move and rotate the NPC while Move is skipped.
        this.GetComponent<Animator>().applyRootMotion = true;

        GetComponentInChildren<StartAnimation>().PlayAnimation("turn 180 left");
    }

    public void Turn180LeftComplete() {
        this.customAnimationIsActive = false;

        this.GetComponent<Animator>().applyRootMotion = false;

        GetComponentInChildren<StartAnimation>().PlayAnimation("walk");

        // direct has already flipped, so 1 means it now walks toward targetPosition and faces yaw
        // 180; -1 faces yaw 0.
        if (direct == 1) {
            transform.localEulerAngles = new Vector3(0, 180, 0);
        } else {
            transform.localEulerAngles = new Vector3(0, 0, 0);
        }
    }

    public void Pause() {

        isPause = true;
        GetComponentInChildren<StartAnimation>().CrossFadeAnimation("idle");
    }

    /// <summary>
    /// Death stops only Update; the distance despawn in FixedUpdate still runs.
    /// </summary>
    public void Death() {

        isDeath = true;
    }

    /// <summary>
    /// Walking resumes 2 s after the call, with a cross-fade back to the walk animation.
    /// </summary>
    public void Resume() {
        
        StartCoroutine(ResumeComplete());
    }

    IEnumerator ResumeComplete() {
        
        yield return new WaitForSeconds(2);

        isPause = false;

        GetComponentInChildren<StartAnimation>().CrossFadeAnimation("walk");
    }

    /// <summary>
    /// Sets only the target's z, leaving its x and y, plus the direction to start in.
    /// </summary>
    public void SetSettings(float length, float dir) {
        this.targetPosition.z = length;
        this.direct = dir;
    }

    public void SetStartPosition(Vector3 position) {

        this.startPosition = position;
    }

    public void SetTargetPosition(Vector3 position) {

        this.targetPosition = position;
    }

    public void SetRoadPosition(Vector3 position) {

        this.roadPositon = position;
    }

    /// <summary>
    /// Draws the walk path in red, 1 unit above both end points.
    /// </summary>
    void OnDrawGizmos() {

        Vector3 left = startPosition;
        left.y += 1;

        Vector3 right = targetPosition;
        right.y += 1;

        Debug.DrawLine(left, right, Color.red);
    }
}
