using UnityEngine;

/// <summary>
/// Defines no fields and does nothing in Start or Update.
/// </summary>
public class HighScoreTab : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
