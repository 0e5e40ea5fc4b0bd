/*
 * Exposes a static instance set in Start and logs a message for known button names; other names do
 * nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public class ClickEventHandler : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Instance = this;
	
	}
	public static ClickEventHandler Instance;

	static Dictionary<string,int> bg;
	
	public void clickEventForButtons(string ButtonString) 
	{
		switch(ButtonString)
			{
		case "RetryButton":
			Debug.Log ("Retry Button");
		break;

		case "MenuPagePlayButton":
			Debug.Log ("Menu Play button");
			break;
            	}
        }
}
