using UnityEngine;
using UnityEngine.UI;

public class MyAmmo : MonoBehaviour
{
    Text AmmoLabel;

    string _text = string.Empty;
	// Use this for initialization
	void Start ()
	{
	    AmmoLabel = GetComponent<Text>();
       
	}

    /// <summary>
    /// Called by message name with the ammo text; the label is refreshed every frame from this
    /// value.
    /// </summary>
    private void AmmoInfo(string text)
    {
        _text = text;
    }
	
	// Update is called once per frame
	void Update ()
	{

	    AmmoLabel.text = "Ammo: " + _text;
	}
}
