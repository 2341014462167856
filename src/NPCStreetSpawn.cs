using SWS;
using UnityEngine;

/// <summary>
/// Spawns at most one car at a time at this point, within both the global StreetSettings limit and
/// its street's limit.
/// </summary>
public class NPCStreetSpawn : MonoBehaviour
{
    public NPCStreet street;				//ref. to Street_Observer
    public int spawnPointId;				//ref. to Street_Observer
    public PathManager pathContainer;		// create "new" path and set this variable
    public GameObject playerCar;			// ref to player
    public GameObject npCarPrefab;			//ref to safety car
    public bool reverse;					// path direction

    public int childCount;		// check status of spawn container

    private GameObject npCar;					// store safety car
    private string playerColliderName = "CarViewCollider";

    void Start()
    {

    }

    void Update()
    {
    }

    //can start when the player collides with it
    void OnTriggerEnter(Collider other)
    {
        // Only the collider named CarViewCollider starts a spawn; other triggers are ignored.
        if (other.name == playerColliderName)
        {
            CreateNPCar();
        }
    }

    public void CreateNPCar()
    {
        // childCount is 0 only while no car from this point exists.
        if (childCount != 0)
            return;

        if (!StreetSettings.CheckEmptyCar()) return;
        if (!street.CheckEmptyNPC()) return;

        // Both counters go up here, so DestroyNPCar must lower both for the limits to free up
        // again.
        street.AddNPC();
        childCount++;

        npCar = Instantiate(npCarPrefab);

        npCar.transform.parent = this.transform;
        npCar.transform.position = this.transform.position;

        //set reference to spawn and set the id
        npCar.GetComponent<StreetNPC>().spawnPointId = spawnPointId;
        npCar.GetComponent<StreetNPC>().spawn = this;
        npCar.GetComponent<StreetNPC>().pathContainer = pathContainer;
        npCar.GetComponent<StreetNPC>().playerCar = playerCar;
        npCar.GetComponent<StreetNPC>().reverse = reverse;
        npCar.SetActive(true);
        StreetSettings.AddCar();
    }

    /// <summary>
    /// Resets childCount so this point can spawn a car again.
    /// </summary>
    public void DestroyNPCar()
    {
        Destroy(npCar);
        npCar = null;
        childCount = 0;
        StreetSettings.DestroyCar();
        street.DestroyNPC();
    }

}
