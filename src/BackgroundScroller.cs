/*
 * Moves this background vertically each frame by the player's Y velocity minus a fixed scroll
 * speed, and freezes it when the player dies or the game pauses. Static events from the restart,
 * player and pause scripts toggle one flag, and the restart event also puts the object back at its
 * starting position. All four subscriptions are removed in OnDestroy.
 */
using UnityEngine;

public class BackgroundScroller : MonoBehaviour 
{
    public float playerMovementVelocity; 
    public float ScrollSpeed; 
    public PlayerMovement PlayerMovementScript;
    private bool PlayerDied; 
    private Vector3 StartPos;

	public BackgroundScroller()
	{
	}

	// Use this for initialization
	private void Start () 
    {
        PlayerMovementScript = GameObject.Find("Player").GetComponent<PlayerMovement>();  
        Restart.ResetButtonPressed += ResetPosition;
        PlayerMovement.DeadPlayer += StopMoving; 
        StartPos = transform.position; 
        PauseGame.Pause += StopMoving; 
        PauseGame.UnPause += StartMoving; 
	}
	
	// Update is called once per frame
	private void Update () 
	{   
        if (!PlayerDied)
        {
            playerMovementVelocity = PlayerMovementScript.PlayerYVelocity;
            // With a player velocity of 5 and a ScrollSpeed of 2, the background rises 3 units per
            // second.
            transform.Translate(Vector2.up * (playerMovementVelocity - ScrollSpeed) * Time.deltaTime);
        }
	}

    private void ResetPosition()
    {
        transform.position = StartPos;
        PlayerDied = false; 
    }

    private void StopMoving()
    {
        PlayerDied = true; 
    }

    private void OnDestroy()
    {
        PlayerMovement.DeadPlayer -= StopMoving; 
        Restart.ResetButtonPressed -= ResetPosition;
        PauseGame.Pause -= StopMoving; 
        PauseGame.UnPause -= StartMoving; 
    }

    private void StartMoving()
    {
        PlayerDied = false; 
    }
}
