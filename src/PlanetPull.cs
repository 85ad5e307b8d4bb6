/*
 * Pulls the player toward this object's centre while the player stays inside its trigger. The
 * force grows with how far the player has moved in from the distance recorded on entry, so it
 * starts at zero at the entry point.
 */
using UnityEngine;

public class PlanetPull : MonoBehaviour
{
    private float PlanetPullAmount;

    public GameObject Player;
    Vector3 PullDirection;

    public Rigidbody2D PlayerRig;

    public float CircleRadius;

    public float PullAmount;
    private float MaxDistance;

    // Start is called before the first frame update
    public void Start()
    {
        CircleRadius = GetComponent<CircleCollider2D>().radius;
        Player = GameObject.Find("Player");
        PlayerRig = Player.GetComponent<Rigidbody2D>();
    }

    void OnTriggerEnter2D(Collider2D collision)
    {

        if (collision == Player.GetComponent<Collider2D>())
        {
            // The reference distance is where the player actually entered, not CircleRadius.
            MaxDistance = Vector3.Distance(transform.position, Player.transform.position);
        }


    }




    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision == Player.GetComponent<Collider2D>())
        {

            float dist = Vector3.Distance(transform.position, Player.transform.position);


            // For example, with PullAmount 2, an entry distance of 5 and a current distance of 3,
            // this gives 2 * (5 - 3) = 4; beyond the entry distance the value goes negative and
            // pushes outward.
            PlanetPullAmount = PullAmount * (MaxDistance - dist);

            PullDirection = transform.position - Player.transform.position;


            PullDirection.Normalize();

            // Multiplying by the current PlayerSpeed means a stopped ship gets no pull and a
            // doubled speed doubles the pull.
            PlayerRig.AddForce(PullDirection * PlanetPullAmount * Player.GetComponent<PlayerMovement>().PlayerSpeed);

        }
    }
}
