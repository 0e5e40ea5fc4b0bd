/*
 * Plays a quick grow-and-shrink scale tween with iTween when a button is clicked, then sends
 * ButtonClickAnimationComplete to the object passed in. The rest and enlarged scales are captured
 * in Awake, before any click, so OnButtonClick must not run before Awake.
 */
using UnityEngine;

/// <summary>
/// Button Scaling Animation script. 
/// This script is to show the scaling animation of button once user clicked the button.
/// This will also send message to "ButtonClickAnimationComplete" function in Parent object
/// </summary>

public class ButtonScalingAnimation : MonoBehaviour {

	//Private to this class
	Vector3 scaleValue = new Vector3();
	Vector3 newScaleValue = new Vector3();
	GameObject ParentObject;
	
	// Use this for initialization
	void Awake () {
		scaleValue = this.transform.localScale;
		
		if(!this.GetComponent<SpriteRenderer>()){
			// x and y grow by 0.01, or by 0.03 for sprites, while z becomes twice its original
			// value because localScale.z is added to itself.
			newScaleValue = scaleValue + new Vector3(0.01f, 0.01f, this.transform.localScale.z);
		}else{
			newScaleValue = scaleValue + new Vector3(0.03f, 0.03f, this.transform.localScale.z);
		}
	}
	
	//-------------------PUBLIC FUNCTIONS---------------//
	
	/// <summary>
	/// Called when the button is clicked.
	/// </summary>
	public void OnButtonClick(GameObject ParentObj){
		
		// Kept so the completion callback, which iTween calls with no arguments, knows whom to
		// notify.
		ParentObject = ParentObj;

		//Initial animation
		iTween.ScaleTo(gameObject,iTween.Hash(	"scale", newScaleValue, 
		                                      			"time", 0.1f, 
		                                      			"easetype", iTween.EaseType.easeOutBack));
	
		//Final Animation
		iTween.ScaleTo(gameObject,iTween.Hash(	"scale", scaleValue,
		                                      			"time", 0.1f,
		                                      			"delay", 0.05f,
		                                      			"easetype", iTween.EaseType.linear,
		                                      			"oncomplete", "OnAnimationCompleteCallBack",
		                                      			"oncompletetarget", gameObject));
		
	}
	
	/// <summary>
	/// Common callback function to send parent object that "All Animation has completed".
	/// </summary>
	public void OnAnimationCompleteCallBack(){
		// ParentObject is null until OnButtonClick has run.
		ParentObject.SendMessage("ButtonClickAnimationComplete");
	}
	
}
