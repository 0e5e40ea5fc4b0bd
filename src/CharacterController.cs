/*
 * Drives the player goat each frame from the cross-platform axes, moving and turning its transform
 * and crossfading walk, run, back-walk, jump and idle clips, with dust particles and walk sounds.
 * Update runs characterMovementControl, whose move helpers set four direction flags that
 * CheckForIdleAnimation then reads to decide whether to fall back to a random idle clip. While
 * riding, EnableCarDrivingAnimation makes the body kinematic, puts on costume items and pins the
 * goat to the vehicle's seat. DisableCarDrivingAnimation undoes all of that. Other scripts reach
 * the single live instance through Instance.
 */
using UnityEngine;
using System.Collections;


public class CharacterController : MonoBehaviour {

	/// <summary>
	/// Set in Awake, so the last goat to wake is the one other scripts see.
	/// </summary>
	public static CharacterController Instance;
	public	 AnimationClip Idle1_Animation , Idle2_Animation , Idle3_Animation , IdleEat_Animation , Attack1_Animation , Attact2_Animation ,
	ButtHitting_Animation , Death_Animation , Walk_Animation , WalkBack_Animation , Run_Animation , Roar_Animation , Surprised_Animation ,
	Jump_Animation , TurnLeft_Animation , TurnRight_Animation , Stand_Animation , CarDriving_Aniamtion , BikeDriving_Animation ;

	public Collider[] mc_Colliders;
	private enum eCHARACTER_STATE
	{
		Idle , Walking , Troting , Running ,Attack1 ,Attack2 , Jump
	}

	private float mf_Idle1_AnimationSpeed = 1.0f , mf_Idle2_AnimationSpeed = 1.0f , mf_Idle3_AnimationSpeed = 1.0f , mf_IdleEat_AnimationSpeed = 1.0f ,
	mf_Attack1_AnimationSpeed = 1.5f , mf_Attact2_AnimationSpeed = 1.0f , mf_ButtHitting_AnimationSpeed = 1.0f , mf_Death_AnimationSpeed = 1.0f ,
	mf_Walk_AnimationSpeed = 1.0f , mf_WalkBack_AnimationSpeed = 1.45f , mf_Run_AnimationSpeed = 1.25f , mf_Roar_AnimationSpeed = 1.0f ,
	mf_Surprised_AnimationSpeed = 1.0f , mf_Jump_AnimationSpeed = 1.1f , mf_TurnLeft_AnimationSpeed = 1.0f , mf_TurnRight_AnimationSpeed = 1.0f ,
	mf_Stand_AnimationSpeed = 1.0f , mf_CarDriving_AniamtionSpeed = 0.4f , mf_BikeDriving_AnimationSpeed = 0.4f;
	
	public Animation m_Animation;
	private eCHARACTER_STATE mCharacterState;


	public GameObject Particle1 , Particle2;
	
	
	[SerializeField]
	private Texture[] GoatTextures;
	public Material _GoatMat;

	public Vector3 moveDirection;
	
	private bool mb_Idle = true;
	
	/// <summary>
	/// Each is set by its move helper during a frame and cleared when its input is not held, so
	/// together they show what moved this frame.
	/// </summary>
	private bool mb_ForwardMovement, mb_BackwardMovement , mb_LeftMovement , mb_RightMovement;
	private bool mb_Jumping;

	public GameObject _GoatModel;
	[SerializeField]
	private GameObject mg_Hat , mg_Specs , mg_Tie;

	private bool mb_CarDriving;

	void Awake()
	{

		// Start from the plain look: texture 0, white tint and no costume items, which are only
		// shown while riding.
		_GoatMat.mainTexture = GoatTextures[0];
		_GoatMat.color = new Color(1.0f , 1.0f , 1.0f , 1.0f);
		mg_Hat.SetActive(false);
		mg_Specs.SetActive(false);
		mg_Tie.SetActive(false);

		Instance = this;


		moveDirection = transform.TransformDirection(Vector3.forward);

		if (!m_Animation)
		{
			m_Animation = GetComponent<Animation>();
		}

		if (!m_Animation)
		{
			printErrorLog("Animation is not avalibale. Add Animation componenet");
		}
		// Must run after m_Animation is resolved, since a missing required clip clears that
		// reference again.
		setAnimationsAvalibaleInCharacter();
	}
	
	void setAnimationsAvalibaleInCharacter()
	{
		// Each missing required clip logs an error and clears m_Animation; the idle, attack and
		// driving clips are not checked here.
		if (!Walk_Animation)
        {
            m_Animation = null;
            printErrorLog("Walk Animation not avaliabe");
        }
        if (!Jump_Animation)
        {
            m_Animation = null;
            printErrorLog("Jump Animation not avaliable");
        }
        if (!Run_Animation)
        {
            m_Animation = null;
            printErrorLog("Run Animation not avaliable");
        }
        if (!TurnLeft_Animation)
        {
            m_Animation = null;
            printErrorLog("turn left Animation not avaliable");
        }
        if (!TurnRight_Animation)
        {
            m_Animation = null;
            printErrorLog("Turn Right Animation not avaliable");
        }
        if (!WalkBack_Animation)
        {
            m_Animation = null;
            printErrorLog("Walk back Animation not avaliable");
        }
	}
	
	void printErrorLog(string stringToPrint)
	{
		Debug.Log("Error Log : " + stringToPrint);
	}


	public float mf_MovementSpeed = 5.0f;
	public float mf_RotateSpeed = 40.0f;
	public float mf_Jumpforce = 500.0f;



	private Vector3 mv_MoveDirection;
	private Vector3 mv_JumpDirection;

	private float v;
	private float h;
	private bool isJumpButton;


	void characterMovementControl()
	{

		// Not in play state, not riding, and the goat on foot: stop all movement once and settle
		// into an idle clip.
		if(GameplayManager.Instance.mGameState != eGAME_STATE.PlayState && !mb_CarDriving && GameplayManager.Instance.mGameContoller == eGAME_CONTROLLER.Character)
		{
			if(!mb_Idle)
			{
				mb_LeftMovement = false;
        		mb_BackwardMovement = false;
        		mb_ForwardMovement = false;
        		mb_RightMovement = false;
				CheckForIdleAnimation();
			}
			return;
		}
		// While riding the goat gets no input; only the dust is switched off.
		if(GameplayManager.Instance.mGameContoller != eGAME_CONTROLLER.Character)
		{
			if(Particle1.activeInHierarchy)
			{
				Particle1.SetActive(false);
				Particle2.SetActive(false);
			}
			return;
		}
        // eulerAngles.z is reported in 0..360, so a tilt of -3 degrees reads as 357 and is also
        // flattened; pitch and roll go to 0 and only yaw is kept.
        if (transform.eulerAngles.z > 5.0f)
        {
        	transform.eulerAngles = new Vector3(0 , transform.eulerAngles.y , 0);
        }
		if (transform.rotation.z > 20.0f)
		{
			transform.rotation = Quaternion.Euler(0 , 0 , 0);
		}

		v = CrossPlatformInput.GetAxis("Vertical");
		h = CrossPlatformInput.GetAxis("Horizontal");
		isJumpButton = CrossPlatformInput.GetButtonDown("Jump");

		// Scaled by the stick: with v = 0.5 and speed 5 this is 2.5 units along the goat's own
		// forward.
		mv_MoveDirection = v * mf_MovementSpeed * transform.TransformDirection(Vector3.forward);
		mv_JumpDirection = mf_MovementSpeed * transform.TransformDirection(Vector3.forward);

		// Keys count as forward even when the axis is below 0.1; v then still scales the distance
		// moved.
		if (v > 0.1f || Input.GetKey(KeyCode.UpArrow) || Input.GetKey(KeyCode.W))
		{
			//Move forward
			moveForward();
		}
		else
		{
			// Dust is only meant to show while running forward, so any frame without forward input
			// turns it off.
			if(Particle1.activeInHierarchy)
			{
				Particle1.SetActive(false);
				Particle2.SetActive(false);
			}
			mb_ForwardMovement = false;
		}
		
		if (v < -0.1f)
		{
			moveBackward();
			
		}else
		{
			//stop moving
			mb_BackwardMovement = false;
		}
		
		if (h > 0.2f)
		{
			MoveRight();
		}
		else
		{
			mb_RightMovement = false;
		}
		
		if (h < -0.2f)
		{
			//move left
			MoveLeft();
			
		}
		else
		{
			mb_LeftMovement = false;
		}
			
		if (isJumpButton) 
		{
			Jump();
		}
		
		// Runs last so it sees the flags set or cleared by this frame's input.
		CheckForIdleAnimation();
		
	}
	
	/// <summary>
	/// Plays an idle clip only on the change from moving to still; mb_Idle then blocks replays
	/// until a move flag clears it.
	/// </summary>
	public void CheckForIdleAnimation()
	{
		if(mb_LeftMovement || mb_RightMovement || mb_BackwardMovement || mb_ForwardMovement)
		{
			mb_Idle = false;
			return;
		}
		
		if(mb_Idle)
	    {
        	return;
        }
        else
        {
        	GlobalVariables.g_bIsMoveBack = true;
        	// Random.Range with ints excludes the upper bound, so 0..3 picks one of the four
        	// cases.
        	int animationNumberToPlay = UnityEngine.Random.Range(0 , 4);
        	AnimationClip animationClipToPlay = null;
        	float animationSpeed = 0;
        	switch(animationNumberToPlay)
        	{
        		case 0:
        			animationClipToPlay = Idle1_Animation;
        			animationSpeed = mf_Idle1_AnimationSpeed;
        			break;
        		case 1:
        			animationClipToPlay = Idle2_Animation;
        			animationSpeed = mf_Idle2_AnimationSpeed;
        			break;
        		case 2:
        			animationClipToPlay = Idle3_Animation;
        			animationSpeed = mf_Idle3_AnimationSpeed;
        			break;
        		case 3:
        			
        			animationClipToPlay = Surprised_Animation;
        			animationSpeed = mf_Surprised_AnimationSpeed;
        			break;
        	}
        	mb_Idle = true;
        	SoundHandler.Instance.PlayGoatWalkSound(false);
        	m_Animation.CrossFade(animationClipToPlay.name);
			m_Animation[animationClipToPlay.name].speed = animationSpeed;
            mCharacterState = eCHARACTER_STATE.Idle;
        }
	}
	
	private void moveForward()
	{
		
		// Any move overwrites the inspector rotate speed; turning sets it back to 30 before use.
		mf_RotateSpeed = 10.0f;
		mb_ForwardMovement = true;

		GlobalVariables.g_bIsMoveBack = true;

		// During the short attack window, forward input sets flags but neither moves nor animates
		// the goat.
		if(mb_IsAttack)
		{
			return;
		}
        // Below 0.35 walks: with speed 5 and v = 0.3 the step is 1.5 units per second. Above it
        // runs: with v = 1 it is 5 × 5/3 × 5 ≈ 41.7 units per second.
        if (v < 0.35f)
        {
            transform.Translate(mv_MoveDirection * (mf_MovementSpeed / 5) * Time.deltaTime, Space.World);

			// While airborne the goat still moves but keeps the jump clip instead of crossfading
			// back to walk or run.
			if(mb_Jumping)
			return;
			SoundHandler.Instance.PlayGoatWalkSound(true);
			m_Animation.CrossFade(Walk_Animation.name);
			m_Animation[Walk_Animation.name].speed = mf_Walk_AnimationSpeed;
            mCharacterState = eCHARACTER_STATE.Walking;

        }
        else
        {
            transform.Translate(mv_MoveDirection * (mf_MovementSpeed / 3) * Time.deltaTime * 5 , Space.World);
			if(mb_Jumping)
			return;
			SoundHandler.Instance.PlayGoatWalkSound(true);
			m_Animation.CrossFade(Run_Animation.name);
			m_Animation[Run_Animation.name].speed = mf_Run_AnimationSpeed;
            mCharacterState = eCHARACTER_STATE.Running;

			if(!Particle1.activeInHierarchy)
			{
				Particle1.SetActive(true);
				Particle2.SetActive(true);
			}

        }
        
        
        
	}
	
	private void moveBackward()
	{
		mf_RotateSpeed = 10.0f;
		mb_BackwardMovement = true;
		GlobalVariables.g_bIsMoveBack = false;
		
		// v is negative here, so the translation points backwards: with v = -1 and speed 5 that is
		// 5 units per second.
		transform.Translate(mv_MoveDirection * (mf_MovementSpeed/5) * Time.deltaTime, Space.World);
		if(mb_Jumping)
		return;
		SoundHandler.Instance.PlayGoatWalkSound(true);
		m_Animation.CrossFade(WalkBack_Animation.name);
		m_Animation[WalkBack_Animation.name].speed = mf_WalkBack_AnimationSpeed;
        mCharacterState = eCHARACTER_STATE.Walking;

	}
	
	/// <summary>
	/// Turning only rotates about Y at 30 degrees per second and never picks an animation, so the
	/// clip from movement or idle stays.
	/// </summary>
	private void MoveLeft()
	{
		mb_LeftMovement = true;
		mf_RotateSpeed = 30.0f;
		transform.Rotate(0 , -mf_RotateSpeed * Time.deltaTime , 0);
	}
	
	private void MoveRight()
	{
		mb_RightMovement = true;
		mf_RotateSpeed = 30.0f;
		transform.Rotate(0 , mf_RotateSpeed* Time.deltaTime , 0);
	}

	private bool mb_IsAttack = false;
	/// <summary>
	/// Refuses to start while already attacking or jumping; the attack lock is released 0.1 seconds
	/// later by disableAttack.
	/// </summary>
	public void Attack1()
	{
		if(mb_IsAttack)
		{
			return; 
		}
		if(mb_Jumping)
		return;
		mb_IsAttack = true;
		m_Animation.CrossFade(Attack1_Animation.name);
		m_Animation[Attack1_Animation.name].speed = mf_Attack1_AnimationSpeed;
		// The string form of StartCoroutine passes 0.1 as waitTime.
		StartCoroutine("disableAttack" , 0.1f);
	}
	
	private IEnumerator disableAttack(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		mb_IsAttack = false;
	}

	public void Jump()
	{
		// No jump while a jump is in progress or while backing up.
		if(mb_Jumping || mb_BackwardMovement)
		{
			return;
		}
		mb_Jumping = true;
		// An upward impulse of mf_Jumpforce; mb_Jumping is cleared after 0.5 seconds whether or
		// not the goat has landed.
		rigidbody.AddForce(mf_Jumpforce * Vector3.up , ForceMode.Impulse);
		m_Animation.CrossFade(Jump_Animation.name);
		m_Animation[Jump_Animation.name].speed = mf_Jump_AnimationSpeed;
		StartCoroutine("ResetJump" , 0.5f);
	}

	private IEnumerator ResetJump(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		mb_Jumping = false;
	}
	
	public void EnableCarDrivingAnimation()
	{

		// Clears every movement flag and sets mb_Idle false, so leaving the vehicle later plays a
		// fresh idle clip.
		GlobalVariables.g_bIsMoveBack = false;
		mb_Jumping = false;
		mb_BackwardMovement = false;
		mb_ForwardMovement = false;
		mb_LeftMovement = false;
    	mb_RightMovement = false;
		mb_Idle = false;
		rigidbody.isKinematic = true;
		mb_CarDriving = true;
		// Costume depends on the selected goat index; any value other than 1..5 keeps the plain
		// texture with no items.
		switch(GlobalVariables.g_iCurrentGoatSelected)
		{
			case 1:
				_GoatMat.mainTexture = GoatTextures[1];
				mg_Hat.SetActive(true);
				mg_Tie.SetActive(true);
				break;
			case 2:
				_GoatMat.mainTexture = GoatTextures[1];
				mg_Specs.SetActive(true);
				mg_Hat.SetActive(true);
				break;
			case 3:
				mg_Specs.SetActive(true);
				mg_Tie.SetActive(true);
				break;
			case 4:
				_GoatMat.mainTexture = GoatTextures[1];
				mg_Hat.SetActive(true);
				break;
			case 5:
				mg_Specs.SetActive(true);
				mg_Tie.SetActive(true);
				break;
		}
		if(GameplayManager.Instance.mGameContoller == eGAME_CONTROLLER.Car)
		{
			SoundHandler.Instance.PlayGoatWalkSound(false);
			m_Animation.Play(CarDriving_Aniamtion.name);
			m_Animation[CarDriving_Aniamtion.name].speed = mf_CarDriving_AniamtionSpeed;
		}
		else
		{
 			Debug.Log("Bike Aniamtion -- ");
			SoundHandler.Instance.PlayGoatWalkSound(false);
			m_Animation.Play(BikeDriving_Animation.name);
			m_Animation[BikeDriving_Animation.name].speed = mf_BikeDriving_AnimationSpeed;
		}
		// Kinematic, no gravity and colliders off, so the goat sits on the seat without pushing
		// the vehicle.
		SetRigidBody(true);

		if(GameplayManager.Instance.mGameContoller == eGAME_CONTROLLER.Car)
		{
			// Both vehicles are read through a CarUserControl component for their GoatSitPos seat
			// transform.
			transform.position = GameplayManager.Instance.mg_Car.GetComponent<CarUserControl>().GoatSitPos.position;
			transform.rotation = GameplayManager.Instance.mg_Car.GetComponent<CarUserControl>().GoatSitPos.rotation;
		}
		else
		{
			transform.position = GameplayManager.Instance.mg_Bike.GetComponent<CarUserControl>().GoatSitPos.position;
			transform.rotation = GameplayManager.Instance.mg_Bike.GetComponent<CarUserControl>().GoatSitPos.rotation;
		}
	}
	
	public void DisableCarDrivingAnimation()
	{
		// Reverses the riding setup: plain texture, items hidden, physics and colliders back on.
		_GoatMat.mainTexture = GoatTextures[0];
		mg_Hat.SetActive(false);
		mg_Specs.SetActive(false);
		mg_Tie.SetActive(false);
		rigidbody.isKinematic = false;
		mb_CarDriving = false;
		SetRigidBody(false);
		// All flags are false and mb_Idle is false here, so this always crossfades into a random
		// idle clip.
		CheckForIdleAnimation();
		if(GameplayManager.Instance.mGameContoller == eGAME_CONTROLLER.Car)
		{
			// Drops the goat 10 units along world forward from the vehicle, not along the
			// vehicle's own facing.
			transform.position = GameplayManager.Instance.mg_Car.transform.position + Vector3.forward * 10.0f;
		}
		else
		{
			transform.position = GameplayManager.Instance.mg_Bike.transform.position + Vector3.forward * 10.0f;
		}
	}

	/// <summary>
	/// True turns the goat into a passive body: kinematic, no gravity, every listed collider
	/// disabled; false restores all three.
	/// </summary>
	public void SetRigidBody(bool isKinematic)
	{
		GetComponent<Rigidbody>().isKinematic = isKinematic;
		rigidbody.useGravity = !isKinematic;
		foreach(Collider collider in mc_Colliders)
		{
			collider.enabled = !isKinematic;
		}
	}

	public void DisableCollider()
	{
		foreach(Collider collider in mc_Colliders)
		{
			collider.enabled = false;
		}
	}

	void Update()
	{
		characterMovementControl();
	}
	

	
	
	private bool isGrounded()
	{
		return true;
	}
	

}
