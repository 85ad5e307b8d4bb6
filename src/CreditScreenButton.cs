/*
 * Drives a UI button that plays a click sound and shows its pressed sprite on press, then restores
 * its released sprite on release, hides the ship menu and shows the credit screen. It also
 * subscribes to PlayerMovement.DeadPlayer so the released sprite returns when the player dies.
 */
using UnityEngine;
using UnityEngine.UI;

public class CreditScreenButton : MonoBehaviour
{
    public Sprite PointerDownSprite;
    public Sprite PointerUpSprite;

    public GameObject ShipMenu;
    public GameObject CreditScreen;

    private AudioSource ButtonClickSfx;
    // Start is called before the first frame update
    void Start()
    {
        ButtonClickSfx = GetComponent<AudioSource>();
        PlayerMovement.DeadPlayer += ResetButton;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void PointerDown()
    {
        ButtonClickSfx.Play();
        GetComponent<Image>().sprite = PointerDownSprite;
    }

    public void PointerUp()
    {
        GetComponent<Image>().sprite = PointerUpSprite;
        // Either panel may be left unassigned; each one is toggled only when it is set.
        if (ShipMenu != null)
        {
            ShipMenu.SetActive(false);
        }
        if (CreditScreen != null)
        {
            CreditScreen.SetActive(true);
        }
    }

    void ResetButton()
    {
        GetComponent<Image>().sprite = PointerUpSprite;
    }
}
