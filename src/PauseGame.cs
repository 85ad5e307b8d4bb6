/*
 * A pause button that flips a Pausing flag on each press and raises the matching static Pause or
 * UnPause event. It also swaps the button sprite on press and on release.
 */
using UnityEngine;
using UnityEngine.UI; 


public class PauseGame : MonoBehaviour 
{
	public delegate void PauseEvents();

    public static event PauseEvents Pause; 
    public static event PauseEvents UnPause; 

    public Sprite ClickImage;
    public Sprite UnClickImage;
    private Image PauseButtonImage; 
   
    public bool Pausing;
   
	public PauseGame()
	{
	}

    private void Start()
    {
        PauseButtonImage = GetComponent<Image>();
    }

    private void Update()
    {

    }

    public void PausePressed()
	{
        Pausing = !Pausing; 

        if (Pausing)
        {
            // An event with no subscribers is null, so each raise is guarded.
            if (Pause != null)
            {
                Pause(); 
            }
        }

        else if (!Pausing)
        {
            if (UnPause != null)
            {
                UnPause();
            }
        }

	}

    public void PauseClick()
    {
        // Fetches the Image again each time instead of using the cached field.
        gameObject.GetComponent<Image>().sprite = ClickImage;
    }

    public void PauseClickUp()
    {
        gameObject.GetComponent<Image>().sprite = UnClickImage; 
    }
}
