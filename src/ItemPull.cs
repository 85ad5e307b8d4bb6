using UnityEngine;

public class ItemPull : MonoBehaviour 
{
    private GameObject Player; 
    public float Speed; 
    private float step; 
    private Transform Crate; 

	public ItemPull()
	{
		
	}

	private void Start () 

	{
        Player = GameObject.Find("Player");	
        // GetComponentInParent checks this object first, so Crate is this transform.
        Crate = GetComponentInParent<Transform>(); 
	}

    private void Update()
    {
        step = Speed * Time.deltaTime; 
    }

    /// <summary>
    /// While something stays in the trigger, the crate steps toward the player at Speed units per
    /// second.
    /// </summary>
    void OnTriggerStay2D(Collider2D Coll)
    {
        Crate.transform.position = Vector3.MoveTowards(transform.position, Player.transform.position, step);
      

        // Moves the parent to follow, since the step moved only this object.
        transform.parent.position = transform.position; 
    }
}
