/*
 * At startup, turns on the lod0 object when one is assigned, and always turns on the city object.
 */
using UnityEngine;

public class City2017Lod : MonoBehaviour {

    [SerializeField]
    private GameObject lod3;

    [SerializeField]
    private GameObject lod2;

    [SerializeField]
    private GameObject lod1;

    [SerializeField]
    private GameObject lod0;

    [SerializeField]
    private GameObject city;

    // Use this for initialization
    void Start()
    {
        // lod1 to lod3 are left as the scene set them.
        if (lod0)
        {
            lod0.gameObject.SetActive(true);
        }

        city.gameObject.SetActive(true);
    }
}
