using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Doubles the score on pickup, then hides itself until its sound finishes.
/// </summary>
public class DoubleScoreAbility : MonoBehaviour
{
    public Score PlayerScore;

    public AudioSource PickUpSound;

    // Start is called before the first frame update
    void Start()
    {
        PlayerScore = GameObject.Find("GameManager").GetComponent<Score>();

        PickUpSound = GetComponent<AudioSource>();
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        print("Double Score");

        PlayerScore.DoubleScoreAbility();

        StartCoroutine(Audio());

    }

    IEnumerator Audio()
    {
        // Hidden, not destroyed, so the AudioSource on this object can finish playing first.
        GetComponent<SpriteRenderer>().enabled = false;
        // Collected once only, whatever else enters while the sound plays.
        GetComponent<Collider2D>().enabled = false;
        PickUpSound.Play();
        yield return new WaitForSeconds(PickUpSound.clip.length);
        Destroy(gameObject);

    }
}
