/*
 * Moves the menu camera between page anchor objects. Awake sets a static instance and either plays
 * a 15 s intro path once per session, guarded by the ISGameStart_Camera PlayerPrefs key, or snaps
 * to the menu anchor. rotateCameraBasedOnButtonClick sets a target page, position and angle;
 * Update then eases the rotation each frame while an iTween moves the position.
 * moveCameraOnGoatChange runs a focus path between goats and lowers
 * GlobalVariables.g_bIsAnimationAvaliable when it ends.
 */
using UnityEngine;

public class MenuPageCameraScript : MonoBehaviour 
{
	/// <summary>
	/// Set by whichever Awake runs last.
	/// </summary>
	public static MenuPageCameraScript mInstance ;

	//Pos for Movement
	[SerializeField] private GameObject mg_SettingsPos;
	[SerializeField] private GameObject mg_MenuPos;
	[SerializeField] private GameObject mg_GoatSelectonStartPos;
	[SerializeField] private GameObject mg_ThemePos;
	[SerializeField] private GameObject mg_ModePos;
	[SerializeField] private GameObject mg_StorePos;


	/// <summary>
	/// Last page requested; it selects the anchor in rotateCameraBasedOnButtonClick.
	/// </summary>
	public eCURRENTPAGE mNextPage;

	/// <summary>
	/// Once true it stays true, so Update keeps easing toward _newAngle.
	/// </summary>
	private bool mb_Update =false;
	private Vector3 _newAngle;
	private Vector3 _newPos;
	void Awake()
	{
		mInstance = this;
		GlobalVariables.g_bIsAnimationAvaliable = false;

		// 0 means the intro has not played since MenuButtonsHandler last cleared the key on quit.
		if(PlayerPrefs.GetInt("ISGameStart_Camera") == 0)
		{
			iTween.MoveTo(gameObject,iTween.Hash(
				"path",iTweenPath.GetPath("InitialEntryAnimation"),
				"time",15f,
				"orienttopath", true
				)
			              );		
			PlayerPrefs.SetInt("ISGameStart_Camera",1);
		}
		else
		{
			Debug.Log("Set Pos ");
			this.gameObject.transform.position = mg_MenuPos.transform.position;
			this.gameObject.transform.rotation = mg_MenuPos.transform.rotation;
		}
	}
	
	
	// Calculate Amgle to Rotate from curretn pos for wall nad ceiling
	// Get Angle form Current and new Pos
	// eurale angle to Quarternion
	void Update () 
	{
		
		if(mb_Update)
		{
			// Each frame covers the fraction deltaTime of the remaining gap, about 1/60 at 60 fps.
			// The angle therefore approaches the target without an exact stop.
			transform.eulerAngles = Vector3.Slerp(transform.eulerAngles, _newAngle  , Time.deltaTime);
		}
	}
	
	// Call from MenuButtonattached buttons on Call to actions and play inbuilt animations
	public void rotateCameraBasedOnButtonClick( Vector3 rotation , eCURRENTPAGE _page)
	{
		mNextPage = _page;
		mb_Update = true;
		// The rotation is relative: a current angle of (0,90,0) plus (0,-90,0) gives a target of
		// (0,0,0).
		_newAngle = transform.eulerAngles + rotation;

		// Removes a running tween, such as the intro path, so the new MoveTo is the only one
		// driving the position.
		if(gameObject.GetComponent< iTween>() )
			Destroy(gameObject.GetComponent< iTween>() );

		
		switch(mNextPage)
		{
		case eCURRENTPAGE.Settings:
			// Page anchors supply only x and z; the camera keeps its current height.
			_newPos = new Vector3(mg_SettingsPos.transform.position.x , transform.position.y , mg_SettingsPos.transform.position.z);
			break;
			
		case eCURRENTPAGE.Menu:
			_newPos = new Vector3(mg_MenuPos.transform.position.x , transform.position.y , mg_MenuPos.transform.position.z);
			break;
		case eCURRENTPAGE.Mode:
			_newPos = new Vector3(mg_ModePos.transform.position.x , transform.position.y , mg_ModePos.transform.position.z);
			break;
			
		case eCURRENTPAGE.Theme:
			_newPos = new Vector3(mg_ThemePos.transform.position.x , transform.position.y , mg_ThemePos.transform.position.z);
			break;
		
		case eCURRENTPAGE.Store:
			_newPos = new Vector3(mg_StorePos.transform.position.x , transform.position.y , mg_StorePos.transform.position.z);
			break;
		
		case eCURRENTPAGE.GoatSelection:
			// Goat selection uses the anchor's full position and replaces the relative angle with
			// the anchor's absolute one.
			_newPos = new Vector3(mg_GoatSelectonStartPos.transform.position.x , mg_GoatSelectonStartPos.transform.position.y , mg_GoatSelectonStartPos.transform.position.z);
			_newAngle = new Vector3(mg_GoatSelectonStartPos.transform.eulerAngles.x , mg_GoatSelectonStartPos.transform.eulerAngles.y , mg_GoatSelectonStartPos.transform.eulerAngles.z);
			break;
		}
		iTween.MoveTo(gameObject,
		              iTween.Hash(
			"position",_newPos,
			"time",2.5f,
			"easetype",iTween.EaseType.easeOutQuart
			)
		              );	
		
	}

	//call from goatmenuhandler on selection change to set path animaiton from one pos to another based on enabled and prev goat
	public void moveCameraOnGoatChange(int prevGoat , int nextGoatID)
	{
		// Going from goat 2 to goat 3 plays CameraFocusOnGoat3 forward; going from 3 to 2 plays
		// CameraFocusOnGoat3 reversed. Equal ids start no tween.
		string pathAniamteTo = "CameraFocusOnGoat" + nextGoatID ;
		if(prevGoat < nextGoatID)
		{
			//Forward animation
		iTween.MoveTo(gameObject,
		              iTween.Hash(
			"path",iTweenPath.GetPath(pathAniamteTo),
			"time",3.5f,
			"easetype",iTween.EaseType.easeOutSine,
			"oncomplete","EanbleTouchAfterAniamtion",
			"oncompletetarget" , this.gameObject
			)
		              );	

		}else if(prevGoat > nextGoatID){
			pathAniamteTo = "CameraFocusOnGoat" + prevGoat ;
			//Reverse Animation
			iTween.MoveTo(gameObject,
			              iTween.Hash(
				"path",iTweenPath.GetPathReversed(pathAniamteTo),
				"time",3.5f,
				"easetype",iTween.EaseType.easeOutSine,
			    "oncomplete","EanbleTouchAfterAniamtion",
		    	"oncompletetarget" , this.gameObject
				)
			              );	
		}

	}

	public void EanbleTouchAfterAniamtion()
	{
		// Runs when either focus path ends.
		GlobalVariables.g_bIsAnimationAvaliable = false;
	}
}
