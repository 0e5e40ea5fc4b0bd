/*
 * Animates the main menu's title and buttons in on every enable and out on request. The
 * PlayerPrefs keys ISGameStart and ISGameStart_Camera mark whether the first-launch intro has
 * played this session. Awake reads the first key to pick a 6 s or 0.1 s start delay, and
 * OnApplicationQuit clears both keys. The entry also schedules the start of
 * GoatHeadAnimationHandler's animator; the exit stops it, and when the play button's tween
 * finishes, GoatMenuHandler is told the menu closed and the object deactivates.
 */
using UnityEngine;

public class MenuButtonsHandler : MonoBehaviour 
{
	//// Animation on Entry

	[SerializeField] private GameObject mg_PlayButton;
	[SerializeField] private GameObject mg_SettingsButton;
	[SerializeField] private GameObject mg_StoreButton;
	[SerializeField] private GameObject mg_MoreGames;
	[SerializeField] private GameObject mg_Title;

	/// <summary>
	/// Start offset for the staggered tweens; the value 6 marks the first-launch entry and keeps it
	/// from being cut to 0.1.
	/// </summary>
	private float f_delay = 1;
	
	//Init Once
	void Awake()
	{
		if(PlayerPrefs.GetInt("ISGameStart") == 0)
		{
			f_delay = 6f;
			PlayerPrefs.SetInt ("ISGameStart",1);
		}
		else
			f_delay = 0.1f;

		
	}
	
	// Check on Every Enable
	void OnEnable()
	{
		AniamteButtons ();
	}
	
	// Unload on Quit
	void OnApplicationQuit()
	{
		PlayerPrefs.SetInt ("ISGameStart",0);
		PlayerPrefs.SetInt ("ISGameStart_Camera",0);
	}
	
	
	void AniamteButtons()
	{
		// After a run, f_delay has grown by 0.45, so later enables fall back to 0.1. On first
		// launch the title starts at 6, play at 6.15, store at 6.25, settings at 6.35 and more
		// games at 6.45; later enables run from 0.1 to 0.55.
		if(f_delay != 6f)
			f_delay = 0.1f;

		// The head animation starts 0.2 s after the title, at 6.2 s or 0.3 s.
		Invoke ("EanbleHeadAniamtion",f_delay + 0.2f);

		iTween.FadeTo(mg_Title,
		              iTween.Hash(
			"a",1,
			"time",0.35f,
			"delay",f_delay,
			"easetype",iTween.EaseType.linear
			)
		              );
		f_delay += 0.15f;


		iTween.MoveTo(mg_PlayButton,
		              iTween.Hash(
			"position",new Vector3(0.42f,0.2f,0),
			"time",0.35f,
			"delay",f_delay,
			"easetype",iTween.EaseType.easeOutBack
			)
		              );
		
		f_delay += 0.1f;
		iTween.MoveTo(mg_StoreButton,
		              iTween.Hash(
			"position", new Vector3(0.37f,0.015f,0),
			"time",0.35f,
			"delay",f_delay,
			"easetype",iTween.EaseType.easeOutBack
			)
		              );
		
		f_delay += 0.1f;
		iTween.MoveTo(mg_SettingsButton,
		              iTween.Hash(
			"position", new Vector3(0.47f,0.015f,0),
			"time",0.35f,
			"delay",f_delay,
			"easetype",iTween.EaseType.easeOutBack
			)
		              );
		
		f_delay += 0.1f;
		iTween.MoveTo(mg_MoreGames,
		              iTween.Hash(
			"position", new Vector3(0.57f,0.015f,0),
			"time",0.35f,
			"delay",f_delay,
			"easetype",iTween.EaseType.easeOutBack
			)
		              );


		GlobalVariables.g_bIsAnimationAvaliable = true;
		// The flag is lowered once the last button's tween begins, at 6.45 s or 0.55 s.
		Invoke ("disableTouch" , f_delay);
	}

	/// <summary>
	/// Destroying each iTween component stops tweens still in flight so the restarted ones do not
	/// fight them; the pending head-animation call is cancelled for the same reason.
	/// </summary>
	public void removeItweenAndResetWithNew()
	{
		if(mg_Title.GetComponent<iTween>())
			Destroy(mg_Title.GetComponent<iTween>());

		if(mg_PlayButton.GetComponent<iTween>())
			Destroy(mg_PlayButton.GetComponent<iTween>());

		if(mg_StoreButton.GetComponent<iTween>())
			Destroy(mg_StoreButton.GetComponent<iTween>());

		if(mg_SettingsButton.GetComponent<iTween>())
			Destroy(mg_SettingsButton.GetComponent<iTween>());

	    if(mg_MoreGames.GetComponent<iTween>())
			Destroy(mg_MoreGames.GetComponent<iTween>());

		// Any value but 6 is turned into 0.1 by AniamteButtons.
		f_delay = 1;
		CancelInvoke ("EanbleHeadAniamtion");
		AniamteButtons ();
			
	}

	void EanbleHeadAniamtion()
	{
		GoatHeadAnimationHandler.Instance.EnableAnimator ();
	}


	void disableTouch()
	{
		GlobalVariables.g_bIsAnimationAvaliable = false;
	}
	
	// Handle buttons animation and Exit from This page 
	public void AnimateButtonAndDisable()
	{
		GlobalVariables.g_bIsAnimationAvaliable = true;
		// Exit order reverses the entry: more games at 0, settings at 0.1, store at 0.2, then the
		// title and play button together at 0.3.
		f_delay = 0f;

		iTween.MoveTo(mg_MoreGames,
		              iTween.Hash(
			"position", new Vector3(0.57f,-0.15f,0),
			"time",0.35f,
			"delay",f_delay,
			"easetype",iTween.EaseType.easeInBack
			)
		              );
		
		f_delay += 0.1f;
		iTween.MoveTo(mg_SettingsButton,
		              iTween.Hash(
			"position", new Vector3(0.47f,-0.15f,0),
			"time",0.35f,
			"delay",f_delay,
			"easetype",iTween.EaseType.easeInBack
			)
		              );
		
		f_delay += 0.1f;
		iTween.MoveTo(mg_StoreButton,
		              iTween.Hash(
			"position", new Vector3(0.37f,-0.15f,0),
			"time",0.35f,
			"delay",f_delay,
			"easetype",iTween.EaseType.easeInBack
			)
		              );
		
	
		f_delay += 0.1f;
		iTween.FadeTo(mg_Title,
		              iTween.Hash(
			"a",0,
			"time",0.35f,
			"delay",f_delay,
			"easetype",iTween.EaseType.linear
			)
		              );

		// The play button's tween is the longest (0.5 s) and ends last, so its oncomplete closes
		// the page.
		iTween.MoveTo(mg_PlayButton,
		              iTween.Hash(
			"position",new Vector3(0.42f,-0.2f,0f),
			"time",0.5f,
			"delay",f_delay,
			"easetype",iTween.EaseType.easeOutBack,
			"oncomplete","AnimationCompleteCallBack",
			"oncompletetarget" , gameObject
			)
		              );
		// Stops the head animator early, at 0.3 / 4 = 0.075 s.
		Invoke("disableHeadAniamtor" , f_delay /4);
		
	}

	void disableHeadAniamtor()
	{
		GoatHeadAnimationHandler.Instance.DisableAniamtor ();
	}
	
	public void AnimationCompleteCallBack()
	{
		// Deactivating means the next activation replays the entry through OnEnable.
		GoatMenuHandler.Instance.MenuPageCloseCallBack ();
		gameObject.SetActive (false);
		
	}

}
