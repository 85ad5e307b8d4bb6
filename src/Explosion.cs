/*
 * Lets the explosion's animation clip play for its full length and then destroys the object. The
 * timer starts in Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Explosion : MonoBehaviour 
{
    public AnimationClip ExplosionAnim;

	public Explosion()
	{
	}

	private void Start()
    {
        StartCoroutine(Explode()); 
	}

    private IEnumerator Explode()
    {
        yield return new WaitForSeconds(ExplosionAnim.length);
        Destroy(gameObject);
    }
}
