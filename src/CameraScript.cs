/*
 * Keeps the camera at a fixed height offset above the player each frame, except while one of two
 * coroutines is moving it. ShipMenu.StartGame starts MovePos, which pans up to the gameplay offset
 * at a speed that grows every frame. PanToStart pans back down to a saved start point, then raises
 * ResetGame and calls Menu.MenuUp. While the shared Moving flag is true, Update stops following
 * the player and only grows PanSpeed; each pan resets PanSpeed to 0 when it ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraScript : MonoBehaviour
{

    public GameObject Player;
    public float YIncrease = 4f;

    Vector3 StartingPos;

    /// <summary>
    /// Keeps the inspector value of YIncrease so MovePos can restore the gameplay offset after
    /// ShipMenuPosition drops it to 1.
    /// </summary>
    float maxYIncrease;

    public bool Moving;

    public ShipMenu Menu;

    public delegate void RestartGame();
    public static event RestartGame ResetGame;

    float PanSpeed;

    // Start is called before the first frame update
    void Start()
    {
        maxYIncrease = YIncrease;

        Player = GameObject.Find("Player");

        Restart.ResetButtonPressed += ShipMenuPosition;
        ShipMenu.StartGame += GameplayCameraPos;
        // The return pan aims 3 units below where the camera was at Start.
        StartingPos = new Vector3(transform.position.x, transform.position.y - 3, transform.position.z);
    }

    // Update is called once per frame
    void Update()
    {
        if (!Moving)
        {
            // Only y follows the player; x and z stay where they are.
            transform.position = new Vector3(transform.position.x, Player.transform.position.y + YIncrease, transform.position.z);

        }
        else
        {
            // PanSpeed is the largest step per frame that MovePos allows, and it grows by 0.05 for
            // each second of frame time, so the pan starts near 0 and speeds up.
            PanSpeed += 0.05f * Time.deltaTime;
        }





    }

    void ShipMenuPosition()
    {
        YIncrease = 1f;

    }

    void GameplayCameraPos()
    {
        StartCoroutine("MovePos");
    }
    public IEnumerator MovePos()
    {
        YIncrease = maxYIncrease;

        Moving = true;
        
        while (Moving)
        {


            // The target is rebuilt every frame because the player keeps moving while the camera
            // catches up.
            transform.position = Vector3.MoveTowards(transform.position, new Vector3(transform.position.x, Player.transform.position.y + YIncrease, transform.position.z), PanSpeed);

            if (transform.position.y >= Player.transform.position.y + YIncrease)
            {
                Moving = false;
            }

            yield return null;
        };

        PanSpeed = 0f;

    }

    public void PanToStart()
    {
        StartCoroutine(PanningBack());
    }

    IEnumerator PanningBack()
    {
        Moving = true;


        while (Moving)
        {

            // The step per frame is distance/50 + 1, so at 100 units away it is 3 units, and it
            // never falls below 1 unit near the target.
            float distance = Vector3.Distance(transform.position, StartingPos) / 50 + 1;

            transform.position = Vector3.MoveTowards(transform.position, StartingPos, distance);

            // The pan ends within 0.5 above the start point, not at the exact position.
            if (transform.position.y <= StartingPos.y + 0.5)
            {
                print("finished");
                Moving = false;
            }

            yield return null;
        }

        if (ResetGame != null)
        {
            ResetGame();
        }

        print("Stopped Moving");
        PanSpeed = 0f;
        // Menu is never looked up in Start, so it must be assigned in the inspector.
        Menu.MenuUp();



    }

}
