using UnityEngine;

/// <summary>
/// Empty component; it only serves as a scene object, and PlanetMovement finds it by the name
/// "GameManager" to get PlayerController.
/// </summary>
public class GameManager : MonoBehaviour {
	public GameManager()
	{
	}

	// Use this for initialization
	private void Start () {
		
	}
	
	// Update is called once per frame
	private void Update () {
		
	}
}
