/*
 * Runs the main menu as a tap-driven state machine built on GUITexture buttons. Update sends each
 * new touch or click to InputHandler. A hit records a key string in _sbuttonClicked and starts a
 * ButtonScalingAnimation on that button. ButtonClickAnimationComplete and the public page
 * callbacks later switch on that same string to turn the camera, run exit animations and activate
 * the next page. mCurrentPage records which page is active, so taps that miss every button can
 * either skip the intro or start the level.
 */
using UnityEngine;
public class GoatMenuHandler : MonoBehaviour {
	/// <summary>
	/// Tapping unlockalllevels starts a purchase, but only while it is enabled. It is switched on
	/// when the play button closes the menu page and off when a theme button is tapped.
	/// </summary>
	public GUITexture unlockalllevels, unlockallgoats;
	public GUITexture lockimg;
	/// <summary>
	/// Assigned in Start, so until the first Start runs it keeps its default of null.
	/// </summary>
	public static GoatMenuHandler Instance;

	/// <summary>
	/// Decides what a tap that hits no button does: on GoatSelection it can load the level, and on
	/// Menu it can skip the intro.
	/// </summary>
	public eCURRENTPAGE mCurrentPage;

	[SerializeField]
	GameObject mg_MenuPagePos;

	[SerializeField]
	GameObject mg_MenuPage_PlayButton, mg_MenuPage_StoreButton, mg_MenuPage_SettingsButton, mg_MenuPage_MoreGames, 
				mg_MenuPage_CharacterSelectionButton;

	[SerializeField]
	GameObject mg_GoatName;
	[SerializeField]
	Texture[] mArr_GoatNameTexture;

	[SerializeField]
	GameObject mg_NextButton, mg_PrevButton;

	[SerializeField]
	GameObject mg_CharacterSelection_BackButton;

	[SerializeField]
	GameObject mg_VillageThemeButton, mg_CityThemeButton, mg_ThemeBackButton;

	[SerializeField]
	GameObject mg_FreeRoamButton, mg_TimeTrailButton, mg_ModeSelectionCloseButton;

	[SerializeField]
	GameObject mg_StoreCloseButton, mg_StoreMoregames;

	[SerializeField]
	GameObject mg_SettingsCloseButton, mg_SettingsMoreGames, mg_SettingsPromo;

	[Space (50)]
	[SerializeField]
	GameObject mg_MenuButtonsHandler;

	[SerializeField]
	GameObject mg_GoatSelectionHandler;
	[SerializeField]
	GameObject mg_ThemeSelectionHandler;
	[SerializeField]
	GameObject mg_ModeSeletionHandler;

	[SerializeField]
	GameObject mg_StorePageHandler;
	[SerializeField]
	GameObject mg_SetitngsPageHandler;

	/// <summary>
	/// Stays true for the first five seconds after Start. While it is true, one tap in the middle
	/// of the menu can cut the intro camera tween short.
	/// </summary>
	bool IsStartAniamtion = true;



	/// <summary>
	/// Stores the key of the most recently tapped button. Several later callbacks switch on it, so
	/// each key string must exactly match the case labels further down.
	/// </summary>
	string _sbuttonClicked = string.Empty;

	[SerializeField]
	int mi_TotalCoins;

	/// <summary>
	/// The goat index counts from 1. SetSelectedGoatId keeps it between 1 and
	/// GlobalVariables.g_iTotalGoatCharacters.
	/// </summary>
	public int mi_SelectedGoatID = 1;

	void Start () {
		Instance = this;
		// Calls disableStartAniamtion by name after five seconds, so renaming that method stops
		// the timeout.
		Invoke ("disableStartAniamtion", 5);
	}

	void disableStartAniamtion(){
		IsStartAniamtion = false;
	}

	// Update is called once per frame
	void Update () {
		// Only the first touch counts, and only on the frame it begins. Mouse clicks are checked
		// only when no finger is down, so one tap is never handled twice.
		if (Input.touchCount > 0) {
			Touch touch = Input.touches [0];
			if (touch.phase == TouchPhase.Began) {
				InputHandler (touch.position);
			}
		} else if (Input.GetMouseButtonDown (0)) {
			InputHandler (Input.mousePosition);
		}
	}

	/// <summary>
	/// Both touch and mouse positions are in pixels from the bottom-left, matching GetScreenRect.
	/// The first five button checks are separate ifs. From the more-games button onward the checks
	/// form one else-if chain that ends in the off-button handling, so overlapping rects in that
	/// chain resolve to the first match.
	/// </summary>
	void InputHandler(Vector3 pos){
		// SetSelectedGoatId raises this flag, and taps are ignored until it is lowered again.
		if (GlobalVariables.g_bIsAnimationAvaliable)
			return;
		// Starts a purchase of the fourth entry of allSkus.
		if (unlockalllevels.guiTexture.GetScreenRect ().Contains (pos) && unlockalllevels.guiTexture.enabled) {
			Debug.Log ("All levels");
			GoogleIAB.purchaseProduct(DaldaLorInApps.Instance.allSkus[3]);
		}
		if (unlockallgoats.guiTexture.GetScreenRect ().Contains (pos)) {
			Debug.Log ("All goats");
		}
		// Only the play button measures its rect against Camera.main; the others call
		// GetScreenRect without a camera.
		if (mg_MenuPage_PlayButton.guiTexture.GetScreenRect (Camera.main).Contains (pos)) {
			SoundHandler.Instance.PlayButtonClick ();
			_sbuttonClicked = "MenuPagePlayButton";
			// Adds the animation component the first time the button is used and reuses it after
			// that. Passing this.gameObject tells the animation which object owns the click.
			if (!mg_MenuPage_PlayButton.GetComponent<ButtonScalingAnimation> ()) {
				mg_MenuPage_PlayButton.AddComponent<ButtonScalingAnimation> ();
			}
			mg_MenuPage_PlayButton.GetComponent<ButtonScalingAnimation> ().OnButtonClick (this.gameObject);
		}
		if (mg_MenuPage_SettingsButton.guiTexture.GetScreenRect ().Contains (pos)) {
			SoundHandler.Instance.PlayButtonClick ();
			_sbuttonClicked = "SettingsButton";
			if (!mg_MenuPage_SettingsButton.GetComponent<ButtonScalingAnimation> ()) {
				mg_MenuPage_SettingsButton.AddComponent<ButtonScalingAnimation> ();
			}
			mg_MenuPage_SettingsButton.GetComponent<ButtonScalingAnimation> ().OnButtonClick (this.gameObject);
		}
		if (mg_MenuPage_StoreButton.guiTexture.GetScreenRect ().Contains (pos)) {
			SoundHandler.Instance.PlayButtonClick ();
			_sbuttonClicked = "StoreButton";
			if (!mg_MenuPage_StoreButton.GetComponent<ButtonScalingAnimation> ()) {
				mg_MenuPage_StoreButton.AddComponent<ButtonScalingAnimation> ();
			}
			mg_MenuPage_StoreButton.GetComponent<ButtonScalingAnimation> ().OnButtonClick (this.gameObject);
		}
		if (mg_MenuPage_CharacterSelectionButton.guiTexture.GetScreenRect ().Contains (pos)) {
			SoundHandler.Instance.PlayButtonClick ();
			_sbuttonClicked = "CharacterSelectionButton";
			if (!mg_MenuPage_CharacterSelectionButton.GetComponent<ButtonScalingAnimation> ()) {
				mg_MenuPage_CharacterSelectionButton.AddComponent<ButtonScalingAnimation> ();
			}
			mg_MenuPage_CharacterSelectionButton.GetComponent<ButtonScalingAnimation> ().OnButtonClick (this.gameObject);
			unlockallgoats.guiTexture.enabled = false;
		}
		if (mg_MenuPage_MoreGames.guiTexture.GetScreenRect ().Contains (pos)) {
			Debug.Log ("MG");
			SoundHandler.Instance.PlayButtonClick ();
			MoreGames ();
			Application.OpenURL ("market://search?q=pub:Sample Studio");
		}
		else if (mg_PrevButton.guiTexture.GetScreenRect ().Contains (pos)) {
			SoundHandler.Instance.PlayButtonClick ();
			_sbuttonClicked = "MoveToPrevGoat";
			if (!mg_PrevButton.GetComponent<ButtonScalingAnimation> ()) {
				mg_PrevButton.AddComponent<ButtonScalingAnimation> ();
			}
			mg_PrevButton.GetComponent<ButtonScalingAnimation> ().OnButtonClick (this.gameObject);
		}else if (mg_NextButton.guiTexture.GetScreenRect ().Contains (pos)) {
			SoundHandler.Instance.PlayButtonClick ();
			_sbuttonClicked = "MoveToNextGoat";
			if (!mg_NextButton.GetComponent<ButtonScalingAnimation> ()) {
				mg_NextButton.AddComponent<ButtonScalingAnimation> ();
			}
			mg_NextButton.GetComponent<ButtonScalingAnimation> ().OnButtonClick (this.gameObject);
		}
		else if (mg_CharacterSelection_BackButton.guiTexture.GetScreenRect ().Contains (pos)) {
			Debug.Log ("Prev goat");
			unlockallgoats.guiTexture.enabled = false;
			SoundHandler.Instance.PlayButtonClick ();
			_sbuttonClicked = "GoatSelectionBackBtn";
			if (!mg_CharacterSelection_BackButton.GetComponent<ButtonScalingAnimation> ()) {
				mg_CharacterSelection_BackButton.AddComponent<ButtonScalingAnimation> ();
			}
			mg_CharacterSelection_BackButton.GetComponent<ButtonScalingAnimation> ().OnButtonClick (this.gameObject);
		}else if (mg_VillageThemeButton.guiTexture.GetScreenRect ().Contains (pos)) {
			Debug.Log ("Village");
			unlockalllevels.guiTexture.enabled = false;
			SoundHandler.Instance.PlayButtonClick ();
			_sbuttonClicked = "VillageThemeButton";
			if (!mg_VillageThemeButton.GetComponent<ButtonScalingAnimation> ()) {
				mg_VillageThemeButton.AddComponent<ButtonScalingAnimation> ();
			}
			mg_VillageThemeButton.GetComponent<ButtonScalingAnimation> ().OnButtonClick (this.gameObject);
		}else if (mg_CityThemeButton.guiTexture.GetScreenRect ().Contains (pos)) {
			Debug.Log ("City");
			unlockalllevels.guiTexture.enabled = false;
			SoundHandler.Instance.PlayButtonClick ();
			_sbuttonClicked = "CityThemeButton";
			if (!mg_CityThemeButton.GetComponent<ButtonScalingAnimation> ()) {
				mg_CityThemeButton.AddComponent<ButtonScalingAnimation> ();
			}
			mg_CityThemeButton.GetComponent<ButtonScalingAnimation> ().OnButtonClick (this.gameObject);
		}else if (mg_ThemeBackButton.guiTexture.GetScreenRect ().Contains (pos)) {
			Debug.Log ("bck");
			unlockalllevels.guiTexture.enabled = false;
			SoundHandler.Instance.PlayButtonClick ();
			_sbuttonClicked = "ThemeSelectionBackButton";
			if (!mg_ThemeBackButton.GetComponent<ButtonScalingAnimation> ()) {
				mg_ThemeBackButton.AddComponent<ButtonScalingAnimation> ();
			}
			mg_ThemeBackButton.GetComponent<ButtonScalingAnimation> ().OnButtonClick (this.gameObject);
		}else if (PlayerPrefs.GetInt (GlobalVariables.g_sTotalPointsScored) >= 5000 && lockimg.gameObject.activeSelf) {
			lockimg.gameObject.SetActive (false);
		}
			else if (mg_FreeRoamButton.guiTexture.GetScreenRect ().Contains (pos)) {
			Debug.Log ("Freeroam");
			// Each free-roam tap spends 5000 points. For example, 7200 becomes 2200, and a second
			// tap then does nothing because 2200 is below 5000. Below the threshold the tap gives
			// no sound and no animation.
			if(PlayerPrefs.GetInt (GlobalVariables.g_sTotalPointsScored)>= 5000){
				var v=	PlayerPrefs.GetInt (GlobalVariables.g_sTotalPointsScored);
				v=v - 5000;
				PlayerPrefs.SetInt (GlobalVariables.g_sTotalPointsScored,v);
				print ("123");
				// The ad method only prints, so this delayed call has no visible effect.
				Invoke ("ad", 1.5f);
				unlockallgoats.guiTexture.enabled=true;
				SoundHandler.Instance.PlayButtonClick ();
				_sbuttonClicked = "Free_RoamButton";
				if (!mg_FreeRoamButton.GetComponent<ButtonScalingAnimation> ()) {
					mg_FreeRoamButton.AddComponent<ButtonScalingAnimation> ();
				}
				mg_FreeRoamButton.GetComponent<ButtonScalingAnimation> ().OnButtonClick (this.gameObject);
				// Counts mode choices, showing the alert on every third one and then resetting the
				// count to 0.
				NativeAlertExample.levelshowtimes++;
				if (NativeAlertExample.levelshowtimes >= 3) {
					NativeAlertExample.ShowAlert1 ();
					NativeAlertExample.levelshowtimes = 0;
				}
			
			}
		} else if (mg_TimeTrailButton.guiTexture.GetScreenRect ().Contains (pos)) {
			Debug.Log ("Timetrail");
			Invoke ("ad", 1.5f);
			SoundHandler.Instance.PlayButtonClick ();
			_sbuttonClicked = "Time_TrialButton";
			if (!mg_TimeTrailButton.GetComponent<ButtonScalingAnimation> ()) {
				mg_TimeTrailButton.AddComponent<ButtonScalingAnimation> ();
			}
			mg_TimeTrailButton.GetComponent<ButtonScalingAnimation> ().OnButtonClick (this.gameObject);
			unlockallgoats.guiTexture.enabled=true;
			NativeAlertExample.levelshowtimes++;
			if (NativeAlertExample.levelshowtimes >= 3) {
				NativeAlertExample.ShowAlert1 ();
				NativeAlertExample.levelshowtimes = 0;
			}
		} else if (mg_ModeSelectionCloseButton.guiTexture.GetScreenRect ().Contains (pos)) {
			Debug.Log ("closebtn");
			SoundHandler.Instance.PlayButtonClick ();
			_sbuttonClicked = "ModeCloseButton";
			if (!mg_ModeSelectionCloseButton.GetComponent<ButtonScalingAnimation> ()) {
				mg_ModeSelectionCloseButton.AddComponent<ButtonScalingAnimation> ();
			}
			mg_ModeSelectionCloseButton.GetComponent<ButtonScalingAnimation> ().OnButtonClick (this.gameObject);
			unlockallgoats.guiTexture.enabled=false;
		} else if (mg_StoreCloseButton.guiTexture.GetScreenRect ().Contains (pos)) {
			SoundHandler.Instance.PlayButtonClick ();
			_sbuttonClicked = "StorePageClsoe";
			if (!mg_StoreCloseButton.GetComponent<ButtonScalingAnimation> ()) {
				mg_StoreCloseButton.AddComponent<ButtonScalingAnimation> ();
			}
			mg_StoreCloseButton.GetComponent<ButtonScalingAnimation> ().OnButtonClick (this.gameObject);
		} else if (mg_StoreMoregames.guiTexture.GetScreenRect ().Contains (pos)) {
			SoundHandler.Instance.PlayButtonClick ();
			MoreGames ();
		} else if (mg_SettingsCloseButton.guiTexture.GetScreenRect ().Contains (pos)) {
			SoundHandler.Instance.PlayButtonClick ();
			_sbuttonClicked = "SettingsPageClose";
			if (!mg_SettingsCloseButton.GetComponent<ButtonScalingAnimation> ()) {
				mg_SettingsCloseButton.AddComponent<ButtonScalingAnimation> ();
			}
			mg_SettingsCloseButton.GetComponent<ButtonScalingAnimation> ().OnButtonClick (this.gameObject);
		} else if (mg_SettingsMoreGames.guiTexture.GetScreenRect ().Contains (pos)) {
			SoundHandler.Instance.PlayButtonClick ();
			MoreGames ();
		} else if (mg_SettingsPromo.guiTexture.GetScreenRect ().Contains (pos)) {
		
		}else {
			// Each page accepts taps only inside a central box whose edges are fractions of the
			// screen size. On 1920x1080, GoatSelection accepts x from 384 to 1280 and y from 180
			// to 864. Menu accepts x from 240 to 1536 and y from 135 to 864. Screen.width / 5 and
			// Screen.width / 8 use integer division.
			if (mCurrentPage == eCURRENTPAGE.GoatSelection) {
				SoundHandler.Instance.PlayButtonClick ();
				if (pos.x > Screen.width / 5 && pos.x < Screen.width / 1.5f && pos.y > Screen.height / 6 && pos.y < Screen.height / 1.25f) {
					ChangeScene ();
				}
			} else if (mCurrentPage == eCURRENTPAGE.Menu) {
				SoundHandler.Instance.PlayButtonClick ();
				if (pos.x > Screen.width / 8 && pos.x < Screen.width / 1.25f && pos.y > Screen.height / 8 && pos.y < Screen.height / 1.25f) {
					stopItweenForMenu ();
				}
			}

		}
	}
	/// <summary>
	/// Target of the delayed Invoke calls above.
	/// </summary>
	void ad(){
		print ("lvlscl");
	}
	/// <summary>
	/// Works only during the first intro window and only once, because it clears IsStartAniamtion
	/// itself. If the camera has no iTween, the camera is not moved, but the menu buttons are still
	/// reset.
	/// </summary>
	void stopItweenForMenu(){
		if (IsStartAniamtion) {
			IsStartAniamtion = false;
			if (Camera.main.gameObject.GetComponent<iTween> ()) {
				// The tween is removed immediately, before the camera is snapped to
				// mg_MenuPagePos, so it cannot move the camera again afterwards.
				DestroyImmediate (Camera.main.gameObject.GetComponent<iTween> ());
				Camera.main.gameObject.transform.position = mg_MenuPagePos.transform.position;
				Camera.main.gameObject.transform.rotation = mg_MenuPagePos.transform.rotation;
			}
			mg_MenuButtonsHandler.GetComponent<MenuButtonsHandler> ().removeItweenAndResetWithNew ();
		}
	}
	/// <summary>
	/// Public entry point that acts on the stored button key. Forward moves turn the camera +30 on
	/// Y and back moves turn it -30, naming the page to arrive on. The exit animations of the page
	/// handlers then lead into the callbacks below.
	/// </summary>
	public void ButtonClickAnimationComplete(){
		switch(_sbuttonClicked){
		case "MenuPagePlayButton":
			MenuPageCameraScript.mInstance.rotateCameraBasedOnButtonClick (new Vector3 (0, 30, 0), eCURRENTPAGE.Theme);
			mg_MenuButtonsHandler.GetComponent<MenuButtonsHandler>().AnimateButtonAndDisable ();
			break;
		case "SettingsButton":
			MenuPageCameraScript.mInstance.rotateCameraBasedOnButtonClick (new Vector3 (0, 30, 0), eCURRENTPAGE.Settings);
			mg_MenuButtonsHandler.GetComponent<MenuButtonsHandler>().AnimateButtonAndDisable ();
			break;
		case "StoreButton":
			MenuPageCameraScript.mInstance.rotateCameraBasedOnButtonClick (new Vector3 (0, 30, 0), eCURRENTPAGE.Store);
			mg_MenuButtonsHandler.GetComponent<MenuButtonsHandler>().AnimateButtonAndDisable ();
			break;
		case "CharacterSelectionButton":
			Debug.Log ("Character Click");
			break;
		case "MoveToPrevGoat":
			// Out-of-range values such as 0 or total + 1 are clamped inside SetSelectedGoatId.
			SetSelectedGoatId(mi_SelectedGoatID - 1);
			break;	
		case "MoveToNextGoat":
			SetSelectedGoatId (mi_SelectedGoatID + 1);
			break;
		case "GoatSelectionBackBtn":
			MenuPageCameraScript.mInstance.rotateCameraBasedOnButtonClick (new Vector3 (0, -30, 0), eCURRENTPAGE.Theme);
			mg_GoatSelectionHandler.GetComponent<GoatSelectionHandler> ().ExitAnimation ();
			break;
		case "CityThemeButton":
			// The city theme is accepted only when the saved enabled-theme count has reached
			// g_iTotalThemes. Otherwise the tap only logs a message.
			if(PlayerPrefs.GetInt(GlobalVariables.g_sEnabledTheme) < GlobalVariables.g_iTotalThemes){
				Debug.Log("City Theme Not enabled");
			}
			else{
				OnThemeSelection(eGAME_THEME.City);
			}
			break;	
		case "VillageThemeButton":
			OnThemeSelection (eGAME_THEME.Village);
			break;
		case "ThemeSelectionBackButton":
			MenuPageCameraScript.mInstance.rotateCameraBasedOnButtonClick (new Vector3 (0, -30, 0), eCURRENTPAGE.Menu);
			mg_ThemeSelectionHandler.GetComponent<ThemeSelectionHandler> ().ExitAnimation ();
			break;
		case "Free_RoamButton":
			OnModeSelection (eGAMEPLAY_MODE.ACHIEVEMENT);
			break;
		case "Time_TrialButton":
			OnModeSelection (eGAMEPLAY_MODE.TIME_ATTACK);
			break;
		case "ModeCloseButton":
			MenuPageCameraScript.mInstance.rotateCameraBasedOnButtonClick (new Vector3 (0, -30, 0), eCURRENTPAGE.Theme);
			mg_ModeSeletionHandler.GetComponent<ModeSelectionHandler> ().ExitAnimation ();
			break;
		case "StorePageClsoe":
			MenuPageCameraScript.mInstance.rotateCameraBasedOnButtonClick (new Vector3 (0, -30, 0), eCURRENTPAGE.Menu);
			mg_StorePageHandler.GetComponent<StorePageHandler> ().ExitAnimation ();
			break;
		case "SettingsPageClose":
			MenuPageCameraScript.mInstance.rotateCameraBasedOnButtonClick (new Vector3 (0, -30, 0), eCURRENTPAGE.Menu);
			mg_SetitngsPageHandler.GetComponent<SettingsPageHandler> ().ExitAniamtion ();
			break;
		}
	}

	/// <summary>
	/// Saves the theme in GlobalVariables.mGameTheme, which ChangeScene reads later to choose the
	/// scene name.
	/// </summary>
	void OnThemeSelection(eGAME_THEME _theme){
		GlobalVariables.mGameTheme = _theme;
		MenuPageCameraScript.mInstance.rotateCameraBasedOnButtonClick (new Vector3 (0,30, 0), eCURRENTPAGE.Mode);
		mg_ThemeSelectionHandler.GetComponent<ThemeSelectionHandler> ().ExitAnimation ();
	}

	/// <summary>
	/// The mode is saved in GlobalVariables, and the mode page exits toward goat selection.
	/// </summary>
	void OnModeSelection(eGAMEPLAY_MODE _mode){
		MenuPageCameraScript.mInstance.rotateCameraBasedOnButtonClick (new Vector3 (0, -30, 0), eCURRENTPAGE.GoatSelection);
		GlobalVariables.mGamePlayMode = _mode;
		mg_ModeSeletionHandler.GetComponent<ModeSelectionHandler> ().ExitAnimation ();
	}

	/// <summary>
	/// The scene name is set before the lock check, so a locked goat still overwrites
	/// g_sSceneToBeLoaded. Any theme other than Village loads the city scene.
	/// </summary>
	void ChangeScene(){

		if (GlobalVariables.mGameTheme == eGAME_THEME.Village) {
			GlobalVariables.g_sSceneToBeLoaded = "Village_Theme";
		} else {
			GlobalVariables.g_sSceneToBeLoaded = "City_Theme";
		}

		// Goats above the saved enabled-goat count cannot be played. For example, with 2 enabled,
		// goat 3 returns here and nothing loads.
		if(mi_SelectedGoatID > PlayerPrefs.GetInt(GlobalVariables.g_sEnabledGoat)){
			return;
		}
		GlobalVariables.g_iCurrentGoatSelected = mi_SelectedGoatID;
		// Loads the loading scene, which reads g_sSceneToBeLoaded and g_iCurrentGoatSelected set
		// just above.
		Application.LoadLevel("LoadingScene");
	}

	public void moveToGoatSelectionPage(){

		// Setting the field to 1 first means SetSelectedGoatId(1) sees no change, so the camera
		// does not move. It still refreshes the buttons, the name texture and the buy button.
		mi_SelectedGoatID = 1;
		SetSelectedGoatId (1);
		mCurrentPage = eCURRENTPAGE.GoatSelection;
		mg_GoatSelectionHandler.SetActive (true);
	}

	/// <summary>
	/// Called once the menu buttons have gone. It opens the page that matches the stored key, and
	/// after play it also shows the unlock-all-levels button.
	/// </summary>
	public void MenuPageCloseCallBack(){
		Debug.Log ("Play");
		Debug.Log (_sbuttonClicked);
		if (_sbuttonClicked == "MenuPagePlayButton") {
			moveToThemeSelectionPage ();
			unlockalllevels.guiTexture.enabled = true;
		} else if (_sbuttonClicked == "StoreButton") {
			MoveToStorePage ();
		} else if (_sbuttonClicked == "SettingsButton") {
			MoveToSettingsPage ();
		} else
			Debug.Log ("wrong Selection");
	}

	/// <summary>
	/// The close key leads back to theme selection. Any other key, meaning a mode was chosen, leads
	/// to goat selection.
	/// </summary>
	public void ModeSelectionCloseCallBack(){
		if (_sbuttonClicked == "ModeCloseButton") {
			moveToThemeSelectionPage();
		} else
			moveToGoatSelectionPage ();
	}

	public void moveToThemeSelectionPage(){
		// Every third visit to theme selection shows the alert and resets the counter.
		NativeAlertExample.gunsshowtimes++;
		if (NativeAlertExample.gunsshowtimes >= 3) {
			NativeAlertExample.ShowAlert ();
			NativeAlertExample.gunsshowtimes = 0;
		}
		mg_ThemeSelectionHandler.SetActive (true);
		mCurrentPage = eCURRENTPAGE.Theme;
	}

	void moveToModeSelectionPage(){
		mCurrentPage = eCURRENTPAGE.Mode;
		mg_ModeSeletionHandler.SetActive (true);
	}

	/// <summary>
	/// The three back and close keys return to the menu. Any other stored key opens the mode page
	/// instead.
	/// </summary>
	public void moveToMenuPage(){
		if (_sbuttonClicked == "ThemeSelectionBackButton" || _sbuttonClicked == "StorePageClsoe" || _sbuttonClicked == "SettingsPageClose") {
			mCurrentPage = eCURRENTPAGE.Menu;
			mg_MenuButtonsHandler.SetActive (true);
		} else {
			moveToModeSelectionPage();
		}
	}

	public void MoveToSettingsPage(){
		mCurrentPage = eCURRENTPAGE.Settings;
		mg_SetitngsPageHandler.SetActive (true);
	}

	public void MoveToStorePage(){
		mCurrentPage = eCURRENTPAGE.Store;
		mg_StorePageHandler.SetActive (true);
	}

	void MoreGames(){
		Debug.Log ("More Games Click");
		Application.OpenURL("market://search?q=pub:Sample Studio");
	}

	/// <summary>
	/// Clamps the requested goat, moves the camera only when the index changes, then updates the
	/// buy button, the arrows and the name texture. It also raises g_bIsAnimationAvaliable, which
	/// blocks input.
	/// </summary>
	void SetSelectedGoatId(int selectedGoat){

		// For example, with 5 goats, a request for 6 from goat 5 becomes 5, so the camera is not
		// moved.
		selectedGoat = Mathf.Clamp (selectedGoat,1,GlobalVariables.g_iTotalGoatCharacters);
		GlobalVariables.g_bIsAnimationAvaliable = true;
		if (mi_SelectedGoatID != selectedGoat) {
			MenuPageCameraScript.mInstance.moveCameraOnGoatChange (mi_SelectedGoatID, selectedGoat);
		}
		mi_SelectedGoatID = selectedGoat;

		mg_GoatSelectionHandler.GetComponent<GoatSelectionHandler> ().EnableStoreBuyButton (mi_SelectedGoatID);

		// At index 1 the previous arrow is hidden and the next one shown (each visit starts there),
		// and at the last index only the next arrow is hidden. Both arrows show again once the
		// index is strictly between the ends.
		if (mi_SelectedGoatID == 1) {
			mg_PrevButton.SetActive (false);
			mg_NextButton.SetActive (true);
		} else if (mi_SelectedGoatID == GlobalVariables.g_iTotalGoatCharacters) {
			mg_NextButton.SetActive (false);
		} else {
			mg_NextButton.SetActive (true);
			mg_PrevButton.SetActive (true);
		}

		// mArr_GoatNameTexture is indexed from 0, so it needs at least g_iTotalGoatCharacters
		// entries.
		mg_GoatName.guiTexture.texture = mArr_GoatNameTexture [selectedGoat - 1];
	}
}
