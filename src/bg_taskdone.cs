/*
 * Turns a left click or tap into a button press by testing the screen position against each
 * button's screen rectangle.
 */
using UnityEngine;

public class bg_taskdone : MonoBehaviour {
	public GUITexture home;
	public GUITexture share;

	void Start () {

	}
	void Update () {
		if(Input.GetMouseButtonDown(0))
		{
			Btn(Input.mousePosition);
		}
	}
	void Btn(Vector2 position)
	{
		if (home.GetScreenRect().Contains(position))
		{
			print ("home");
			// Time scale carries over across scene loads, so it is reset before leaving.
			Time.timeScale=1;
			Application.LoadLevel("GoatSelectionScene");
		}
		if (share.GetScreenRect().Contains(position))
		{
			print ("share");
			DaldaLorAdsManager.Instance.Share();
		}
	}
}
