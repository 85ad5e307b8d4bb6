/*
 * Provides three timed power-ups, each started from a public method: doubling the Score
 * multiplier, doubling the PlayerMovement speed, and raising the static Magnet and MagnetOff
 * events. Each one runs as a coroutine that applies the effect, waits AbilityDuration seconds and
 * then undoes it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerAbilities : MonoBehaviour
{
    public Score Score;

    public float AbilityDuration;

    public delegate void MagneticOn();
    public static event MagneticOn Magnet;
    public static event MagneticOn MagnetOff;

    private void Start()
    {
        
    }

    private void Update()
    {
    }

    public void DoubleScoreAbility()
    {
        
        StartCoroutine(TimerCo());
    }
    public IEnumerator TimerCo()
    {
        Score.Multiplier = Score.Multiplier * 2;

        yield return new WaitForSeconds(AbilityDuration);
        // Resets to 1 instead of halving, so uses that overlap stack upward and then drop straight
        // down. For example, two quick uses take the multiplier from 1 to 2 to 4, and it falls
        // back to 1 as soon as the first one ends.
        Score.Multiplier = 1;

    }

    public void DoubleSpeedAbility()
    {
        StartCoroutine(DoubleSpeed());
    }

    public IEnumerator DoubleSpeed()
    {
        gameObject.GetComponent<PlayerMovement>().PlayerSpeed = gameObject.GetComponent<PlayerMovement>().PlayerSpeed * 2;
        
        yield return new WaitForSeconds(AbilityDuration);
        // A crashed or paused ship stays at 0.
        if (gameObject.GetComponent<PlayerMovement>().PlayerSpeed != 0)
        {
            // Speed goes back to 1 whatever it was before it was doubled.
            gameObject.GetComponent<PlayerMovement>().PlayerSpeed = 1;
        }

    }

    public void MagneticAbility()
    {
        StartCoroutine(Magnetic());
    }

    public IEnumerator Magnetic()
    {
        // Subscribers are called only when there are some, because invoking a null event would
        // throw.
        if (Magnet != null)
        { Magnet(); }

        yield return new WaitForSeconds(AbilityDuration);

        if (MagnetOff != null)
        { MagnetOff(); }
    }


}
