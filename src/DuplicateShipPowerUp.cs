using UnityEngine;

/// <summary>
/// Spawns an extra ship one unit above the pick-up, then removes it.
/// </summary>
public class DuplicateShipPowerUp : MonoBehaviour
{
    public GameObject ExtraShip;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter2D(Collider2D Coll)
    {
        Instantiate(ExtraShip, new Vector3(transform.position.x, transform.position.y + 1, transform.position.z), Quaternion.identity);

        Destroy(gameObject);
    }

}
