using UnityEngine;

public class SpawnPoint : MonoBehaviour
{
    public GameObject SpawnedObject;

    private void Start()
    {
        // Parented here, so the spawned copy moves with and is destroyed with this point.
        GameObject asdf = Instantiate(SpawnedObject, transform.position, Quaternion.identity);
        asdf.transform.parent = gameObject.transform;

    }

    private void Update()
    {
        
    }
}
