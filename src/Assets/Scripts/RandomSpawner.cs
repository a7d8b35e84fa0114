/*
 * In Start, instantiates one randomly chosen prefab as a child sitting at this object's origin;
 * nothing spawns for a null or empty list.
 */
using UnityEngine;

public class RandomSpawner : MonoBehaviour
{
    public GameObject[] prefabs;

    private GameObject spawnedObject;
    public GameObject SpawnedObject
    {
        get { return spawnedObject; }
    }

    void Start()
    {
        if (prefabs == null || prefabs.Length == 0)
        {
            return;
        }

        // The int overload of Random.Range excludes the upper bound, so the index runs from 0 to
        // Length - 1.
        spawnedObject = Instantiate(prefabs[Random.Range(0, prefabs.Length)]) as GameObject;
        spawnedObject.transform.parent = transform;
        spawnedObject.transform.localPosition = Vector3.zero;
        spawnedObject.transform.localRotation = Quaternion.identity;
    }
}
