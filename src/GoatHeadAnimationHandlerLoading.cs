/*
 * Same show, hide and random-idle logic as the menu head, but it enables itself on Start and has
 * no static Instance or sound.
 */
using UnityEngine;

public class GoatHeadAnimationHandlerLoading : MonoBehaviour {
	
	Animator m_Animator;
	
	// Use this for initialization
	void Awake () {
		
	}
	void Start () {
		m_Animator = GetComponent<Animator> ();
		EnableAnimator ();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void DisableAniamtor () {
		
		m_Animator.SetInteger ("IdelNo",10);
		// Invoke finds the method by name, so renaming disbleRenderer breaks the delayed hide.
		Invoke ("disbleRenderer",0.5f);
		
	}
	void disbleRenderer () {
		m_Animator.SetInteger ("IdelNo", 0 );
		gameObject.renderer.enabled = false;
		m_Animator.enabled = false;
	}

	public void EnableAnimator () {
		gameObject.renderer.enabled = true;
		m_Animator.enabled = true;
		
		Invoke ("enableAniamtions",0.3f);
	}
	void enableAniamtions () {
		print ("123");
		m_Animator.SetInteger ("IdelNo",100);
		
	}
	
	public void GoatHeadAniamtionChange() {
		
		// Yields 0 to 5.
		int GoatMode = Random.Range(0,6);
		
		m_Animator.SetInteger ("IdelNo",GoatMode);
	}
	
	
}
