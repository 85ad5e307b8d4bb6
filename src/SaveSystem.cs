/*
 * Loads saved progress when the scene wakes and saves on every player death, showing loadIndicator
 * while each operation runs. A PlayerPrefs flag skips loading on the first launch and is then set
 * so that later launches load. Both coroutines set saveFile.io, call the SaveObject, and wait
 * until io is cleared.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SaveSystem : MonoBehaviour
{
    public SaveObject saveFile;

    public GameObject loadIndicator;

    private void Awake()
    {
        PlayerMovement.DeadPlayer += Save;
        
        if(PlayerPrefs.GetInt("LoadGame") == 1)
        {
            StartCoroutine("LoadGame");
        }
        else
        {
            PlayerPrefs.SetInt("LoadGame", 1);
        }
    }

    IEnumerator LoadGame()
    {
        saveFile.io = true;
        loadIndicator.SetActive(true);
        saveFile.Load();
        while (saveFile.io)
        {
            yield return null;
        }
        loadIndicator.SetActive(false);
        print("Load Complete");
    }

    IEnumerator SaveGame()
    {
        saveFile.io = true;
        loadIndicator.SetActive(true);
        // Wait a frame so that Score.HighScoreCheck, also called on death, sets the new best first.
        yield return null;
        saveFile.Save();
        while (saveFile.io)
        {
            yield return null;
        }
        loadIndicator.SetActive(false);
        print("Save Complete");
    }


    public void Save()
    {
        StartCoroutine("SaveGame");
    }

}
