/*
 * Runs one gameplay scene: it activates the chosen goat model, finds the GUI buttons by name, and
 * uses mGameState to decide which touches count. Each frame Update takes the first touch and
 * hit-tests it against button screen rectangles in InputHandler, then checks the goat's distance
 * to the car and bike to start the mount sequence. Animated buttons store a tag and hand this
 * object to ButtonScalingAnimation; ButtonClickAnimationComplete later acts on that tag. Scoring
 * methods add to the run and lifetime scores and write them and achievement counters to
 * PlayerPrefs, and LateUpdate unlocks achievements whose counters reach their targets. Mounting a
 * vehicle chains HandleCharacterController, a coroutine and an Invoke that reparent the goat, slow
 * time and ease the camera back out.
 */
using UnityEngine;
using System.Collections;

public class GameplayManager : MonoBehaviour
{
	/// <summary>
	/// Gates input: PlayState enables the in-game buttons, PauseState the pause page, GameOverState
	/// the time-out page, and ShowAchievement the achievement and instructions popups.
	/// CameraChangeState matches no branch in InputHandler, so no button responds during the mount
	/// camera ease.
	/// </summary>
	public eGAME_STATE mGameState;

	/// <summary>
	/// Filled by GameObject.Find in Awake, which only finds active objects, so each of these must
	/// be active in the scene when Awake runs.
	/// </summary>
	private GameObject CharacterEnableButton ;
	private GameObject CarEnableButton ;
	private GameObject BikeEnableButton ;
	private GameObject JumpButton;
	private GameObject PauseButton;
	private GameObject AchievementButton;
	private GameObject CameraButton;

	/// <summary>
	/// The vehicles the goat can mount; mg_Bike may be left empty, which checkForEnablingCarButton
	/// allows for.
	/// </summary>
	public GameObject mg_Car ;
	public GameObject mg_Bike;

	[SerializeField]
	private GameObject AchievementUnlockHandler;
	
	[SerializeField]
	private GameObject LoadingPage;
	
	[SerializeField]
	private GameObject InGameUI;
	
	[SerializeField]
	private GameObject PausePage;
	
	[SerializeField]
	private GameObject TimeOut;

	[SerializeField]
	private GameObject Instructions;

	private GameObject pause_HomeButton;
	private GameObject pause_RetryButton;

	private GameObject pause_MG;
	private GameObject pause_Close;

	private GameObject TU_HomeButton;
	private GameObject TU_RetryButton;
	private GameObject TU_MG;

	private GameObject TU_FB;
	private GameObject TU_GP;
	private GameObject TU_Twitter;
	private GameObject TU_Messanger;
	private GameObject TU_WhatsApp;

	[SerializeField]
	private GameObject A_closeBtn;
	[SerializeField]
	private GameObject AchievementPopUp;


	private GameObject ScoringText;
	private GameObject GameScoreDisplay;
	private GameObject ScoringBase;
	private GameObject TimerBase;
	
	/// <summary>
	/// Which body the player controls; it becomes Car or Bike only when the mount coroutine
	/// finishes, not when the mount starts.
	/// </summary>
	public eGAME_CONTROLLER mGameContoller ;
	
	private bool m_bIsLoadingPage = true;
	/// <summary>
	/// Lifetime total, loaded from PlayerPrefs in Awake and written back after every scoring call.
	/// </summary>
	private int m_iTotalScore = 0;
	/// <summary>
	/// Achievement keys are suffixed 1 to this count, and checkForAchievementsComplete walks that
	/// whole range.
	/// </summary>
	private int m_iTotalAchievements = 10 ;
	/// <summary>
	/// This run's score; reset to 0 in Awake and shown by GameScoreDisplay.
	/// </summary>
	private int m_iCurrentScore = 0 ;
	
	/// <summary>
	/// Set in both Awake and Start, so the most recent GameplayManager to wake holds it.
	/// </summary>
	public static GameplayManager Instance = null ;
	
	/// <summary>
	/// Camera preset index for ChangeCamera; the camera button steps it 1, 2, 3 and wraps back to
	/// 1.
	/// </summary>
	private int mi_CameraID = 1 ;
	/// <summary>
	/// Hold time for the camera ease in LateUpdate: mf_TimerForDelay grows 0.05 per frame, so about
	/// ten frames pass before the time scale starts rising.
	/// </summary>
	private float mf_TargetTimer = 0.5f;
	
	[SerializeField]
	private GameObject _3DScoringText;
	
	[SerializeField]
	private GameObject _Goat1;
	[SerializeField]
	private GameObject _Goat2;
	[SerializeField]
	private GameObject _Goat3;
	[SerializeField]
	private GameObject _Goat4;
	[SerializeField]
	private GameObject _Goat5;
	[SerializeField]
	private GameObject mg_ParticleForCarEnbling;

	private string _sButtonClickTag;

	/// <summary>
	/// Static, so it outlives scene reloads; counts calls to OnTimeUp so the rating prompt fires on
	/// every third one.
	/// </summary>
	public static int ShowRating	= 0 ;

	[SerializeField]
	private GameObject I_Close;
	
	void Awake()
	{
		Instance = this ;
		// Only the goat matching the stored selection is switched on; any value outside 1 to 5
		// leaves all five inactive, and deleteGoatUnused then destroys all of them.
		switch(GlobalVariables.g_iCurrentGoatSelected)
		{
			case 1:
				_Goat1.SetActive(true);
				break;
			case 2:
				_Goat2.SetActive(true);
				break;
			case 3:
				_Goat3.SetActive(true);
				break;
			case 4:
				_Goat4.SetActive(true);
				break;
			case 5:
				_Goat5.SetActive(true);
				break;
		}
		CharacterEnableButton = GameObject.Find("CharacterEnableButton" ) ;
		CarEnableButton = GameObject.Find("CarEnableButton");
		BikeEnableButton = GameObject.Find("BikeEnableButton");
		JumpButton = GameObject.Find("Jump Button") ;
		ScoringText = GameObject.Find("ScoreIndicator") ;
		GameScoreDisplay = GameObject.Find("DisplayScore") ;
		PauseButton	= GameObject.Find("PauseButton")	;
		AchievementButton = GameObject.Find("AchievementButton");
		ScoringBase = GameObject.Find("ScoreImg");
		TimerBase = GameObject.Find("TimeImg");
		CameraButton = GameObject.Find("CameraButton");
		
		// These Finds run before the pages are deactivated below, because Find cannot reach
		// objects once their parent is inactive.
		pause_Close = GameObject.Find("pause_Close");
		pause_HomeButton = GameObject.Find("pause_Home");
		pause_RetryButton = GameObject.Find("pause_Retry");
		pause_MG = GameObject.Find("PauseMoreGames");

		TU_FB = GameObject.Find("FB");
		TU_HomeButton = GameObject.Find("TU_Home");
		TU_Messanger = GameObject.Find("Messanger");
		TU_MG = GameObject.Find("TU_Moregames");
		TU_RetryButton = GameObject.Find("TU_Retry");
		TU_Twitter = GameObject.Find("Twitter");
		TU_WhatsApp = GameObject.Find("Whatsapp");
		
		// Vehicle and character buttons start hidden; checkForEnablingCarButton shows them when
		// the goat is in range or mounted.
		CharacterEnableButton.SetActive(false);
		CarEnableButton.SetActive(false);
		BikeEnableButton.SetActive(false);
		LoadingPage.SetActive(true);
		InGameUI.SetActive(false);
		PausePage.SetActive(false);
		TimeOut.SetActive(false);
		AchievementPopUp.SetActive(false);
		Instructions.SetActive(false);

		// Clears the stored run score at once, so anything reading PlayerPrefs sees 0 before the
		// first hit.
		PlayerPrefs.SetInt(GlobalVariables.g_sCurrentScore 	,	0	) ;

		m_iCurrentScore = 0;
		m_iTotalScore = PlayerPrefs.GetInt(GlobalVariables.g_sTotalPointsScored ) ;

		// Achievement progress is only counted in ACHIEVEMENT mode, so the achievement button is
		// hidden in time attack.
		if(GlobalVariables.mGamePlayMode == eGAMEPLAY_MODE.TIME_ATTACK)
		{
			AchievementButton.SetActive(false);
		}

		// Must follow the switch above, since deleteGoatUnused picks its victims by
		// activeInHierarchy.
		deleteGoatUnused();
	}
	
	/// <summary>
	/// Destroys every goat that is not active in the hierarchy, which includes one switched on
	/// under an inactive parent.
	/// </summary>
	private void deleteGoatUnused()
	{
		if(!_Goat1.activeInHierarchy)
		{
			Destroy(_Goat1);
		}
		if(!_Goat2.activeInHierarchy)
		{
			Destroy(_Goat2);
		}
		if(!_Goat3.activeInHierarchy)
		{
			Destroy(_Goat3);
		}
		if(!_Goat4.activeInHierarchy)
		{
			Destroy(_Goat4);
		}
		if(!_Goat5.activeInHierarchy)
		{
			Destroy(_Goat5);
		}
	}
	
	/// <summary>
	/// Keeps the loading page up for one second before disableLoadingPage picks the first screen,
	/// and applies camera preset 1 for the goat on foot.
	/// </summary>
	void Start()
	{
		Instance = this ;
		AchievementUnlockHandler.SetActive(false);
		CarUserControl.Instance.SetRigidBodyForCar(true);
		if(ScoringText)
		{
			// Parks the score indicator at (0.5, -0.1); destroyItweenComponentsForCollidedObject
			// restores this same position.
			ScoringText.transform.position = new Vector3(0.5f , - 0.1f , 0.0f );
		}
		Invoke ( "disableLoadingPage"	, 1.0f) ;
		ChangeCamera();
	}
	
	/// <summary>
	/// In time attack the timer is hidden either way; the first run, while the ISShowInsFirstTime
	/// key still reads 0, shows the instructions once and stores 1 so later runs go straight to
	/// PlayState. Achievement mode opens the achievement popup, and play starts when its close
	/// button is tapped.
	/// </summary>
	private void disableLoadingPage()
	{
		LoadingPage.SetActive(false);
		if(GlobalVariables.mGamePlayMode ==eGAMEPLAY_MODE.TIME_ATTACK)
		{
			
			// GetInt returns 0 for a key that was never set, so a fresh install counts as the
			// first run.
			if(PlayerPrefs.GetInt("ISShowInsFirstTime") == 0)
			{
				TimerBase.SetActive(false);
				Instructions.SetActive(true);
				mGameState = eGAME_STATE.ShowAchievement ;
				PlayerPrefs.SetInt("ISShowInsFirstTime",1);
			}
			else
			{
				TimerBase.SetActive(false);
				Instructions.SetActive(false);
				mGameState = eGAME_STATE.PlayState;
				InGameUI.SetActive(true);
			}
		}
		else
		{
			mGameState = eGAME_STATE.ShowAchievement ;
			AchievementPopUp.SetActive(true);
			// Adz only prints a message after 1.5 seconds.
			Invoke("Adz" , 1.5f);
			
		}
	}

	void Adz()
	{
		print("Visible");
	}

	/// <summary>
	/// Only the first touch is read. Buttons react only to its Began phase, so a held finger clicks
	/// once, while the vehicle range check runs on every frame that has at least one touch.
	/// </summary>
	void Update ()
	{
		Touch[] mTouch = Input.touches ;
		
		if(mTouch.Length > 0)
		{
			if( mTouch[0].phase == TouchPhase.Began )
			{
				InputHandler (mTouch[0].position) ;
			}
			checkForEnablingCarButton() ;
		}
	}
	
	/// <summary>
	/// Returns at once while g_bIsAnimationAvaliable is set. The PlayState checks run in a fixed
	/// order (character, pause, achievement, camera) and the first hit returns, so where rectangles
	/// overlap the earlier button wins.
	/// </summary>
	void InputHandler(Vector3 toucPos)
	{
		if(GlobalVariables.g_bIsAnimationAvaliable)
		{
			return;
		}
		if(mGameState == eGAME_STATE.PlayState)
		{
			// This button is shown only while mounted, by checkForEnablingCarButton, and tapping
			// it dismounts through HandleCharacterController.
			if(CharacterEnableButton.activeInHierarchy)
			{
				if(CharacterEnableButton.guiTexture.GetScreenRect().Contains(toucPos ))
				{
					SoundHandler.Instance.PlayButtonClick();
					HandleCharacterController(eGAME_CONTROLLER.Character);
					return ;
				}
			}
		}
		
		
		if(mGameState == eGAME_STATE.PlayState)
		{
			if(PauseButton)
			{
				if(PauseButton.guiTexture.GetScreenRect().Contains(toucPos ))
				{
					Debug.Log("Mg");
					SoundHandler.Instance.PlayButtonClick();
					_sButtonClickTag = "PauseButton";
					// Pause does not open here: the tag is stored and the button's scaling
					// animation receives this object, and EnablePausePage runs from
					// ButtonClickAnimationComplete.
					PauseButton.GetComponent<ButtonScalingAnimation>().OnButtonClick(gameObject) ;
					return;
				}
			}
		}
		if(mGameState == eGAME_STATE.PlayState)
		{
			if(AchievementButton)
			{
				if(AchievementButton.guiTexture.GetScreenRect().Contains(toucPos ))
				{
					SoundHandler.Instance.PlayButtonClick();
					// Switching to ShowAchievement turns off the in-game buttons; the popup is
					// closed from the ShowAchievement branch below.
					mGameState = eGAME_STATE.ShowAchievement;
					AchievementPopUp.SetActive(true);
					print("done");
					InGameUI.SetActive(false);
					return;
				}
			}
		}
		if(mGameState == eGAME_STATE.PlayState)
		{
			if(CameraButton)
			{
				if(CameraButton.guiTexture.GetScreenRect().Contains(toucPos))
				{
					SoundHandler.Instance.PlayButtonClick() ;
					// Example: from preset 3 the ID becomes 4, which wraps to 1 before
					// ChangeCamera applies it.
					mi_CameraID++;
					if(mi_CameraID >3)
					{
						mi_CameraID = 1;
					}
					ChangeCamera();
					return;
				}
			}
		}
		// In PauseState the else-if chain lets one touch trigger at most one of the four pause
		// buttons.
		if(mGameState == eGAME_STATE.PauseState)
		{
			if(pause_RetryButton.guiTexture.GetScreenRect().Contains(toucPos ))
			{
				SoundHandler.Instance.PlayButtonClick();
				_sButtonClickTag = "RetryButton";
				// Adds ButtonScalingAnimation if the button lacks one, so the OnButtonClick call
				// on the next line has a target.
				if(!pause_RetryButton.GetComponent<ButtonScalingAnimation>())
				{
					pause_RetryButton.AddComponent<ButtonScalingAnimation>() ;
				}
				pause_RetryButton.GetComponent<ButtonScalingAnimation>().OnButtonClick(gameObject) ;
			}
			else if(pause_HomeButton.guiTexture.GetScreenRect().Contains(toucPos )) 
			{
				SoundHandler.Instance.PlayButtonClick();
				_sButtonClickTag = "GamePlayHome" ;
				if(!pause_HomeButton.GetComponent<ButtonScalingAnimation>())
				{
					pause_HomeButton.AddComponent<ButtonScalingAnimation>() ;
				}
				pause_HomeButton.GetComponent<ButtonScalingAnimation>().OnButtonClick(gameObject) ;
			}
			else if(pause_MG.guiTexture.GetScreenRect().Contains(toucPos)) 
			{
				SoundHandler.Instance.PlayButtonClick();
				_sButtonClickTag = "MoreGames";
				// More games opens the store at once with no button animation; the "MoreGames"
				// case in ButtonClickAnimationComplete does nothing.
				moregames();
			}
			else if(pause_Close.guiTexture.GetScreenRect().Contains(toucPos ))
			{
				SoundHandler.Instance.PlayButtonClick();
				_sButtonClickTag = "PauseCloseButton";
				pause_Close.GetComponent<ButtonScalingAnimation>().OnButtonClick(gameObject);
			}
		}
		else if(mGameState == eGAME_STATE.GameOverState)
		{
			// The retry, home and more-games chain and the share chain below are separate if
			// chains, so one touch can fire one button from each group if their rectangles
			// overlap.
			if(TU_RetryButton.guiTexture.GetScreenRect().Contains(toucPos))
			{
				SoundHandler.Instance.PlayButtonClick();
				_sButtonClickTag = "RetryButton";
				if(!TU_RetryButton.GetComponent<ButtonScalingAnimation>())
				{
					TU_RetryButton.AddComponent<ButtonScalingAnimation>() ;
				}
				TU_RetryButton.GetComponent<ButtonScalingAnimation>().OnButtonClick(gameObject) ;
			}
			else if((TU_HomeButton.guiTexture.GetScreenRect().Contains(toucPos )))
			{
				SoundHandler.Instance.PlayButtonClick();
				_sButtonClickTag = "GamePlayHome" ;
				if(!TU_HomeButton.GetComponent<ButtonScalingAnimation>())
				{
					TU_HomeButton.AddComponent<ButtonScalingAnimation>() ;
				}
				TU_HomeButton.GetComponent<ButtonScalingAnimation>().OnButtonClick(gameObject) ;
			}
			else if((TU_MG.guiTexture.GetScreenRect().Contains(toucPos )))
			{
				SoundHandler.Instance.PlayButtonClick();
				_sButtonClickTag = "MoreGames" ;
				moregames();
			}
			
			if((TU_FB.guiTexture.GetScreenRect().Contains(toucPos )))
			{
				// Share buttons call the ads manager's Share directly; the tag set afterwards only
				// produces a log line if ButtonClickAnimationComplete runs later.
				DaldaLorAdsManager.Instance.Share();
				SoundHandler.Instance.PlayButtonClick();
				_sButtonClickTag = "GamePlayFB" ; 
			}
			else if((TU_Messanger.guiTexture.GetScreenRect().Contains(toucPos )))
			{
				DaldaLorAdsManager.Instance.Share();
				SoundHandler.Instance.PlayButtonClick();
				_sButtonClickTag = "MessangerBtn" ; 
			}
			else if((TU_Twitter.guiTexture.GetScreenRect().Contains(toucPos )))
			{
				DaldaLorAdsManager.Instance.Share();
				SoundHandler.Instance.PlayButtonClick();
				_sButtonClickTag = "GamePlayTwitter" ; 
			}
			else if((TU_WhatsApp.guiTexture.GetScreenRect().Contains(toucPos )))
			{
				DaldaLorAdsManager.Instance.Share();
				SoundHandler.Instance.PlayButtonClick();
				_sButtonClickTag = "GameplayWhatsapp" ; 
			}
		}
		else if(mGameState == eGAME_STATE.ShowAchievement)
		{
			// Both popups use the ShowAchievement state, so A_closeBtn counts only in ACHIEVEMENT
			// mode and I_Close only while the instructions are visible.
			if(A_closeBtn.guiTexture.GetScreenRect().Contains(toucPos )	&& GlobalVariables.mGamePlayMode ==eGAMEPLAY_MODE.ACHIEVEMENT)
			{
				SoundHandler.Instance.PlayButtonClick();
				AchievementPopUp.SetActive(false);
				mGameState = eGAME_STATE.PlayState;
				InGameUI.SetActive(true);
			}
			else if(I_Close.guiTexture.GetScreenRect().Contains(toucPos )	&& Instructions.activeInHierarchy)
			{
				SoundHandler.Instance.PlayButtonClick();
				Instructions.SetActive(false);
				mGameState = eGAME_STATE.PlayState;
				InGameUI.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Acts on the tag stored by InputHandler. Retry stores the current scene name and Home stores
	/// the goat selection scene in g_sSceneToBeLoaded, and both then load LoadingScene. A tag with
	/// no case does nothing.
	/// </summary>
	public void ButtonClickAnimationComplete()
	{
		switch(_sButtonClickTag)
		{
			case "PauseButton":
				EnablePausePage();
				break;
			case "RetryButton":
				GlobalVariables.g_sSceneToBeLoaded = Application.loadedLevelName ;	
				Application.LoadLevel("LoadingScene");
				break;
			case "PauseCloseButton":
				ClosePausePage();
				break;
			case "GamePlayHome":
				GlobalVariables.g_sSceneToBeLoaded = "GoatSelectionScene";	
				Application.LoadLevel("LoadingScene");
				break;
			case "GamePlayFB":
				Debug.Log("FB -- ");
				break;
			case "GameplayWhatsapp":
				Debug.Log("Whats app -- ");
				break;
			case "MessangerBtn":
				Debug.Log("Messanger -- ");
				break;
			case "GamePlayTwitter":
				Debug.Log("Twitter -- ");
				break;
			case "gPlusBtn":		Debug.Log("G Plus") ;break;
			case "MoreGames":
			break;
		}
	}

	/// <summary>
	/// Opens a store search URL through Application.OpenURL.
	/// </summary>
	void moregames()
	{
		Debug.Log("More Games");
		Application.OpenURL ("market://search?q=pub:The Game Company");
	}
	
	/// <summary>
	/// Hides the in-game UI and the timer while the pause page is up.
	/// </summary>
	private void EnablePausePage()
	{
		PausePage.SetActive(true) ;
		mGameState = eGAME_STATE.PauseState ;
		InGameUI.SetActive(false);
		TimerBase.SetActive(false);
	}
	
	/// <summary>
	/// Shows the timer again only in ACHIEVEMENT mode, matching disableLoadingPage, which hides it
	/// in time attack. This method leaves mGameState as PauseState and hands the page's closing to
	/// PausePageHandler.
	/// </summary>
	private void ClosePausePage()
	{
		InGameUI.SetActive(true);
		if(GlobalVariables.mGamePlayMode == eGAMEPLAY_MODE.ACHIEVEMENT)
		{
			TimerBase.SetActive(true);
		}
		PausePage.GetComponent<PausePageHandler>().AnimateButtonAndDisable();
	}

	/// <summary>
	/// Moves to GameOverState and shows the time-out page. Example: ShowRating goes 0 to 1, then 1
	/// to 2, then 2 to 3, and on that third call it resets to 0 and calls a static Android method.
	/// The ad follows 2.5 seconds later.
	/// </summary>
	public void OnTimeUp()
	{
		mGameState = eGAME_STATE.GameOverState;
		InGameUI.SetActive(false);
		TimeOut.SetActive(true);
		print("ShowRating : "+ShowRating);
		ShowRating++;
		if(ShowRating == 3)
		{
			ShowRating = 0;
			print("show rating hear.............");
			AndroidJavaObject activityObj = new AndroidJavaClass("com.example.passmsg.MainActivity");
			activityObj.CallStatic("SHOWRATING");
		}
		Invoke("levelCompleteAdd",2.5f);
	
	}

	/// <summary>
	/// Shows an ad and hides the Google Play button through the ads manager. Only when the stored
	/// lifetime total is exactly 10000 does it show one of two native alerts.
	/// </summary>
	void levelCompleteAdd()
	{
		print("lvldoned");
		DaldaLorAdsManager.Instance.ShowAd(GameState.LEVEL_FAIL);
		DaldaLorAdsManager.Instance.HideGplus();
		if(PlayerPrefs.GetInt(GlobalVariables.g_sTotalPointsScored) == 10000 )
		{
			// With integer arguments Random.Range excludes the upper bound, so randPopup is 0 or 1
			// and exactly one alert shows.
			int randPopup = Random.Range(0,2);
			if(randPopup == 0 )
			{
				NativeAlertExample.ShowAlert();
			}
			if(randPopup == 1)
			{
				NativeAlertExample.ShowAlert1();
			}

		}

	}


	/// <summary>
	/// If the goat is already in a vehicle, any call dismounts, whatever the argument. Otherwise it
	/// starts a mount: _bChangingContoller stops checkForEnablingCarButton from firing again, the
	/// goat jumps with its collider off, and 0.4 seconds later EnableParticleForCarEnabling
	/// completes the switch.
	/// </summary>
	private void HandleCharacterController(eGAME_CONTROLLER mController)
	{
		if(mGameContoller == eGAME_CONTROLLER.Bike || mGameContoller == eGAME_CONTROLLER.Car)
		{
			CharacterController.Instance.DisableCarDrivingAnimation();	
			mGameContoller = eGAME_CONTROLLER.Character;
			CarUserControl.Instance.SetRigidBodyForCar(true);
			// Unparents the goat from the vehicle it was attached to in the coroutine, and
			// restores the jump button hidden when the mount began.
			CharacterController.Instance.transform.parent = null ;
			JumpButton.guiTexture.enabled = true;
			// mGameContoller is already Character here, so the current preset is applied with its
			// on-foot distance and height.
			ChangeCamera();
			// Uses the reference stored in the coroutine, because Find cannot see the shadow while
			// it is inactive.
			if(mg_GoatShadow)
			{
				mg_GoatShadow.SetActive(true);
			}
		}
		else if (mController == eGAME_CONTROLLER.Car)
		{
			_bChangingContoller = true;
			mg_Car.GetComponent<CarUserControl>().SetRigidBodyForCar(false);
			CharacterController.Instance.Jump();
			CharacterController.Instance.DisableCollider();
			StartCoroutine(EnableParticleForCarEnabling(0.4f , eGAME_CONTROLLER.Car)) ;
		}

		else if (mController == eGAME_CONTROLLER.Bike)
		{
			_bChangingContoller = true;
			mg_Bike.GetComponent<CarUserControl>().SetRigidBodyForCar(false);
			CharacterController.Instance.Jump();
			CharacterController.Instance.DisableCollider();
			StartCoroutine(EnableParticleForCarEnabling(0.4f , eGAME_CONTROLLER.Bike)) ;
		}
	}
	
	/// <summary>
	/// Puts the game in CameraChangeState at 0.75 time scale; LateUpdate then eases the field of
	/// view and the time scale back to normal.
	/// </summary>
	void RotateCameraOnCarSelect()
	{
		mGameState = eGAME_STATE.CameraChangeState ;
		Time.timeScale = 0.75f;
	}
	
	/// <summary>
	/// Restores play and normal time in one step, the same end state LateUpdate reaches after the
	/// ease.
	/// </summary>
	void invokeForTimeScaleChannge()
	{
		mGameState = eGAME_STATE.PlayState;
		Time.timeScale = 1.0f;
	}
	
	/// <summary>
	/// Frame-step counter for the ease hold in LateUpdate; reset to 0 when the time scale returns
	/// to 1.
	/// </summary>
	private float mf_TimerForDelay = 0.0f;
	/// <summary>
	/// True from the start of a mount until the coroutine switches the controller, so range checks
	/// cannot start a second mount.
	/// </summary>
	private bool _bChangingContoller = false;
	// Kept when the shadow is hidden on entering a vehicle: Find no longer sees it once inactive.
	private GameObject mg_GoatShadow;
	
	/// <summary>
	/// Records that the vehicle buttons were shown, so they are hidden just once when the goat
	/// moves out of range.
	/// </summary>
	private bool mb_ButtonEnable = false ;
	
	/// <summary>
	/// On foot, a car within 4.5 units wins over a bike within 4.0. Example: car at 5.0 and bike at
	/// 3.5 picks the bike, while car at 4.0 and bike at 1.0 picks the car. Once mounted, it shows
	/// the character button used to dismount.
	/// </summary>
	private void checkForEnablingCarButton()
	{
		if(mGameContoller == eGAME_CONTROLLER.Character && !_bChangingContoller)
		{
			Vector3 carPos = mg_Car.transform.position;

			Vector3 BikePos = Vector3.zero;
			if(mg_Bike)
			{
				BikePos = mg_Bike.transform.position;
			}
				
			Vector3 charPos = CharacterController.Instance.transform.position;
			
			float f_DistanceBetweenCharAndCar = Vector3.Distance(carPos , charPos);
			float f_DistanceBetweenCharAndBike= Vector3.Distance(BikePos , charPos);

			// With no bike the distance is forced to 1000, so the bike branch can never be taken;
			// this also stops Vector3.zero from counting as a bike position.
			if(mg_Bike == null)
				f_DistanceBetweenCharAndBike = 1000;

			if(f_DistanceBetweenCharAndCar < 4.5f)
			{
				if(GlobalVariables.mGamePlayMode == eGAMEPLAY_MODE.ACHIEVEMENT)
				{
					// Counts each car mount toward achievement 3, but only while that achievement
					// is still locked.
					if(PlayerPrefs.GetInt(GlobalVariables.g_sAchievementBool + "3") == 0 )
					{
						int tempVol = PlayerPrefs.GetInt(GlobalVariables.g_sAchievementCurVal + "3") ;
						tempVol++;
						PlayerPrefs.SetInt(GlobalVariables.g_sAchievementCurVal + "3",tempVol) ;
					}
					
				}
				JumpButton.guiTexture.enabled = false;
				mb_ButtonEnable = true;
				CarEnableButton.SetActive(true);
				CharacterEnableButton.SetActive(false);
				HandleCharacterController(eGAME_CONTROLLER.Car);
				
			}
			else if (f_DistanceBetweenCharAndBike < 4.0f)
			{
				JumpButton.guiTexture.enabled = false;
				mb_ButtonEnable = true;
				CarEnableButton.SetActive(true);
				CharacterEnableButton.SetActive(false);
				HandleCharacterController(eGAME_CONTROLLER.Bike);
			}
			else if(mb_ButtonEnable)
			{
				mb_ButtonEnable = false ;
				CarEnableButton.SetActive(false);
				CharacterEnableButton.SetActive(false);
			}
		}
		else if (mGameContoller == eGAME_CONTROLLER.Car || mGameContoller == eGAME_CONTROLLER.Bike)
		{
			if(!CharacterEnableButton.activeInHierarchy)
				CharacterEnableButton.SetActive(true) ;
		}
	}
	
	/// <summary>
	/// The floating text and the score both come from getScoringValueBasedOnObjHit, so when
	/// _3DScoringText is not assigned the hit scores nothing. The text rises 1 unit over 1 second
	/// and fades over 2 seconds, then iTween calls destroyScoreObj on this object with the text as
	/// its parameter.
	/// </summary>
	public void onObjectCollided(eOBJECT_TYPE _objType , Vector3 	pos)
	{
		Debug.Log("onCollision");
		if(!_3DScoringText)
		{
			
			return;
		}
		
		GameObject mScoringTextObj = GameObject.Instantiate(_3DScoringText) as GameObject ;
		mScoringTextObj.transform.position = pos ;
		// Turns the text toward the main camera once, when it spawns.
		mScoringTextObj.transform.LookAt(Camera.main.transform) ;
		mScoringTextObj.GetComponent<TextMesh>().text = getScoringValueBasedOnObjHit(_objType);
		
		iTween.MoveBy(mScoringTextObj , iTween.Hash(	"y" , 1.0f	,
													"time" , 1.0f	,
													"easetype",iTween.EaseType.linear)) ;
		iTween.FadeTo(	mScoringTextObj , iTween.Hash(	"a",0.0f , 
														"time",2.0f,
														"easetype",iTween.EaseType.linear,
														"oncomplete"	,	"destroyScoreObj"		,
														"oncompletetarget"	,	gameObject	,
														"oncompleteparams",mScoringTextObj)) ;
		
		if(GameScoreDisplay )
		{
			GameScoreDisplay.guiText.text = m_iCurrentScore.ToString();
		}
		
	}
	
	/// <summary>
	/// Target of iTween's oncomplete callback; removes the spawned score text once its fade ends.
	/// </summary>
	public void destroyScoreObj(GameObject _obj)
	{
		DestroyObject(_obj) ;
	}
	
	/// <summary>
	/// Removes any iTween components left on the score indicator, and only when some were present
	/// moves it back to the position set in Start.
	/// </summary>
	private void destroyItweenComponentsForCollidedObject()
	{
		Component[] itweenComp = ScoringText.GetComponents<iTween>() ;
		if(itweenComp != null && itweenComp.Length > 0)
		{
			foreach(Component mcomp in itweenComp)
			{
				Destroy(mcomp);
			}
			if(ScoringText)
			{
				ScoringText.transform.position = new Vector3(0.5f , - 0.1f , 0.0f );
			}
		}
	}
	
	/// <summary>
	/// Each case plays a hit sound and sets a point value; the label text set in each case is then
	/// replaced by "+" and the value, so only the number is shown. Example: CART gives 5, returns
	/// "+5" and adds 5 to both scores. A type with no case plays no sound, adds 0 and returns "+0".
	/// </summary>
	private string getScoringValueBasedOnObjHit(eOBJECT_TYPE mObjectType )
	{
		float fValue = 0.0f;
		string sScoringValue = string.Empty ;
		
			switch(mObjectType)
			{
			case eOBJECT_TYPE.WOODENBOX	:
				SoundHandler.Instance.PlayHitBox()	;
				sScoringValue = "Wooden Box " ; 
				fValue = 1.00f * 1.0f; break;
			case eOBJECT_TYPE.APPLE_FRUIT_BOX	:
				SoundHandler.Instance.PlayHitSteel()	;
				sScoringValue = "Apple Box "; 
				fValue = 1.00f * 1.0f; break;
			case eOBJECT_TYPE.MANGO_BOX	:
				SoundHandler.Instance.PlayHitSteel()	;
				fValue = 1.00f * 1.0f; 
				sScoringValue = "Mango Box "; 
				break;
			case eOBJECT_TYPE.WATERMELON_BOX	:
				SoundHandler.Instance.PlayHitSteel()	;
				sScoringValue = "WaterMelon Box " ; 
				fValue = 2.00f * 1.0f; break;
			case eOBJECT_TYPE.CART:
				SoundHandler.Instance.PlayHitWood()	;
				sScoringValue = "Cart " ; 
				fValue = 5.00f * 1.0f; break;
			case eOBJECT_TYPE.CART_WHEEL:
				SoundHandler.Instance.PlayHitWood()	;
				sScoringValue = "Cart Wheel " ; 
				fValue = 3.00f * 1.0f; break;
			case eOBJECT_TYPE.BANANA_TREE:
				SoundHandler.Instance.PlayHitWood()	;
				sScoringValue = "Banana Tree " ; 
				fValue = 5.00f * 1.0f; break;
			case eOBJECT_TYPE.CHARACTER:
				SoundHandler.Instance.PlayCharclip()	;
				sScoringValue = "Character" ; 
				fValue = 20.0f * 1.0f ; break;
			case eOBJECT_TYPE.FENCE:
				SoundHandler.Instance.PlayHitTRafficLight()	;
				sScoringValue = "Fence " ;
				fValue = 2.00f * 1.0f; 
				break;
			case eOBJECT_TYPE.CABBAGE:
				SoundHandler.Instance.PlayHitSteel()	;
				sScoringValue = "Cabbage " ; 
				fValue = 1.0f * 1.0f; break;
			case eOBJECT_TYPE.PUMPKIN:
				SoundHandler.Instance.PlayHitSteel()	;
				sScoringValue = "Pumpkin " ; 
				fValue = 1.0f * 1.0f; break;
			case eOBJECT_TYPE.GRAPES:
				SoundHandler.Instance.PlayHitSteel()	;
				sScoringValue = "Grapes " ; 
				fValue = 2.00f * 1.0f; break;
			case eOBJECT_TYPE.REDFLOWER:
				SoundHandler.Instance.PlayHitSteel()	;
				sScoringValue = "Flower " ; 
				fValue = 4.00f * 1.0f; break;
			case eOBJECT_TYPE.SUNFLOWER:
				SoundHandler.Instance.PlayHitSteel()	;
				sScoringValue = "Sun Flower " ; 
				fValue = 1.00f * 1.0f; break;
			case eOBJECT_TYPE.WOOD:
				SoundHandler.Instance.PlayHitWood()	;
				sScoringValue = "Wood Bunch " ; 
				fValue = 2.00f * 1.0f; break;
			case eOBJECT_TYPE.BARREL:
				SoundHandler.Instance.PlayHitWood()	;
				sScoringValue = "Barrel " ; 
				fValue = 1.0f * 1.0f; break;
			case eOBJECT_TYPE.FRUIT_SHOP:
				SoundHandler.Instance.PlayHitBox()	;
				sScoringValue = "Fruit Shop " ;
				fValue = 5.00f * 1.0f;
				
				// Fruit shop hits count toward achievement 4 while it is locked.
				if(GlobalVariables.mGamePlayMode == eGAMEPLAY_MODE.ACHIEVEMENT)
				{
					if(PlayerPrefs.GetInt(GlobalVariables.g_sAchievementBool + "4") == 0 )
					{
						int tempVol = PlayerPrefs.GetInt(GlobalVariables.g_sAchievementCurVal + "4") ;
						tempVol++;
						PlayerPrefs.SetInt(GlobalVariables.g_sAchievementCurVal + "4",tempVol) ;
					}
					
				}
				
				break;
			
			case eOBJECT_TYPE.POT:
				SoundHandler.Instance.PlayHitSteel()	;
				sScoringValue = "Pot " ;
				fValue = 2.00f * 1.0f;
				break;

			case eOBJECT_TYPE.WOODEN_BUCKET:
			case eOBJECT_TYPE.WOODEN_BOX_1:
			case eOBJECT_TYPE.WOODEN_BOX_2:
			case eOBJECT_TYPE.WOODEN_BOX_3:
				SoundHandler.Instance.PlayHitTRafficLight()	;
				sScoringValue = "Wooden Box " ;
				fValue = 1.00f * 1.0f; 

				// The bucket shares the box sound and score but is excluded from the achievement 5
				// count.
				if(GlobalVariables.mGamePlayMode == eGAMEPLAY_MODE.ACHIEVEMENT 
				   	&& mObjectType != eOBJECT_TYPE.WOODEN_BUCKET)
				{
					if(PlayerPrefs.GetInt(GlobalVariables.g_sAchievementBool + "5") == 0 )
					{
						int tempVol = PlayerPrefs.GetInt(GlobalVariables.g_sAchievementCurVal + "5") ;
						tempVol++;
						PlayerPrefs.SetInt(GlobalVariables.g_sAchievementCurVal + "5",tempVol) ;
					}
					
				}
				break;

			case eOBJECT_TYPE.CITY_BARRICADE:
				SoundHandler.Instance.PlayHitWood()	;
				sScoringValue = "Barricade " ; 
				fValue = 1.00f * 1.0f; break;

			case eOBJECT_TYPE.CITY_BICYCLE:
				SoundHandler.Instance.PlayHitSteel()	;
				sScoringValue = "BiCycle " ; 
				fValue = 5.00f * 1.0f; break;

			case eOBJECT_TYPE.CITY_DUSTBIN:
				SoundHandler.Instance.PlayHitBox()	;
				sScoringValue = "DustBin " ; 
				fValue = 2.0f * 1.0f; break;

			case eOBJECT_TYPE.CITY_FIREHYDRANT:
				SoundHandler.Instance.PlayHitBox()	;
				sScoringValue = "Fire Hydrant " ; 
				fValue = 1.0f * 1.0f ; break;

			case eOBJECT_TYPE.CITY_GARBBAGEBAG:
				SoundHandler.Instance.PlayHitWood()	;
				sScoringValue = "Bag " ; 
				fValue = 1.0f * 1.0f; break;
			case eOBJECT_TYPE.CITY_GARBBAGECOLLECTOR:
				SoundHandler.Instance.PlayHitBox()	;
				sScoringValue = "Garbbage Collector " ; 
				fValue = 2.0f * 1.0f; break;
			case eOBJECT_TYPE.CITY_MAILBOX:
				SoundHandler.Instance.PlayHitBox()	;
				sScoringValue = "Mail Box " ; 
				fValue = 3.0f * 1.0f; break;
			case eOBJECT_TYPE.CITY_PAPERBOX:
				SoundHandler.Instance.PlayHitBox()	;
				sScoringValue = "Papaer Box " ; 
				fValue = 1.00f * 1.0f; break;
			case eOBJECT_TYPE.CITY_PATHBLOCKER:
				SoundHandler.Instance.PlayHitBox()	;
				sScoringValue = "Path Blocker " ; 
				fValue = 1.0f * 1.0f; break;
			case eOBJECT_TYPE.CITY_STREETLAMP:
				SoundHandler.Instance.PlayHitSteel();
				sScoringValue = "StreetLight " ; 
				fValue = 1.0f * 1.0f; break;
			case eOBJECT_TYPE.CITY_WOODENCARTE:
				SoundHandler.Instance.PlayHitWood();
				sScoringValue = "Wooden Box " ; 
				fValue = 2.00f * 1.0f; break;
			case eOBJECT_TYPE.CITY_TRAFFICLIGHT:
				sScoringValue = "Traffic Light " ; 
				fValue = 2.0f * 1.0f
				;SoundHandler.Instance.PlayHitTRafficLight();


				// Traffic light hits count toward achievement 7 while it is locked.
				if(GlobalVariables.mGamePlayMode == eGAMEPLAY_MODE.ACHIEVEMENT)
				{
					if(PlayerPrefs.GetInt(GlobalVariables.g_sAchievementBool + "7") == 0 )
					{
						int tempVol = PlayerPrefs.GetInt(GlobalVariables.g_sAchievementCurVal + "7") ;
						tempVol++;
						PlayerPrefs.SetInt(GlobalVariables.g_sAchievementCurVal + "7",tempVol) ;
					}
					
				}
				break;
			case eOBJECT_TYPE.CITY_STREETSIGN_1:
			case eOBJECT_TYPE.CITY_STREETSIGN_2:
			case eOBJECT_TYPE.CITY_STREETSIGN_3:
			case eOBJECT_TYPE.CITY_STREETSIGN_4:
			case eOBJECT_TYPE.CITY_STREETSIGN_5:
			case eOBJECT_TYPE.CITY_STREETSIGN_6:
			case eOBJECT_TYPE.CITY_STREETSIGN_7:
			case eOBJECT_TYPE.CITY_STREETSIGN_8:
			case eOBJECT_TYPE.CITY_STREETSIGN_9:
			case eOBJECT_TYPE.CITY_STREETSIGN_10:
			case eOBJECT_TYPE.CITY_STREETSIGN_11:
			case eOBJECT_TYPE.CITY_STREETSIGN_12:
			case eOBJECT_TYPE.CITY_STREETSIGN_13:
			case eOBJECT_TYPE.CITY_STREETSIGN_14:
				sScoringValue = "Sign Board " ; 
				fValue = 1.0f * 1.0f;
				SoundHandler.Instance.PlayHitSteel();

				// Any of the fourteen street sign types counts toward achievement 10 while it is
				// locked.
				if(GlobalVariables.mGamePlayMode == eGAMEPLAY_MODE.ACHIEVEMENT)
				{
					if(PlayerPrefs.GetInt(GlobalVariables.g_sAchievementBool + "10") == 0 )
					{
						int tempVol = PlayerPrefs.GetInt(GlobalVariables.g_sAchievementCurVal + "10") ;
						tempVol++;
						PlayerPrefs.SetInt(GlobalVariables.g_sAchievementCurVal + "10",tempVol) ;
					}
					
				}
			break;
			default:
				break;
			}
			

		// A whole float turns into text without decimals, so 5.0 becomes "+5".
		sScoringValue = "+" + fValue ; 
			
		// The cast truncates, but every value in the switch is a whole number, so nothing is lost.
		m_iCurrentScore	+=  (int)(fValue) ;

		
		m_iTotalScore += (int)fValue	;
		Debug.Log("ICScore" + m_iCurrentScore);
		PlayerPrefs.SetInt(GlobalVariables.g_sTotalPointsScored , m_iTotalScore) ;
		PlayerPrefs.SetInt(GlobalVariables.g_sCurrentScore 	,	m_iCurrentScore	) ;
		// While locked, achievements 1 and 2 both mirror this run's score rather than adding to
		// it.
		if(GlobalVariables.mGamePlayMode == eGAMEPLAY_MODE.ACHIEVEMENT)
		{
			if(PlayerPrefs.GetInt(GlobalVariables.g_sAchievementBool + "1") == 0 )
			{
				PlayerPrefs.SetInt(GlobalVariables.g_sAchievementCurVal + "1", m_iCurrentScore) ;
			}
		}

		if(GlobalVariables.mGamePlayMode == eGAMEPLAY_MODE.ACHIEVEMENT)
		{
			if(PlayerPrefs.GetInt(GlobalVariables.g_sAchievementBool + "2") == 0 )
			{
				PlayerPrefs.SetInt(GlobalVariables.g_sAchievementCurVal + "2", m_iCurrentScore) ;
			}
		}
		return sScoringValue;
	}

	/// <summary>
	/// A car hit scores 25 and counts toward achievement 8; a non-car hit scores 0 but counts
	/// toward achievement 9. The score and PlayerPrefs steps that follow match
	/// getScoringValueBasedOnObjHit.
	/// </summary>
	public void ScoringForCarAndHumanHit(bool isCar)
	{
		int iValue = 0 ;
		int tempVol = 0 ;
		if(isCar)
		{
			iValue = 25 ;

			if(GlobalVariables.mGamePlayMode == eGAMEPLAY_MODE.ACHIEVEMENT)
			{
				if(PlayerPrefs.GetInt(GlobalVariables.g_sAchievementBool + "8") == 0 )
				{
					tempVol = PlayerPrefs.GetInt(GlobalVariables.g_sAchievementCurVal + "8") ;
					tempVol++;
					PlayerPrefs.SetInt(GlobalVariables.g_sAchievementCurVal + "8",tempVol) ;
				}
				
			}
		}
		else
		{
			if(GlobalVariables.mGamePlayMode == eGAMEPLAY_MODE.ACHIEVEMENT)
			{
				if(PlayerPrefs.GetInt(GlobalVariables.g_sAchievementBool + "9") == 0 )
				{
					tempVol = PlayerPrefs.GetInt(GlobalVariables.g_sAchievementCurVal + "9") ;
					tempVol++;
					PlayerPrefs.SetInt(GlobalVariables.g_sAchievementCurVal + "9",tempVol) ;
				}
				
			}
		}

		m_iCurrentScore	+=  iValue ;
		m_iTotalScore += iValue	;
		PlayerPrefs.SetInt(GlobalVariables.g_sTotalPointsScored , m_iTotalScore) ;
		PlayerPrefs.SetInt(GlobalVariables.g_sCurrentScore 	,	m_iCurrentScore	) ;

		if(GlobalVariables.mGamePlayMode == eGAMEPLAY_MODE.ACHIEVEMENT)
		{
			if(PlayerPrefs.GetInt(GlobalVariables.g_sAchievementBool + "1") == 0 )
			{
				PlayerPrefs.SetInt(GlobalVariables.g_sAchievementCurVal + "1", m_iCurrentScore) ;
			}
		}

		if(GlobalVariables.mGamePlayMode == eGAMEPLAY_MODE.ACHIEVEMENT)
		{
			if(PlayerPrefs.GetInt(GlobalVariables.g_sAchievementBool + "2") == 0 )
			{
				PlayerPrefs.SetInt(GlobalVariables.g_sAchievementCurVal + "2", m_iCurrentScore) ;
			}
		}
	}

	/// <summary>
	/// Scores 20 per goat collision and shares achievement 9's counter with non-car hits in
	/// ScoringForCarAndHumanHit.
	/// </summary>
	public void ScoringForGoatCollsion()
	{
		int iValue ;
		int tempVol;
		iValue = 20 ;
		if(GlobalVariables.mGamePlayMode == eGAMEPLAY_MODE.ACHIEVEMENT)
		{
			if(PlayerPrefs.GetInt(GlobalVariables.g_sAchievementBool + "9") == 0 )
			{
				tempVol = PlayerPrefs.GetInt(GlobalVariables.g_sAchievementCurVal + "9") ;
				tempVol++;
				PlayerPrefs.SetInt(GlobalVariables.g_sAchievementCurVal + "9",tempVol) ;
			}
			
		}

		m_iCurrentScore	+=  iValue ;
		m_iTotalScore += iValue	;
		PlayerPrefs.SetInt(GlobalVariables.g_sTotalPointsScored , m_iTotalScore) ;
		PlayerPrefs.SetInt(GlobalVariables.g_sCurrentScore 	,	m_iCurrentScore	) ;
		
		if(GlobalVariables.mGamePlayMode == eGAMEPLAY_MODE.ACHIEVEMENT)
		{
			if(PlayerPrefs.GetInt(GlobalVariables.g_sAchievementBool + "1") == 0 )
			{
				PlayerPrefs.SetInt(GlobalVariables.g_sAchievementCurVal + "1", m_iCurrentScore) ;
			}
		}

		if(GlobalVariables.mGamePlayMode == eGAMEPLAY_MODE.ACHIEVEMENT)
		{
			if(PlayerPrefs.GetInt(GlobalVariables.g_sAchievementBool + "2") == 0 )
			{
				PlayerPrefs.SetInt(GlobalVariables.g_sAchievementCurVal + "2", m_iCurrentScore) ;
			}
		}
	}

	/// <summary>
	/// Runs from LateUpdate every frame in ACHIEVEMENT PlayState. Each locked achievement whose
	/// stored current value reaches its stored target gets its flag set to 1 before the unlock
	/// animation, so each is shown only once. A target that was never stored reads as 0, which any
	/// count meets.
	/// </summary>
	private void checkForAchievementsComplete()
	{
		if(AchievementsHandler.Instance == null)
		{
			return;
		}
		else
		{
			for(int icount = 1 ; icount <= m_iTotalAchievements ; icount ++ )
			{
				string sAchievementBoolKey = GlobalVariables.g_sAchievementBool + icount ;
				
				if(PlayerPrefs.GetInt(sAchievementBoolKey) == 0) //If Achievement is not Unlocked
				{
					string sAchievementCurValKey = GlobalVariables.g_sAchievementCurVal + icount ;
					
					int iTragetValue = PlayerPrefs.GetInt(GlobalVariables.g_sAchievementTarget + icount ) ;
					int iCurrValue = PlayerPrefs.GetInt(sAchievementCurValKey) ;
					
					if(iTragetValue <= iCurrValue)
					{
						PlayerPrefs.SetInt(sAchievementBoolKey , 1 );
						ShowAchievementUnlock(icount) ;
					}

					
				}
			}
		}
	}
	
	/// <summary>
	/// Returns only when both handlers are missing; otherwise the unlocked index goes to the
	/// animation script.
	/// </summary>
	private void ShowAchievementUnlock(int achievemntUnlockedVal)
	{
		if(AchievementsHandler.Instance == null && AchievementAnimationScript.Instance == null)
		{
			return;
		}
		AchievementAnimationScript.Instance.StartAnimationForAchievements(achievemntUnlockedVal);
	}
	
	/// <summary>
	/// The score text is refreshed every frame, as well as on each hit in onObjectCollided.
	/// </summary>
	void LateUpdate()
	{
			if(GameScoreDisplay )
			{
				GameScoreDisplay.guiText.text = m_iCurrentScore.ToString();
			}
		
		// The ease runs only once RotateCameraOnCarSelect has lowered the time scale. Each frame
		// the field of view rises 0.5 toward 60, and after the hold the time scale rises 0.02 per
		// frame, so from 0.75 it takes about 13 frames to reach 1. Then the values snap to exactly
		// 60 and 1 and play resumes.
		if(mGameState == eGAME_STATE.CameraChangeState && Time.timeScale < 1)
		{
			if(Camera.main.fieldOfView <60)
			{
				Camera.main.fieldOfView +=0.5f;
			}
			
			if(mf_TimerForDelay < mf_TargetTimer)
			{
				mf_TimerForDelay +=0.05f;
			}
			else
			{
				Time.timeScale += 0.02f;
			}
			if(Time.timeScale >= 1.00f)
			{
				Camera.main.fieldOfView = 60.0f ;
				mf_TimerForDelay = 0.0f;
				Time.timeScale = 1.0f ;
				mGameState = eGAME_STATE.PlayState ;
			}
		}
		
		if(GlobalVariables.mGamePlayMode == eGAMEPLAY_MODE.ACHIEVEMENT 
		   && mGameState == eGAME_STATE.PlayState)
		{
			// Runs after the ease above, so no achievement unlocks during the camera change.
			checkForAchievementsComplete();
		}
	}
	
	/// <summary>
	/// Follow camera whose distance and height ChangeCamera overwrites for each preset.
	/// </summary>
	[SerializeField]
	private SmooothCamera CameraObjScript;

	private GameObject cameraLookAt ;
	
	/// <summary>
	/// Looks up CamLookAt on every call. Preset 1 follows at 3.0 by 1.5, or 4.5 by 1.5 in the car;
	/// preset 2 sits close at 0.65 by 0.2, or 1.2 by 0.5 in the car; preset 3 uses 5.0 by 1.25 with
	/// the look-at turned -10 degrees. Only Car is checked, so the bike gets the on-foot values,
	/// and the result depends on mGameContoller at the time of the call.
	/// </summary>
	void ChangeCamera()
	{
		
		cameraLookAt = GameObject.Find("CamLookAt");
		switch(mi_CameraID)
		{
		case 1:
				CameraObjScript.distance = 3.0f; 
				CameraObjScript.height	 = 1.5f ;
			
				cameraLookAt.transform.localEulerAngles = Vector3.zero;

				if(mGameContoller == eGAME_CONTROLLER.Car)
				{
					CameraObjScript.distance = 4.5f; 
					CameraObjScript.height	 = 1.5f ;
					
					cameraLookAt.transform.localEulerAngles = Vector3.zero;
				}
			break;
		case 2:
				CameraObjScript.distance = 0.65f; 
				CameraObjScript.height	 = 0.2f ;
			
				cameraLookAt.transform.localEulerAngles = Vector3.zero;

				if(mGameContoller == eGAME_CONTROLLER.Car)
				{
					CameraObjScript.distance = 1.2f; 
					CameraObjScript.height	 = 0.5f ;
					
					cameraLookAt.transform.localEulerAngles = Vector3.zero;
				}
			break;
		case 3:
			
			CameraObjScript.distance = 5.0f; 
			CameraObjScript.height	 = 1.25f ;

			cameraLookAt.transform.localEulerAngles = new Vector3(0,-10,0);
			break;
		}
		
	}
	
	/// <summary>
	/// WaitForSeconds uses scaled time. After the delay the controller switches and the changing
	/// flag clears, which lets checkForEnablingCarButton show the dismount button. The goat is
	/// parented to the vehicle, and the slow motion and camera preset follow 0.8 seconds later.
	/// </summary>
	IEnumerator EnableParticleForCarEnabling(float delaytime , eGAME_CONTROLLER controllerState)
	{
		yield return new WaitForSeconds(delaytime) ;
		mGameContoller = controllerState;
		_bChangingContoller = false ;

		mg_GoatShadow = GameObject.Find("Goat_Shadow");
		if(mg_GoatShadow)
		{
			mg_GoatShadow.SetActive(false);
		}

		// Blocks all buttons from now until LateUpdate finishes the ease; the ease itself waits
		// for the time scale drop in RotateCameraOnCarSelect.
		mGameState = eGAME_STATE.CameraChangeState ;	
		if(mGameContoller == eGAME_CONTROLLER.Car)
		{
			CharacterController.Instance.transform.parent = mg_Car.transform ;
			mg_Car.GetComponent<ObjectRotationScript>().RotateCarForAnimation();
		}
		else if(mGameContoller == eGAME_CONTROLLER.Bike)
		{
			CharacterController.Instance.transform.parent = mg_Bike.transform ;
			mg_Bike.GetComponent<ObjectRotationScript>().RotateCarForAnimation();
		}
		CarUserControl.Instance.SetRigidBodyForCar(false);
		CharacterController.Instance.EnableCarDrivingAnimation() ;
		Invoke("InvokeCarEnablingAnimationAfterDelay",0.8f);
	}
	
	/// <summary>
	/// Lowers the time scale first, then applies the camera preset for the vehicle now set in
	/// mGameContoller.
	/// </summary>
	private void InvokeCarEnablingAnimationAfterDelay()
	{
		RotateCameraOnCarSelect();
		ChangeCamera();
	}
	
}
