/*
 * A trigger that reacts to any collider entering. It raises CallNewLevel, then spawns one random
 * level from the pool for the current difficulty, and switches the stage music on the Spawning
 * component of GameManager. PassedLevels is copied from Spawning.SpawnedLevels only once, at
 * Start, so an instance's difficulty depends on the count when it was created. HasSpawned limits
 * each instance to one spawn and one count until DeadPlayer clears it, and DeadPlayer also sets
 * PassedLevels back to 0.
 */
using UnityEngine;

public class SpawningLevels : MonoBehaviour
{

    public GameObject[] EasyLevels;
    public GameObject[] MediumLevels;
    public GameObject[] HardLevels;
    public GameObject[] ShipCaptainLevels;
    public GameObject[] SpaceKingLevels;
    public GameObject Player;
    bool HasSpawned;

    public Spawning GameManager;

    public int PassedLevels;
    /// <summary>
    /// These are cumulative upper bounds: with Easy 5 and Medium 10, counts 0 to 4 are Easy and 5
    /// to 9 are Medium.
    /// </summary>
    public int EasyLevelsPassed;
    public int MediumLevelsPassed;
    public int HardLevelsPassed;
    public int ShipCaptainLevelsPassed;
    

    enum Difficulty
    {
        Easy,
        Medium,
        Hard,
        ShipCaptain,
        SpaceKing
    }

    
    
    public delegate void NewLevel();
    /// <summary>
    /// Static, so Spawning can subscribe without a reference to any particular instance.
    /// </summary>
    public static event NewLevel CallNewLevel;

    void Start()
    {
        Player = GameObject.Find("Player");

        // Removed again in OnDestroy, because a static event would otherwise keep calling a
        // destroyed instance.
        PlayerMovement.DeadPlayer += ResetGame;


        // Read once, so a later change to SpawnedLevels does not affect this instance.
        PassedLevels = GameObject.Find("GameManager").GetComponent<Spawning>().SpawnedLevels;

        GameManager = GameObject.Find("GameManager").GetComponent<Spawning>();
    }




    void OnTriggerEnter2D(Collider2D coll)
    {
        // Counts this chunk as passed, once, before choosing the next difficulty.
        if(CallNewLevel != null && HasSpawned == false)
        {
            CallNewLevel();
        }

    



        Difficulty diff;





        // For example, with thresholds 5, 10, 15 and 20 and PassedLevels 12, the result is Hard.
        // From 20 upward the result is SpaceKing, which has no music call, so the final stage
        // music keeps playing.
        if (PassedLevels < EasyLevelsPassed)
        {
            diff = Difficulty.Easy;
            // The music call runs on every entry, even after spawning, and relies on Spawning's
            // flags to avoid restarting the clip.
            GameManager.EasyLevelMusic();
        }
        else if (PassedLevels >= EasyLevelsPassed && PassedLevels < MediumLevelsPassed)
        {
            diff = Difficulty.Medium;
            GameManager.MediumLevelMusic();
        }
        else if(PassedLevels >= MediumLevelsPassed && PassedLevels < HardLevelsPassed)
        {
            diff = Difficulty.Hard;
            GameManager.HardLevelMusic();
        }
        else if(PassedLevels >= HardLevelsPassed  && PassedLevels < ShipCaptainLevelsPassed)
        {
            diff = Difficulty.ShipCaptain;
            GameManager.ShipCaptainLevelMusic();
        }
        else
        {
            diff = Difficulty.SpaceKing;
        }





        int RandomLvl;  
        // Later entries still run the checks above but spawn nothing.
        if (HasSpawned == false)
        {
            switch (diff)
            {
                case Difficulty.Easy:
                    HasSpawned = true;
                    RandomLvl = Random.Range(0, EasyLevels.Length);
                    // The level spawns at x 0, with the prefab's own y added to the player's y.
                    // The prefab's y therefore sets how far ahead of the player the level appears,
                    // and its z is kept.
                    Instantiate(EasyLevels[RandomLvl], new Vector3(0, Player.transform.position.y + EasyLevels[RandomLvl].transform.position.y, EasyLevels[RandomLvl].transform.position.z), Quaternion.identity);
                    break;

                case Difficulty.Medium:
                    HasSpawned = true;
                    RandomLvl = Random.Range(0, MediumLevels.Length);
                    Instantiate(MediumLevels[RandomLvl], new Vector3(0, Player.transform.position.y + MediumLevels[RandomLvl].transform.position.y, MediumLevels[RandomLvl].transform.position.z), Quaternion.identity);
                    break;

                case Difficulty.Hard:
                    HasSpawned = true;
                    RandomLvl = Random.Range(0, HardLevels.Length);
                    Instantiate(HardLevels[RandomLvl], new Vector3(0, Player.transform.position.y + HardLevels[RandomLvl].transform.position.y, HardLevels[RandomLvl].transform.position.z), Quaternion.identity);

                    break;

                case Difficulty.ShipCaptain:
                    HasSpawned = true;
                    RandomLvl = Random.Range(0, ShipCaptainLevels.Length);
                    Instantiate(ShipCaptainLevels[RandomLvl], new Vector3(0, Player.transform.position.y + ShipCaptainLevels[RandomLvl].transform.position.y, ShipCaptainLevels[RandomLvl].transform.position.z), Quaternion.identity);

                    break;
                case Difficulty.SpaceKing:
                    HasSpawned = true;
                    RandomLvl = Random.Range(0, SpaceKingLevels.Length);
                    Instantiate(SpaceKingLevels[RandomLvl], new Vector3(0, Player.transform.position.y + SpaceKingLevels[RandomLvl].transform.position.y, SpaceKingLevels[RandomLvl].transform.position.z), Quaternion.identity);

                    break;

            }
        }


    }

    void ResetGame()
    {
        PassedLevels = 0;
        // Clearing HasSpawned lets this instance count and spawn again after a death.
        HasSpawned = false;
    }

    void OnDestroy()
    {
        PlayerMovement.DeadPlayer -= ResetGame;
    }

}
