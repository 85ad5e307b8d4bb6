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
        // The crate is the parent; this pull area sits at its centre and moves with it.
        Crate = transform.parent; 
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
      

        // This object is at the crate's centre, so the crate stays where the step put it.
        transform.parent.position = transform.position; 
    }
}
