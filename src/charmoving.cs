/*
 * Caches its Animator in Start; the other fields are set in the inspector.
 */
using UnityEngine;

public class charmoving : MonoBehaviour
{

	public GameObject dest;
	public GameObject Child1;
	int targetpoint=0;
	Animator MyAnim;
	public float speed;
	float radius=0.1f;

	void Start ()
	{
		MyAnim = GetComponent<Animator> ();
	}

	void Update ()
	{
	}

}
