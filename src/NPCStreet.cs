using SWS;
using UnityEngine;

/// <summary>
/// Owns spawn points along one path and caps how many cars they keep alive at once through count
/// and maxCars.
/// </summary>
public class NPCStreet : MonoBehaviour
{
    public int maxCars = 1;
    public PathManager pathContainer;		// create "new" path and set this variable
    public GameObject spawnPrefab;			// object which we instantiate to spawn
    public bool reverse;					// set true to spawn at end of path

    private int spawnCount;
    private float pathDetail;

    public int count;

    /// <summary>
    /// Only Bezier paths set spawnCount. For any other PathManager it stays 0 and no spawn points
    /// are created.
    /// </summary>
    void Start()
    {
        //call function depending on path type
        if (pathContainer is BezierPathManager)
        {
            //cast to BezierPathManager
            BezierPathManager path = pathContainer as BezierPathManager;
            // One spawn point per pathDetail * 10 path points, truncated. For example, 200 points
            // at detail 1 give 20 spawns.
            pathDetail = path.pathDetail;

            //number of spawn points
            spawnCount = (int)(pathContainer.GetPathPoints(false).Length / (pathDetail * 10));
        }
        //create spawn points
        CreateSpawnPoints();
    }

    void Update()
    {

    }

    //create spawn points and define properties
    void CreateSpawnPoints()
    {
        //cache positions array for faster lookup
        Vector3[] path = pathContainer.GetPathPoints(false);

        for (int i = 0; i < spawnCount; ++i)
        {
            // Spawn i sits at path index i * pathDetail * 10. With spawnCount computed as above,
            // the last index stays inside the array.
            int point = (int)(i * (pathDetail * 10));
            GameObject spawn = Instantiate(spawnPrefab);
            spawn.name = "Spawn point " + (i + 1);

            //set references and control ids
            spawn.GetComponent<NPCStreetSpawn>().street = this;
            spawn.GetComponent<NPCStreetSpawn>().pathContainer = pathContainer;
            spawn.GetComponent<NPCStreetSpawn>().spawnPointId = i;
            spawn.GetComponent<NPCStreetSpawn>().reverse = reverse;

            spawn.transform.position = path[point];
            spawn.transform.parent = this.transform;
            spawn.SetActive(true);
        }
    }

    //add enemy counter
    public void AddNPC()
    {
        count++;
    }

    //destroy enemy counter
    public void DestroyNPC()
    {
        count--;
    }

    /// <summary>
    /// True while count is below maxCars; false once the street is full.
    /// </summary>
    public bool CheckEmptyNPC()
    {
        if (count >= maxCars)
            return false;
        return true;
    }
}
