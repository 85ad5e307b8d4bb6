/*
 * Destroys the object it sits on when the camera script raises its reset event, and unsubscribes
 * first so the handler runs only once.
 */
using UnityEngine;

public class DestroyGameObjects : MonoBehaviour
{
    private GameObject ThisLevel; 

    public DestroyGameObjects()
    {

    }
	
    private void Start()
    {
        ThisLevel = gameObject; 
        CameraScript.ResetGame += DeletePlanets; 
    }

    private void DeletePlanets()
    {
        if (gameObject != null)
        {
            CameraScript.ResetGame -= DeletePlanets; 
            Destroy(ThisLevel);
        }
    }

 
}
