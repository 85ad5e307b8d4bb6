/*
 * Copies the player's current sprite into this UI Image every frame, so the image always mirrors
 * the sprite the player shows.
 */
using UnityEngine;
using UnityEngine.UI;

public class HandleImage : MonoBehaviour 
{
    public GameObject Player;

	public HandleImage()
	{
	}

	private void Start () 
    {
        Player = GameObject.Find("Player"); 
	}
    
    private void Update()
    {
        GetComponent<Image>().sprite = Player.GetComponent<SpriteRenderer>().sprite; 
    }
}
