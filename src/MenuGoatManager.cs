/*
 * Keeps a menu goat model busy with random clips. animationCallback picks how many clips to play,
 * changeAnimation plays one at random, and a coroutine calls it again just before the clip ends.
 * Once the count is passed, only the goat whose mi_GoatID equals GoatMenuHandler's selected id
 * walks one of two iTween paths, and the walk's end starts a new cycle. Any other goat keeps
 * playing clips.
 */
using UnityEngine;
using System.Collections;

// Randomly call aniamtion
public class MenuGoatManager : MonoBehaviour 
{
	[SerializeField] private AnimationClip idleAnimation1;
	[SerializeField] private AnimationClip idleAnimation2;
	[SerializeField] private AnimationClip eatAnimtion;
	[SerializeField] private AnimationClip roarAniamtion;
	[SerializeField] private AnimationClip walkAniamtion;
	
	[SerializeField]	private float mf_Idle1Speed;
	[SerializeField]	private float mf_Idle2Speed;
	[SerializeField]	private float mf_EatSpeed;
	[SerializeField]	private float mf_RoarSpeed;
	[SerializeField]	private float mf_GoatWalkSpeed;
	[SerializeField]	private Animation m_Animtion;
	
	[SerializeField]	private int mi_GoatID = 1;
	
	/// <summary>
	/// Clip budget for the current cycle and the clips started so far; animationCallback resets
	/// both together.
	/// </summary>
	private int mi_TotalAniamtionCount = 0;
	private int mi_CompletedAniamtionCount = 0;

	public Material _mat;
	public Texture _tex;

	
	void Start () 
	{
		// Applies the assigned texture to the material before the first cycle.
		_mat.mainTexture = _tex;
		animationCallback ();
	}

	void walkAniamtionCall()
	{
		m_Animtion.CrossFade (walkAniamtion.name);
		m_Animtion [walkAniamtion.name].speed = mf_GoatWalkSpeed;

		SoundHandler.Instance.PlayGoatWalkSound (true);

		int randomPath = UnityEngine.Random.Range (0, 2);
		// Path names take the form Goat<id>Path1 or Goat<id>Path2; Range(0, 2) yields 0 or 1.
		string pathnameToPass = "Goat" + mi_GoatID + "Path";

		if(randomPath == 0)
		{
			pathnameToPass += "1";
		}
		else
		{
			pathnameToPass += "2";
		}
		
		// Walks for 20 s along the path, with orienttopath turning the goat to face along it. The
		// end calls animationCallback on this object to begin a fresh cycle.
		iTween.MoveTo (gameObject, 
		               iTween.Hash(
			"path",iTweenPath.GetPath(pathnameToPass),
			"time",20f,
			"easetype",iTween.EaseType.linear,
			"orienttopath", true,
			"oncomplete","animationCallback",
			"oncompletetarget",gameObject
			)
		               );
		
	}
	
	public void animationCallback()
	{
		// Random.Range with ints excludes the upper bound, so 3 to 6 clips play before a walk.
		mi_TotalAniamtionCount = UnityEngine.Random.Range (3, 7);
		mi_CompletedAniamtionCount = 0;
		changeAnimation ();
	}
	
	void Update () 
	{
		
	}
	

	void changeAnimation()
	{
		mi_CompletedAniamtionCount ++;

		// With a budget of 4, the counter runs 1 to 4 while clips play, and the fifth call, at 5,
		// starts the walk.
		if(mi_CompletedAniamtionCount > mi_TotalAniamtionCount && mi_GoatID == GoatMenuHandler.Instance.mi_SelectedGoatID)
		{	//We Completed Number of Aniamtion
			//Change State to Walkign from Here

			if(mi_GoatID == GoatMenuHandler.Instance.mi_SelectedGoatID)
				walkAniamtionCall();
			return;
		}

		// Every clip choice stops the walk sound.
		SoundHandler.Instance.PlayGoatWalkSound (false);

		// Yields 0 to 3, one value per case below.
		int randomAniamtion = UnityEngine.Random.Range (0, 4);
		AnimationClip selectedAniamtionClip = idleAnimation1;
		float selectedAniamtionSpeed = 1;

		switch(randomAniamtion)
		{
		case 0:
			selectedAniamtionClip = idleAnimation1;
			selectedAniamtionSpeed = mf_Idle1Speed;
			break;
		case 1:
			selectedAniamtionClip = idleAnimation2;
			selectedAniamtionSpeed = mf_Idle2Speed;
			break;
		case 2:
			selectedAniamtionClip = eatAnimtion;
			selectedAniamtionSpeed = mf_EatSpeed;
			break;
		case 3:
			selectedAniamtionClip = roarAniamtion;
			selectedAniamtionSpeed = mf_RoarSpeed;
			break;
		}
		
		//Play Animation
		m_Animtion.CrossFade(selectedAniamtionClip.name , 0.25f); // fadetime of 0.25seconds
		
		m_Animtion[selectedAniamtionClip.name].speed = selectedAniamtionSpeed;
		StartCoroutine(animationHandlerCoroutiune(selectedAniamtionClip));
	}
	
	IEnumerator animationHandlerCoroutiune(AnimationClip animationClipToPlay)
	{
		// Calls back 0.15 s before the clip's length elapses, so the next crossfade begins before
		// this clip ends.
		yield return new WaitForSeconds(animationClipToPlay.length - 0.15f);
		changeAnimation ();
	}
}
