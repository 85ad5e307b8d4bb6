using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Gives the player a timed double speed on pickup.
/// </summary>
public class DoubleSpeedAbility : MonoBehaviour
{

    public PlayerMovement Player;

    public AudioSource PickUpSfx;

    // Start is called before the first frame update
    void Start()
    {
        PickUpSfx = GetComponent<AudioSource>();
        Player = GameObject.Find("Player").GetComponent<PlayerMovement>();
    }
   
    void OnTriggerEnter2D(Collider2D Coll)
    {
        Player.DoubleSpeedAbility();

        StartCoroutine(PickUpSound());


        
            
        
    }

    IEnumerator PickUpSound()
    {
        // Stays alive but hidden until the pickup sound finishes, then removes itself.
        GetComponent<SpriteRenderer>().enabled = false;
        // Collected once only, whatever else enters while the sound plays.
        GetComponent<Collider2D>().enabled = false;
        PickUpSfx.Play();

        yield return new WaitForSeconds(PickUpSfx.clip.length);

        Destroy(gameObject);
    }

    void OnDestroy()
    {
        PickUpSfx.Stop();
    }
}
