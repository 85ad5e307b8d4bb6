using UnityEngine;

/// <summary>
/// Keeps this object at a fixed height offset from the player; only x and z stay its own.
/// </summary>
public class MovingParts : MonoBehaviour
{
    public GameObject Player;

    public float YIncrease;

    // Start is called before the first frame update
    void Start()
    {
        Player = GameObject.Find("Player");
    }

    // Update is called once per frame
    void Update()
    {
        transform.position = new Vector3(transform.position.x, Player.transform.position.y + YIncrease, transform.position.z);
    }
}
