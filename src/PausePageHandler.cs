/*
 * Shows and hides the pause popup during gameplay. Awake hides the background and close button
 * with 0.01 s fades. Each enable then staggers the background, title, four buttons and close
 * button in, with GlobalVariables.g_bIsAnimationAvaliable raised until the last step begins.
 * AnimateButtonAndDisable snaps the buttons and title back and fades out quickly. When the
 * background fade ends, GameplayManager returns to PlayState, the flag is lowered and the popup
 * deactivates.
 */
using UnityEngine;

public class PausePageHandler : MonoBehaviour 
{

	[SerializeField] private GameObject mg_BG;
	[SerializeField] private GameObject mg_Title;
	[SerializeField] private GameObject mg_Retry;
	[SerializeField] private GameObject mg_Home;
	[SerializeField] private GameObject mg_Sound;
	[SerializeField] private GameObject mg_MG;
	[SerializeField] private GameObject mg_Close;

	/// <summary>
	/// Stagger offset, reset to 0.1 by each entry and to 0 by each exit.
	/// </summary>
	private float f_delay = 0;

	//Init Once
	void Awake()
	{
		// Unity runs Awake before the first OnEnable, so these hiding fades are queued ahead of
		// the entry fades.
		iTween.FadeTo(mg_BG,
		              iTween.Hash(
			"a",0,
			"time",0.01f,
			"delay",f_delay,
			"easetype",iTween.EaseType.linear
			)
		              );

		iTween.FadeTo(mg_Close,
		              iTween.Hash(
			"a",0,
			"time",0.01f,
			"delay",f_delay,
			"easetype",iTween.EaseType.linear
			)
		              );
	}

	//INit after
	
	void Start()
	{
		f_delay = 2;
	}
	
	// Check on Every Enable
	void OnEnable()
	{
		AniamteButtons ();
	}
	
	void AniamteButtons()
	{
		// The background starts at 0.1 s, the title at 0.2, retry at 0.3, home at 0.4, sound at
		// 0.5, mg_MG at 0.6 and close at 0.7; the flag drops at 0.7 s.
		f_delay = 0.1f;
		iTween.FadeTo(mg_BG,
		              iTween.Hash(
		"a",1,
		"time",0.5f,
		"delay",f_delay,
		"easetype",iTween.EaseType.linear
		)
		              );

		f_delay += 0.1f;
		iTween.MoveTo(mg_Title,
		              iTween.Hash(
			"position",new Vector3(0.33f,0.87f,4),
			"time",0.35f,
			"delay",f_delay,
			"easetype",iTween.EaseType.easeOutBack
			)
		              );

		f_delay += 0.1f;
		iTween.ScaleTo(mg_Retry,
		              iTween.Hash(
						"scale",Vector3.zero,
						"time",0.35f,
						"delay",f_delay,
						"easetype",iTween.EaseType.easeOutBack
						)
		              );
		f_delay += 0.1f;
		iTween.ScaleTo(mg_Home,
		              iTween.Hash(
						"scale",Vector3.zero,
						"time",0.35f,
						"delay",f_delay,
						"easetype",iTween.EaseType.easeOutBack
						)
		              );

		f_delay += 0.1f;
		iTween.ScaleTo(mg_Sound,
		              iTween.Hash(
						"scale",Vector3.zero,
						"time",0.35f,
						"delay",f_delay,
						"easetype",iTween.EaseType.easeOutBack
						)
		              );

		f_delay += 0.1f;
		iTween.ScaleTo(mg_MG,
		              iTween.Hash(
						"scale",Vector3.zero,
						"time",0.35f,
						"delay",f_delay,
						"easetype",iTween.EaseType.easeOutBack
						)
		              );

		f_delay += 0.1f;
		iTween.FadeTo(mg_Close,
		              iTween.Hash(
			"a",1f,
			"time",0.35f,
			"delay",f_delay,
			"easetype",iTween.EaseType.linear
			)
		              );
		GlobalVariables.g_bIsAnimationAvaliable = true;
		Invoke ("disableTouch" , f_delay);
	}

	void disableTouch()
	{
		GlobalVariables.g_bIsAnimationAvaliable = false;
	}

	public void AnimateButtonAndDisable()
	{
		GlobalVariables.g_bIsAnimationAvaliable = true;
		f_delay = 0.0f;


		// Scales and the title position are set directly rather than tweened, so the layout is
		// reset at once for the next entry.
		mg_MG.transform.localScale = new Vector3(-0.181f , -0.11f ,0);
		mg_Sound.transform.localScale = new Vector3(-0.17f , -0.11f , 0);
		mg_Home.transform.localScale = new Vector3(-0.17f , -0.11f , 0);
		mg_Retry.transform.localScale = new Vector3(-0.17f , -0.11f , 0);

		iTween.FadeTo(mg_Close,
		              iTween.Hash(
			"a",0,
			"time",0.01f,
			"delay",f_delay,
			"easetype",iTween.EaseType.linear
			)
		              );

		mg_Title.transform.position = new Vector3(0.33f,1.2f,4);

		// The background fade carries the callback; with no delay and a 0.01 s duration, the popup
		// closes almost at once.
		iTween.FadeTo(mg_BG,
		              iTween.Hash(
			"a",0f,
			"time",0.01f,
			"delay",f_delay,
			"easetype",iTween.EaseType.linear,
			"oncomplete","AnimationCompleteCallBack",
			"oncompletetarget",gameObject
			)
		              );
	}
	
	public void AnimationCompleteCallBack()
	{
		// Gameplay resumes only after the hide finishes; deactivating lets the next enable replay
		// the entry.
		GameplayManager.Instance.mGameState = eGAME_STATE.PlayState;
		GlobalVariables.g_bIsAnimationAvaliable =false;
		gameObject.SetActive (false);
	}
}
