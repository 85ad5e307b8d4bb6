/*
 * Keeps myPlanet at this object's X position each frame, while leaving myPlanet's own Y unchanged.
 */
using UnityEngine;

public class PlanetCore : MonoBehaviour 
{
    public bool safe;
    public GameObject myPlanet;
    public float YPos;

    public PlanetCore()
    {
    }

	private void Start () 
	{

	}
	
	void Update () 
    {
        myPlanet.transform.position = new Vector2(gameObject.transform.position.x, myPlanet.transform.position.y);
	}
}
