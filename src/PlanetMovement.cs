/*
 * Gives a planet visual and audio feedback while it is allowed to move. It reacts to the
 * controller's static TouchEnter and TouchExit events. On entering, when CanMove is true, it tints
 * the particles and the pull sprite with MovingColour and starts the sound. On exiting, it
 * restores white when CanMove is false and always stops the sound.
 */
using UnityEngine;

public class PlanetMovement : MonoBehaviour 
{
    private AudioSource MovingPlanet; 
    public bool MouseOn;
    public PlayerController Controller;
    public GameObject Player; 
    public Transform CurrentTransform; 
    public bool CanMove;
    public GameObject Pull;
    public ParticleSystem ParSys; 
    public Color MovingColour; 
    

	public PlanetMovement()
	{
	}

	private void Start () 
	{
        MovingPlanet = GetComponent<AudioSource>();
        PlayerController.TouchEnter += MovingPlanetColourChange;
        PlayerController.TouchExit += StandardPlanetColourChange;
        Player = GameObject.Find("Player");

        // Uses the parent as the planet's transform when the parent has a sprite renderer, and
        // otherwise uses this object's own transform.
        if (transform.parent.GetComponent<SpriteRenderer>() != null)
        {
            CurrentTransform = transform.parent;
        }

        else
        {
            CurrentTransform = transform;
        }
        Controller = GameObject.Find("GameManager").GetComponent<PlayerController>();
        // Starts false, so TouchEnter does nothing until CanMove becomes true.
        CanMove = false;
        
	}

    public void MovingPlanetColourChange()
	{
        if (CanMove)
        {
            if (ParSys != null)
            {
                ParSys.startColor = MovingColour;
            }

            if (Pull != null)
            {
                Pull.GetComponent<SpriteRenderer>().color = MovingColour;
            }

            // The check stops repeated TouchEnter events from restarting the sound.
            if (!MovingPlanet.isPlaying)
            {
                MovingPlanet.Play();
            }
        }
	}

    public void StandardPlanetColourChange()
	{
        if (!CanMove)
        {
            if (ParSys != null)
            {
                ParSys.startColor = Color.white;
            }

            if (Pull != null)
            {
                Pull.GetComponent<SpriteRenderer>().color = Color.white;    
            }
        }

        if (MovingPlanet.isPlaying)
        {
            MovingPlanet.Stop();
        }

	}

    private void OnDestroy()
    {
        PlayerController.TouchExit -= StandardPlanetColourChange;
        PlayerController.TouchEnter -= MovingPlanetColourChange;
    }

}
