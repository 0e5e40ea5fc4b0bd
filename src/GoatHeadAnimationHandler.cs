/*
 * Shows and hides the head by driving one Animator integer, with delayed follow-up steps run
 * through Invoke, and sets a random idle; Awake publishes the static Instance for other scripts.
 */
using UnityEngine;

public class GoatHeadAnimationHandler : MonoBehaviour {
	
	Animator m_Animator;
	public static GoatHeadAnimationHandler Instance;
	
	// Use this for initialization
	void Awake () {
		Instance = this;
	}
	void Start () {
		m_Animator = GetComponent<Animator> ();
		
		// Starts disabled, so the head stays still until EnableAnimator runs.
		m_Animator.enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void DisableAniamtor () {

			m_Animator.SetInteger ("IdelNo",10);
			Invoke ("disbleRenderer",0.5f);
 
	}
	void disbleRenderer () {
		m_Animator.SetInteger ("IdelNo", 0 );
		gameObject.renderer.enabled = false;
		m_Animator.enabled = false;
	}

	public void EnableAnimator () {
		CancelInvoke ("disbleRenderer");
		gameObject.renderer.enabled = true;
		m_Animator.enabled = true;
		
		Invoke ("enableAniamtions",0.3f);
	}
	void enableAniamtions () {
		m_Animator.SetInteger ("IdelNo",100);

	}
	public void GoatHeadAniamtionChange() {
	
		// Integer Range excludes 6, giving 0 to 5, never the 10 or 100 set elsewhere.
		int GoatMode = Random.Range(0,6);
	
		m_Animator.SetInteger ("IdelNo",GoatMode);
		
		if (GoatMenuHandler.Instance.mCurrentPage == eCURRENTPAGE.Menu) {
		
		SoundHandler.Instance.PlayHitSteel ();
		
		}
	}
	
	
}
