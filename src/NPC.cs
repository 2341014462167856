/*
 * Turns a walking character into a ragdoll when any collider enters its trigger. It also notifies
 * City2017NPC if present and applies an accident punishment, using the client amount and
 * destroying spot when isClient is set. After 0.02 seconds, DeactiveRagdoll moves the ragdoll
 * hierarchy to layer 31.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class NPC : MonoBehaviour
{
    [SerializeField]
    private GameObject ragDoll;
    private Animator animator;
    [SerializeField]
    private bool isClient;
    public GameObject spot;

    // Use this for initialization
    void Start()
    {
        animator = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Any collider causes this; the other object is not checked.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        // The animator is disabled so it stops driving the bones that the ragdoll now controls.
        animator.enabled = false;
        ragDoll.SetActive(true);
        Invoke("DeactiveRagdoll", 0.02f);

        if (GetComponent<City2017NPC>())
        {
            GetComponent<City2017NPC>().Death();
        }
        // Disabling the capsule stops it from raising this trigger again, so the punishment is
        // applied once.
        GetComponent<CapsuleCollider>().enabled = false;

        if (isClient)
        {
            City2017GameplayMenager.GivePunishment(City2017Settings.NPC_CLIENT_PUNISHMENT, "ACCIDENT");
            Destroy(spot);
        }
        else
        {
            City2017GameplayMenager.GivePunishment(City2017Settings.NPC_PUNISHMENT, "ACCIDENT");
        }

    }

    void DeactiveRagdoll()
    {
        ragDoll.layer = 31;

        // GetComponentsInChildren also returns the ragdoll's own transform and skips inactive
        // children.
        Transform[] allChildren = ragDoll.GetComponentsInChildren<Transform>();
        foreach (Transform child in allChildren)
        {
            child.gameObject.layer = 31;
        }
    }
}
