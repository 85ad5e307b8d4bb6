/*
 * Counts the level chunks passed and plays the music for the current stage. CallNewLevel adds one
 * to SpawnedLevels, and SpawningLevels calls the stage music methods directly. Each stage method
 * starts its clip only once, using its bool flag, clears the previous stage's flag, and carries
 * over the playback time. DeadPlayer resets the count and fades in the title music, and
 * ShipMenu.StartGame plays Stage1 again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;

public class Spawning : MonoBehaviour
{
    public int SpawnedLevels;

    public AudioClip Stage1;
    public AudioClip Stage2;
    public AudioClip Stage3;
    public AudioClip FinalStage;
    public AudioClip TitleMusic;

    private AudioSource CurrentMusic;

    private float AudioTime;

    
    
    
    
    void Start()
    {
        CurrentMusic = GetComponent<AudioSource>();

        SpawningLevels.CallNewLevel += SpawnIncrease;
        PlayerMovement.DeadPlayer += SetTitleMusic;
        PlayerMovement.DeadPlayer += ResetLevels;
        ShipMenu.StartGame += EasyLevelMusic;

        // Stage1 is only loaded here; EasyLevelMusic starts playing it.
        CurrentMusic.clip = Stage1;
    }

    void SpawnIncrease()
    {
        SpawnedLevels = SpawnedLevels + 1;
    }

    bool Easy;
    bool medium;
    bool hard;
    bool shipCaptain;

    public void EasyLevelMusic()
    {
        // The flag stops repeated calls from restarting the clip.
        if (!Easy)
        {
            CurrentMusic.clip = Stage1;

            Easy = true;
                CurrentMusic.Play();
        }
        
    }

    public void MediumLevelMusic()
    {

        Easy = false;


        if (!medium)
        {
            // The new clip continues from the same point; for example, 42.5 seconds into Stage1
            // becomes 42.5 seconds into Stage2.
            AudioTime = CurrentMusic.time;

            
            
            CurrentMusic.clip = Stage2;
            CurrentMusic.time = AudioTime;

            medium = true;
            CurrentMusic.Play();
            
        }
    }

    public void HardLevelMusic()
    {

        // Only the previous stage's flag is cleared, so the stages are meant to be reached in
        // order.
        medium = false;

        if (!hard)
        {

            AudioTime = CurrentMusic.time;
            CurrentMusic.clip = Stage3;
            CurrentMusic.time = AudioTime;

            hard = true;
            CurrentMusic.Play();

        }
    }

    public void ShipCaptainLevelMusic()
    {

        hard = false;

        if (!shipCaptain)
        {

            AudioTime = CurrentMusic.time;
            CurrentMusic.clip = FinalStage;
            CurrentMusic.time = AudioTime;

            shipCaptain = true;
            CurrentMusic.Play();

        }
    }

    public float fadetime;

    public void SetTitleMusic()
    {

        StartCoroutine("Crossfade");
        

    }

    IEnumerator Crossfade()
    {
        // The volume drops to 0 at once, not gradually; the fade happens only on the way back up.
        CurrentMusic.volume = 0f;

        yield return new WaitForSeconds(1);

        // All flags are cleared so the next EasyLevelMusic call plays Stage1 again.
        Easy = false;
        medium = false;
        hard = false;
        shipCaptain = false;


        CurrentMusic.clip = TitleMusic;
        CurrentMusic.Play();
        while (CurrentMusic.volume < 1f)
            {
                // Each frame adds deltaTime/fadetime, so full volume comes after about fadetime
                // seconds; with fadetime 2 at 60 fps that is about 0.0083 per frame.
                CurrentMusic.volume += 1f * Time.deltaTime / fadetime;
                yield return null;
            }
    }

    void ResetLevels()
    {
        SpawnedLevels = 0;
    }
}
