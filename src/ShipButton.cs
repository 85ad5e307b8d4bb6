/*
 * Copies the ShipColors sprites onto Buttons in index order and gives each button this object's
 * RectTransform size.
 */
using UnityEngine;
using UnityEngine.UI;



public class ShipButton : MonoBehaviour
{
    public Sprite[] ShipColors;
    public Button[] Buttons;



    public void ChangeButtons()
    {

        for (int i = 0; i < Buttons.Length; i++)
        {
            Buttons[i].GetComponent<Image>().sprite = ShipColors[i];
            Buttons[i].GetComponent<RectTransform>().sizeDelta = gameObject.GetComponent<RectTransform>().sizeDelta;
        }
    }


}
