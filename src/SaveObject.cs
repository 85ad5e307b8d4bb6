/*
 * Keeps persistent progress in a ScriptableObject and round-trips it through a JSON file in
 * Application.persistentDataPath. Save collects experience, level, ship sprite, crates and high
 * score from scene objects found by name, then writes the JSON. Load reads the file and pushes
 * those values back into the same objects. Each file operation clears io when it finishes, which
 * lets SaveSystem's coroutines wait on that flag. If no file exists, start values are used
 * instead.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

[System.Serializable]

[CreateAssetMenu(menuName ="Save Object")]
public class SaveObject : ScriptableObject
{

    [SerializeField]
    public bool io;

    [SerializeField]
    public float CurrentExp;
    [SerializeField]
    public int CurrentLevel;
    [SerializeField]
    public float CurrentExpIncrease;
    [SerializeField]
    public float BaseLevel;
    [SerializeField]
    public Sprite CurrentShip;
    [SerializeField]
    public string CurrentShipName;

    [SerializeField]
    public int CurrentCrates;
    [SerializeField]
    public int Highscore;

    [SerializeField]
    public int StartingLevel;
    [SerializeField]
    public Sprite StartingShip;

    [SerializeField]
    string saveName = "save";


    public void Save()
    {
        // Stores the total experience: carried exp plus the current score that ExpBar reads as
        // level exp, so experience earned during this run is folded in.
        CurrentExp = GameObject.Find("Exp Slider").GetComponent<ExpBar>().CurrentExp + GameObject.Find("Exp Slider").GetComponent<ExpBar>().CurrentLevelExp;
        CurrentLevel = GameObject.Find("Exp Slider").GetComponent<ExpBar>().CurrentLevel;
        CurrentExpIncrease = GameObject.Find("Exp Slider").GetComponent<ExpBar>().ExpIncrease;
        // BaseLevel holds ExpBar's oldLevelUpExp, and Load copies it back into that same field.
        BaseLevel = GameObject.Find("Exp Slider").GetComponent<ExpBar>().oldLevelUpExp;
        CurrentShip = GameObject.Find("Player").GetComponent<SpriteRenderer>().sprite; 
        // The name is saved because LoadJSON later looks the sprite up again by that name.
        CurrentShipName = CurrentShip.name;
        CurrentCrates = GameObject.Find("Coin Area").GetComponent<CurrencyCount>().Currency;
        Highscore = GameObject.Find("GameManager").GetComponent<Score>().HighScore;

        SaveJSON();
    }

    public void Load()
    {
        LoadJSON();
        GameObject.Find("Exp Slider").GetComponent<ExpBar>().CurrentExp = CurrentExp;
        GameObject.Find("Exp Slider").GetComponent<ExpBar>().CurrentLevel = CurrentLevel;
        GameObject.Find("Exp Slider").GetComponent<ExpBar>().ExpIncrease = CurrentExpIncrease;
        GameObject.Find("Exp Slider").GetComponent<ExpBar>().oldLevelUpExp = BaseLevel;
        // CurrentShip is null when no loaded sprite matched the saved name, and in that case
        // StartingShip is used.
        if (CurrentShip != null)
        {
            GameObject.Find("Player").GetComponent<SpriteRenderer>().sprite = CurrentShip;//Fetches the sprite from this class
        }
        else
        {
            CurrentShip = StartingShip;
            GameObject.Find("Player").GetComponent<SpriteRenderer>().sprite = CurrentShip;
        }

        GameObject.Find("Coin Area").GetComponent<CurrencyCount>().Currency = CurrentCrates;
        GameObject.Find("GameManager").GetComponent<Score>().HighScore = Highscore;

        

    }

    public void SaveJSON()
    {

        lock (this)
        {
            string json = JsonUtility.ToJson(this, true);
            // With the default saveName, the file is save.json under persistentDataPath.
            string path = Path.Combine(Application.persistentDataPath, saveName + ".json");
            File.WriteAllText(path, json);
            io = false;
        }
        
    }

    public void LoadJSON()
    {

        lock (this)
        {
            string path = Path.Combine(Application.persistentDataPath, saveName + ".json");
            if (File.Exists(path))
            {
                string s = File.ReadAllText(path);
                // FromJsonOverwrite fills this existing asset in place, because
                // JsonUtility.FromJson cannot create a ScriptableObject. Sprites are saved as ids
                // that hold for one session only, so StartingShip is kept and the ship is found
                // again by its saved name.
                Sprite startingShip = StartingShip;
                JsonUtility.FromJsonOverwrite(s, this);
                StartingShip = startingShip;
                // Searches every loaded Sprite object and gives null if none has the saved name;
                // Load handles that null.
                CurrentShip = System.Array.Find(Resources.FindObjectsOfTypeAll<Sprite>(), sprite => sprite.name == CurrentShipName);
            }
            else
            {
                SetStartValues();
            }
            io = false;
        }
        
    }

    /// <summary>
    /// Resets only the ship and the level; experience, crates and high score keep whatever values
    /// the asset already holds.
    /// </summary>
    public void SetStartValues()
    {
        

        CurrentShip = StartingShip;

        CurrentLevel = StartingLevel;

    }

    
}
