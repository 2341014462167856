/*
 * Builds a grid of cube cells under this object that shows how much mesh detail a city holds on
 * each patch of ground. Generate clears the previous cells, collects every MeshFilter under the
 * city (inactive ones included), then CreateMatrix walks xCount by zCount cells of size
 * resolution. Each cell sums the vertex counts of meshes whose pivot lies in its XZ footprint.
 * Empty cells are destroyed, and the rest get a material picked by that sum. HeatCounter is the
 * component each cell carries to hold its sum.
 */
using UnityEngine;

public class HeatCounter : MonoBehaviour
{
	public float verticles;
	public int objectCount;
	// Use this for initialization
	void Start()
	{
		
	}
	
	// Update is called once per frame
	void Update()
	{
		
	}
}

public class HeatMap : MonoBehaviour
{
	public GameObject city;
	public int xCount = 100;
	public int zCount = 100;
	public float resolution = 10f;
	private MeshFilter[] sceneObjects;
	public Material[] materials;
	// Use this for initialization
	void Start()
	{
		
	}
	
	// Update is called once per frame
	void Update()
	{
		
	}

	public void Generate()
	{
		DestroyAllChild();
		sceneObjects = city.GetComponentsInChildren<MeshFilter>(true);
		Debug.Log("City Count: "+sceneObjects.Length);
		CreateMatrix();
	}

	private void CreateMatrix()
	{
		for (int countX = 0; countX < xCount; countX++)
		{
			for (int countZ = 0; countZ < zCount; countZ++)
			{
				GameObject cell = GameObject.CreatePrimitive(PrimitiveType.Cube);
				HeatCounter script = cell.AddComponent<HeatCounter>();
				cell.transform.parent = transform;
				// Cell centers sit half a cell in, so cell (0,0) with resolution 10 is centered at
				// local (5, 0, 5) and covers 0..10 on X and Z.
				cell.transform.localPosition = new Vector3(countX * resolution + resolution/2, 0, countZ * resolution + resolution / 2);
				cell.transform.localScale = new Vector3(resolution, resolution, resolution);

				// The rect is the cell's footprint in world X and Z, built from its world center.
				int count = GetObjectCount(new Rect(cell.transform.position.x - resolution / 2, cell.transform.position.z - resolution / 2, resolution, resolution));
				script.objectCount = count;
				if (count == 0)
				{
					DestroyImmediate(cell);
				}
				else
				{
					// Each 200 vertices step up one material, capped at index 4: 450 gives 2 and
					// 950 gives 4, so materials needs at least five entries.
					int id = Mathf.FloorToInt(count / 200f);
					if (id > 4)
					{
						id = 4;
					}
					Material mat = materials[id];
					cell.GetComponent<Renderer>().material = mat;
				}
			}
		}
	}

	private int GetObjectCount(Rect rect)
	{
		int count = 0;
		int verticleCount = 0;
		foreach (MeshFilter filter in sceneObjects)
		{
			// Only the mesh's pivot is tested, so a large mesh counts toward a single cell
			// whatever area it covers.
			if (rect.Contains(new Vector2(filter.transform.position.x, filter.transform.position.z)))
			{
				count++;
				verticleCount += filter.sharedMesh.vertexCount;
			}
		}
		return verticleCount;
	}

	private void DestroyAllChild()
	{
		// Without the includeInactive flag only active children are collected; the root itself is
		// in the result and is skipped below.
		Transform[] transforms = GetComponentsInChildren<Transform>();
		foreach (Transform tr in transforms)
		{
			if (tr != transform)
			{
				DestroyImmediate(tr.gameObject);
			}
		}
	}
}
