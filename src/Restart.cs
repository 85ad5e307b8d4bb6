/*
 * When the player dies, waits two seconds, pans the camera back to the start, and returns the
 * Player to its starting position with zero velocity. It then invokes the static
 * ResetButtonPressed delegate so that subscribers such as Score and ExpBar can reset.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Restart : MonoBehaviour
{
    // Manages the reset button, sends an event so other scripts know when that's happened

    public GameObject Player;
    private Vector2 PlayerBeginning;
    public Score GameScore;

    public CameraScript Cam;

    public GameObject RestartPanel;

    private void Start()
    {
        Cam = Camera.main.GetComponent<CameraScript>();
        // Reads the inspector-assigned Player before the Find below replaces that reference, so
        // the field must be set in the inspector.
        PlayerBeginning = Player.transform.position;
        Player = GameObject.Find("Player");
        GameScore = GameObject.Find("Coin Area").GetComponent<Score>();
        
        PlayerMovement.DeadPlayer += RestartPanelUp;
    }

    public delegate void ResetGame();
    /// <summary>
    /// This is a plain static delegate, not an event, so any class can invoke or overwrite it.
    /// </summary>
    public static ResetGame ResetButtonPressed;

    public void RestartPanelUp()
    {
        StartCoroutine(ShipChoice());
    }
    private IEnumerator ShipChoice()
    {
        
        print("This code is shit");
        yield return new WaitForSeconds(2);
        Cam.PanToStart();
        Player.transform.position = PlayerBeginning;
        Player.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        
        if (ResetButtonPressed != null)
        {
            ResetButtonPressed();
            
        }

       

    }
    
    
}
