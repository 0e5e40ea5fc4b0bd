/*
 * Drives a character's Animator from three public flags, keeping at most one of walk, idle and run
 * on each frame and copying them to the Animator's Idle, Walk and Run bools, after choosing a
 * random idle variant at start.
 */
using UnityEngine;

/// <summary>
/// This is the class for controlling the animation state of a character
/// </summary>

public class CharacterAnimator : MonoBehaviour {

	//Public Vars
	public bool walk;//If true, play walk animtion
	public bool idle;//If true, play Idle animation
	public bool run;//If true, play Run animation
	
	//Private Vars
	Animator _self;
	
	/// <summary>
	/// It's  called on initialization of the class
	/// </summary>
	void Start () {
		
		//GameObj
		_self = GetComponent<Animator>();
		
		//Set Random Idle
		SetRandomIdleNumber();
		
	}
	
	/// <summary>
	/// It's  called on update frame
	/// </summary>
	void Update () {
		
		//Check and update the Animation
		if(walk){
			idle=false;
			run=false;
		}
		// These checks run in order, so walk beats idle and idle beats run when several are set at
		// once.
		if(idle){
			walk=false;
			run=false;
		}
		if(run){
			walk=false;
			idle=false;
		}
		// Each bool is written only when it differs from the Animator's current value.
		if(_self.GetBool("Idle")!=idle)_self.SetBool("Idle", idle);
		if(_self.GetBool("Walk")!=walk)_self.SetBool("Walk", walk);
		if(_self.GetBool("Run")!=run)_self.SetBool("Run", run);
		
	}
	
	/// <summary>
	/// Set random animation number, accroding to total number of animation in animator
	/// </summary>
	void SetRandomIdleNumber(){
		
		// The integer Random.Range excludes its upper bound, so the value is 0 to 10.
		int _randIdleNumber = Random.Range(0, 11);//Here 0-10 is random number range
		GetComponent<Animator>().SetInteger("IdleNumber", _randIdleNumber);
		
	}
	
}
