/*
 * Swaps a crate for a UI crate on contact, and turns on its pull area while a magnet power-up is
 * active. Any trigger contact spawns the UI prefab at the crate's screen position and destroys the
 * crate. Each Magnet event turns on the Pull object for CratePullDuration seconds through a
 * coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CrateInteraction : MonoBehaviour 
{
    public GameObject UICrate;
    public GameObject Pull; 
    public float CratePullDuration; 

    public CrateInteraction()
    {
    }

    private void Start()
    {
        Pull.SetActive(false);
        MagneticPowerUp.Magnet += StartMagnet; 
    }

    private void Update()
    {
        transform.position = GetComponentInChildren<Transform>().position;
    }

    private void OnTriggerEnter2D(Collider2D Coll)
    {
        // Converts the world position to screen pixels, so the UI prefab appears where the crate
        // was seen.
        Vector3 CameraPosition = Camera.main.WorldToScreenPoint(transform.position); 
        Instantiate(UICrate, CameraPosition, Quaternion.identity);
        Destroy(gameObject);
      
    }

	private void StartMagnet()
	{
        // A later Magnet event restarts the pull, so it lasts its full duration.
        StopCoroutine("Magnetic");
        StartCoroutine("Magnetic"); 
	}
    

	private IEnumerator Magnetic()
	{
        Pull.SetActive(true); 
        yield return new WaitForSeconds(CratePullDuration);
        Pull.SetActive(false); 
	}

    private void OnDestroy()
    {
        MagneticPowerUp.Magnet -= StartMagnet; 
    }

}
