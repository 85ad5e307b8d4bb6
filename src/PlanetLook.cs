/*
 * Gives the planet a random sprite once at start. Random.Range with integer bounds excludes the
 * upper bound, so every array index can be picked.
 */
using UnityEngine;

public class PlanetLook : MonoBehaviour 
{
    public Sprite[] PlanetLooks;
    public SpriteRenderer Rend; 

	public PlanetLook()
	{
	}

	private void Start () 
    {
        Rend = GetComponent<SpriteRenderer>(); 
        Rend.sprite = PlanetLooks[Random.Range(0, PlanetLooks.Length)];
	}

	private void Update () 
    {

	}
}
