using System.Linq.Expressions;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
/// <summary>
/// Looping ship carousel. Buttons that drift past cutOffRange jump to the far end. When not
/// dragging, the panel eases to the nearest button, then applies that ship once.
/// </summary>
public class MenuScrolling : MonoBehaviour
{

    //Use RectTransform not Rigidbody

    public RectTransform Panel;
    public Button[] bttn; //Buttons
    public RectTransform center; //Center transform moved to the player position
    public float cutOffRange;
    public Color fadedColor;
    public Color StandardColor;
    public float[] distance; //Distance of the buttons from center
    public float[] disReposition; //How far the buttons stretch away from the center
    private bool dragging;
    private int bttnDistance; //Distance between buttons
    private int minButtonNum; //Button number with lowest distance from the center
    private int bttnLength; //Buttons array length
    public bool messageSend;
    private GameObject Player;

    public AudioSource ShipSelect;

    public int StartButton = 1;

    void Start()
    {
        ShipSelect = GetComponent<AudioSource>();
        // Spacing is measured between the first two buttons only, truncated to int, and used for
        // every button. The carousel needs at least two buttons, evenly spaced.
        bttnLength = bttn.Length;
        distance = new float[bttnLength];
        disReposition = new float[bttnLength];

        // The absolute value is set, because the distance can only be a positive number
        bttnDistance = (int)Mathf.Abs(bttn[1].GetComponent<RectTransform>().anchoredPosition.x - bttn[0].GetComponent<RectTransform>().anchoredPosition.x); // This fetches the position of the button in the panel relative to the center of the panel
        print(bttnDistance);

        // The start offset uses 300 units per button, not the measured spacing, e.g. StartButton 1
        // gives x = -300.
        Panel.anchoredPosition = new Vector2(StartButton * 300 * (-1), 0);


        
        

        // Found by name, so the player object must be called "Player".
        Player = GameObject.Find("Player");
    }



    void Update()
    {

        // The cut-off test uses world-space x, while the jump below is applied in anchored units.
        for (int i = 0; i < bttn.Length; i++) //Repositions buttons to the other side when they stretch off the panel
        {
            // Fetches the difference in position between the buttons and the center point.
            disReposition[i] = center.GetComponent<RectTransform>().position.x - bttn[i].GetComponent<RectTransform>().position.x;
            // Sets a distance using the absolute value of the reposition value;
            distance[i] = Mathf.Abs(disReposition[i]);
            // Checks whether the Reposition of the button is too small or big.
            if (disReposition[i] > cutOffRange)
            {

                // One full loop is count × spacing, e.g. 5 buttons 300 apart jump 1500.
                float curX = bttn[i].GetComponent<RectTransform>().anchoredPosition.x;
                float curY = bttn[i].GetComponent<RectTransform>().anchoredPosition.y;
                //fetches a new vector2 position for the button, by adding the distance in the panel between each button, times the amount of buttons
                //Makes sure the buttons loop
                Vector2 newAnchoredPos = new Vector2(curX + (bttnLength * bttnDistance), curY);
                bttn[i].GetComponent<RectTransform>().anchoredPosition = newAnchoredPos;
            }

            if (disReposition[i] < -cutOffRange)
            {
                float curX = bttn[i].GetComponent<RectTransform>().anchoredPosition.x;
                float curY = bttn[i].GetComponent<RectTransform>().anchoredPosition.y;
                //Same as above but checks for the minus sign instead.
                Vector2 newAnchoredPos = new Vector2(curX - (bttnLength * bttnDistance), curY);
                bttn[i].GetComponent<RectTransform>().anchoredPosition = newAnchoredPos;
            }


        }

        // On a tie, every tied button is highlighted and the highest index is selected.
        float minDistance = Mathf.Min(distance); //positive value of smallest distance from center
        for (int a = 0; a < bttn.Length; a++)
        {
            if (minDistance == distance[a])
            {
                minButtonNum = a;
                bttn[a].GetComponent<UnityEngine.UI.Image>().color = StandardColor;

            }
            else
            {
                bttn[a].GetComponent<UnityEngine.UI.Image>().color = fadedColor;
            }

        }

        if (!dragging)
        {
            // Negating the button's x moves that button to the panel's center.
            LerpToBttn(bttn[minButtonNum].GetComponent<RectTransform>().anchoredPosition.x * -1); //Makes it slow 
        }
    }



    void LerpToBttn(float position)
    {
        //Checks for the slow down function and makes sure the buttons don't snap to the center position
        float newX = Mathf.Lerp(Panel.anchoredPosition.x, position, 10 * Time.deltaTime);
        // Lerp closes about 10 × deltaTime of the gap per frame, e.g. about 17% at 60 fps. Within
        // 3 units it snaps, so it doesn't creep forever.
        if ((Mathf.Abs(position - newX)) < 3)
        {
            newX = position;
        }
        //Checks if the panel has reached the button point, which sends the message
        //Message send, then resets upon dragging again.
        if (Mathf.Abs(newX) >= (Mathf.Abs(position) - 1) && Mathf.Abs(newX) <= (Mathf.Abs(position) + 1)
            && messageSend == false)
        {
            print("ChangedColour");
            // messageSend makes the ship apply once per settle. StartDrag clears it.
            messageSend = true;
            SendMessageFromButton(minButtonNum);

        }



        Vector2 newPosition = new Vector2(newX, Panel.anchoredPosition.y);

        Panel.anchoredPosition = newPosition;
    }


    void SendMessageFromButton(int bttnIndex)
    {
        ShipSelect.Play();
        // The player takes the sprite shown on the selected button.
        Player.GetComponent<SpriteRenderer>().sprite = bttn[bttnIndex].GetComponent<Image>().sprite; //Sets the player's sprite based on the button it's currently on
        // Buttons without a ShipButton only change the player sprite.
        if (bttn[bttnIndex].GetComponent<ShipButton>() != null)
        {
            bttn[bttnIndex].GetComponent<ShipButton>().ChangeButtons(); //Sends a message out to the childed button script.
        }
    }

    public void StartDrag()
    {
        // Clearing the flag lets the next settle apply the ship again.
        messageSend = false;
        dragging = true;
    }

    // Resets when the user lets go
    public void EndDrag()
    {
        dragging = false;
    }
}
