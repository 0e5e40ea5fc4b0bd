/*
 * Erases every saved preference each frame, so nothing stored survives while this component runs.
 */
using UnityEngine;

public class deleteallz : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	// Update is called once per frame
	void Update () {
		PlayerPrefs.DeleteAll();
	}
}
