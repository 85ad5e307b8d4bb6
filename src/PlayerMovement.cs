/*
 * Moves the ship up along its own axis at PlayerSpeed each frame, on top of whatever velocity its
 * Rigidbody2D gets from physics. Any collision counts as a crash: it spawns an explosion, plays
 * the crash sound, raises DeadPlayer, hides the sprite, sets speed to 0 and freezes the body.
 * Restart and Pause stop the ship and save its velocity; StartGame and UnPause bring back the base
 * speed and that velocity. DoubleSpeedAbility doubles the speed for DoubleSpeedAbilityDuration
 * seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    public float PlayerSpeed;
    public float MaxPlayerSpeed;

    public float RotationAmount;

    public Rigidbody2D PlayerRigidbody2D;

    /// <summary>
    /// Computed every frame; for example, speed 5 with a physics y velocity of -1.5 gives 3.5.
    /// </summary>
    public float PlayerYVelocity; //speed + extra velocity from Grav
    Vector2 SavedVelocity;

    public float DoubleSpeedAbilityDuration;


    public GameObject Explosion;

    public delegate void PlayerDestroyed();
    public static event PlayerDestroyed DeadPlayer;

    private AudioSource PlayerSfx;
    public AudioClip CrashClip;
    public AudioClip SpeedUpClip;
    public AudioClip StandardMovementClip;

    // Start is called before the first frame update
    void Start()
    {
        PlayerSfx = GetComponent<AudioSource>();
        // The inspector speed at Start becomes the base speed that every reset returns to.
        MaxPlayerSpeed = PlayerSpeed;

        PlayerRigidbody2D = GetComponent<Rigidbody2D>();

        Restart.ResetButtonPressed += RestartPressed;
        ShipMenu.StartGame += StartGame;

        PauseGame.Pause += RestartPressed;
        PauseGame.UnPause += StartGame;
        
    }

    // Update is called once per frame
    void Update()
    {
        // Translate works in local space by default, so a rotated ship moves along its own up
        // direction.
        transform.Translate(Vector2.up * PlayerSpeed * Time.deltaTime);


        PlayerYVelocity = PlayerSpeed + PlayerRigidbody2D.velocity.y;


    }




    void OnCollisionEnter2D(Collision2D collision)
    {
        Instantiate(Explosion, transform.position, Quaternion.identity);

        StartCoroutine(PlayerDeath());

        if (DeadPlayer != null)
        {
            DeadPlayer();
        }



        GetComponent<SpriteRenderer>().enabled = false;

        PlayerSpeed = 0;
        GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;

    }

    IEnumerator PlayerDeath()
    {
        PlayerSfx.Stop();
        PlayerSfx.clip = CrashClip;
        PlayerSfx.Play();
        // Once the crash clip has finished, the standard clip is loaded but not played;
        // RestartPressed starts it.
        yield return new WaitForSeconds(CrashClip.length);
        PlayerSfx.Stop();
        PlayerSfx.clip = StandardMovementClip;
    }
    public void DoubleSpeedAbility()
    {
        StartCoroutine(DoubleSpeed());

    }

    public IEnumerator DoubleSpeed()
    {
        // Not stacked: the end of any boost resets to the base speed, so an overlapping boost ends
        // when the first one runs out. A crashed or paused ship stays at 0.
        PlayerSpeed = PlayerSpeed * 2;

        PlayerSfx.Stop();
        PlayerSfx.clip = SpeedUpClip;
        PlayerSfx.Play();

        yield return new WaitForSeconds(DoubleSpeedAbilityDuration);
        PlayerSfx.Stop();
        PlayerSfx.clip = StandardMovementClip;
        PlayerSfx.Play();

        if (PlayerSpeed != 0)
        {
            PlayerSpeed = MaxPlayerSpeed;
        }



    }

    public void RestartPressed()
    {
        GetComponent<SpriteRenderer>().enabled = true;

        // Speed is set to the base value and then to 0 a few steps later, so it ends at 0.
        PlayerSpeed = MaxPlayerSpeed;

        GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;
        // The constraints end up fully frozen at the end of this method, whatever is set here.
        GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeRotation;
        PlayerSfx.Play();

        PlayerSpeed = 0;

        // The velocity is saved before it is zeroed so that StartGame can give it back.
        SavedVelocity = PlayerRigidbody2D.velocity;


        PlayerRigidbody2D.velocity = new Vector2(0, 0);
        PlayerRigidbody2D.constraints = RigidbodyConstraints2D.FreezeAll;
        
    }

    public void StartGame()
    {
        PlayerRigidbody2D.constraints = RigidbodyConstraints2D.None;
        // Setting None first and then FreezeRotation leaves only rotation frozen, so physics can
        // move the ship again.
        PlayerRigidbody2D.constraints = RigidbodyConstraints2D.FreezeRotation;

        PlayerSpeed = MaxPlayerSpeed;

        // Before any pause or restart, SavedVelocity is still zero.
        PlayerRigidbody2D.velocity = SavedVelocity;

    }
}
