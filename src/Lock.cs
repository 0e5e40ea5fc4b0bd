/*
 * Erases every saved PlayerPrefs key on each frame while this component is enabled.
 */
using UnityEngine;

public class Lock : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		PlayerPrefs.DeleteAll();
	}
}
