/*
 * A pickup that reacts to any collider entering its trigger. It raises the static Magnet event
 * when something has subscribed, then hides and disables itself. It then waits AbilityDuration
 * seconds, plays the PickUpEnd clip, and destroys itself only after that clip ends, so the object
 * stays alive, invisible, for the whole effect.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MagneticPowerUp : MonoBehaviour
{
    public float AbilityDuration;

    public delegate void MagneticOn();
    public static event MagneticOn Magnet;

    AudioSource PickupSfx;

    public AudioClip PickUpStart;
    public AudioClip PickUpEnd;


    // Start is called before the first frame update
    void Start()
    {
        PickupSfx = GetComponent<AudioSource>();
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        print("Entered Crate");
        if (Magnet != null)
        {
            Magnet();
            print("Magnetic Power Up");
        }

        StartCoroutine(Sound());

        
    }

    IEnumerator Sound()
    {
        PickupSfx.Play();
        GetComponent<SpriteRenderer>().enabled = false;
        // Collected once only, whatever else enters while the effect lasts.
        GetComponent<Collider2D>().enabled = false;
        yield return new WaitForSeconds(AbilityDuration);
        PickupSfx.Stop();
        
        // The clip is swapped before the wait is measured, so the wait uses the end clip's length.
        PickupSfx.clip = PickUpEnd;
        PickupSfx.Play();
        yield return new WaitForSeconds(PickupSfx.clip.length);
        Destroy(gameObject);
        
    }

}
