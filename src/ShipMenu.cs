/*
 * Opens the ship menu and hides the pause button. GameStart raises the static StartGame event,
 * which Score uses to resume scoring, then closes the menu and brings the pause button back; the
 * menu starts hidden.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ShipMenu : MonoBehaviour
{
    public GameObject Menu;
    public GameObject PauseButton; //Turns the pause button off and on during the game.

    private void Start()
    {
        Menu.SetActive(false);

    }
    public delegate void MenuEvents();

    public static event MenuEvents StartGame;

    public void MenuUp()
    {
        print("menu");
        Menu.SetActive(true);
        PauseButton.SetActive(false);

    }

    void MenuClose()
    {
        Menu.SetActive(false);
        PauseButton.SetActive(true);
    }

    public void GameStart()
    {
        if(StartGame != null)
        {
            StartGame();
        }
        MenuClose();
    }
   
}
