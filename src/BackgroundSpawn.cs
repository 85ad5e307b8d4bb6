/*
 * Each time the player's collider enters this trigger, spawns a copy of a prefab SpawnYDistance
 * above this object and keeps the copy in a list. When the camera script raises its reset event,
 * every spawned copy is destroyed.
 */
using System.Collections.Generic;
using UnityEngine;

public class BackgroundSpawn : MonoBehaviour 
{
    private List<GameObject> Backgrounds = new List<GameObject>();
    private GameObject Player;
    public float SpawnYDistance; 
    public GameObject SpawnedObject; 

    public BackgroundSpawn()
    {

    }

	// Use this for initialization
	private void Start () 
    {
        Player = GameObject.Find("Player");
        // OnDestroy unsubscribes it again.
        CameraScript.ResetGame += ResetPosition; 
	}

    private void OnDestroy()
    {
        CameraScript.ResetGame -= ResetPosition;
    }

    private void OnTriggerEnter2D(Collider2D coll)
    {
       
        if (coll.gameObject == Player)
        {
          
            // A repeated entry by the player spawns one more copy for each entry.
            Backgrounds.Add(Instantiate(SpawnedObject, transform.position + new Vector3(0, SpawnYDistance, 0), Quaternion.identity));
        }
    }

    public void ResetPosition()
    {
        for(int i = 0; i < Backgrounds.Count; i++)
        {
            Destroy (Backgrounds [i]);
        }
    }

    
}
