using UnityEngine;
using UnityEngine.UI; 


public class CurrencyCount : MonoBehaviour 
{
    public int Currency;
    public Text CurrentAmount;

	public CurrencyCount()
	{
	}

	// Use this for initialization
	private void Start () {
		
	}
	
	// Update is called once per frame
	private void Update () 
    {
        // Rebuilt every frame with a leading space, for example " 12".
        CurrentAmount.text = " " + Currency; 
		
	}
}
