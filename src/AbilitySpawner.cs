using UnityEngine;

/// <summary>
/// Maybe spawns one random pick-up here as a child. Example: 4 abilities and ChanceToSpawn 3 give 4
/// in 12, a one in three chance.
/// </summary>
public class AbilitySpawner : MonoBehaviour
{
    public GameObject[] Abilities;

    public int ChanceToSpawn; //less is more likely.. more is less likely

    // Start is called before the first frame update
    void Start()
    {

        int RandomAbility = Random.Range(0, Abilities.Length*ChanceToSpawn);

        // Results from Length up to the top mean nothing spawns.
        if(RandomAbility < Abilities.Length)
        {
        GameObject clone = Instantiate(Abilities[RandomAbility], transform.position, Quaternion.identity);
        clone.transform.SetParent(transform);
        }
    }

    
}
