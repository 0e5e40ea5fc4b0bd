using UnityEngine;

public class ObjectRotationScript : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	public void RotateCarForAnimation ()
	{
		iTween.RotateBy (gameObject, iTween.Hash ("amount", new Vector3 (0, -3, 0), "time", 1f, "easetype", iTween.EaseType.linear));
	}
}
