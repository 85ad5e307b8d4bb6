/*
 * Records the highest Y the player has reached at death, and moves this particle system's
 * transform to that height as a marker.
 */
using UnityEngine;
using UnityEngine.UI;

public class FurthestDistance : MonoBehaviour 
{
    public float HighPoint;
    private GameObject Player; 
    private ParticleSystem ParSys;
    private Transform ParTrans; 

	public FurthestDistance()
	{
	}

	// Use this for initialization
	private void Start () 
    {
        ParSys = GetComponent<ParticleSystem>(); 
        Player = GameObject.Find("Player");
        PlayerMovement.DeadPlayer += CheckHighestPoint;
        ParTrans = ParSys.GetComponent<Transform>(); 
	}
	
    private void CheckHighestPoint()
    {
        // The record changes only when the death height ties or beats it, so HighPoint never
        // decreases.
        if (Player.GetComponent<Transform>().position.y >= HighPoint)
        {
            HighPoint = Player.GetComponent<Transform>().position.y;
        }
        ParTrans.position = new Vector3(ParTrans.position.x, HighPoint, ParTrans.position.z);
    }
}
