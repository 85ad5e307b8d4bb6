/*
 * On Start, spawns one copy of SpawnedObject at this position and makes it a child of this object.
 */
using UnityEngine;

public class SpawnPoint : MonoBehaviour
{
    public GameObject SpawnedObject;

    private void Start()
    {
        GameObject clone = Instantiate(SpawnedObject, transform.position, Quaternion.identity);
        clone.transform.parent = gameObject.transform;

    }

    private void Update()
    {
        
    }
}
