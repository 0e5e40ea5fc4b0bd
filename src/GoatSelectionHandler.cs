/*
 * Drives the goat selection page. On each enable it records which goats the saved score has
 * unlocked, shows the score and slides the page elements in. EnableStoreBuyButton is called with a
 * selected goat id to show or hide the buy button and its price. ExitAnimation slides everything
 * out; when the back button's tween ends, it hands control to GoatMenuHandler and deactivates the
 * page. The unlocked count is kept in PlayerPrefs under GlobalVariables.g_sEnabledGoat and read by
 * both OnEnable and EnableStoreBuyButton, while GlobalVariables.g_bIsAnimationAvaliable is raised
 * during animation and lowered by disableTouch.
 */
using UnityEngine;

public class GoatSelectionHandler : MonoBehaviour
{
	/// <summary>
	/// The mg_ next button.
	/// </summary>
	[SerializeField]private GameObject mg_NextButton;
	
	/// <summary>
	/// The mg_ previous button.
	/// </summary>
	[SerializeField]private GameObject mg_PrevButton;
	
	/// <summary>
	/// The mg_ back button.
	/// </summary>
	[SerializeField]private GameObject mg_BackButton;
	
	/// <summary>
	/// The mg_ name of the goat.
	/// </summary>
	[SerializeField]private GameObject mg_GoatName;
	
	/// <summary>
	/// The mg_ title of the goat.
	/// </summary>
	[SerializeField]private GameObject mg_GoatTitle;
	
	/// <summary>
	/// The mg_ store buy button.
	/// </summary>
	[SerializeField]private GameObject mg_StoreBuyButton;

	/// <summary>
	/// The mg_ text cost of the goat.
	/// </summary>
	[SerializeField]private GUIText mg_Text;
	
	/// <summary>
	/// The mg_ avaliable points.
	/// </summary>
	[SerializeField]private GUIText mg_AvaliablePoints;

	/// <summary>
	/// Score thresholds for unlocking goats 2 to 5, also shown as the store price of a locked goat.
	/// </summary>
	int Goat2 = 10000;
	int Goat3 = 20000;
	int Goat4 = 30000;
	int Goat5 = 40000;
	/// <summary>
	/// Running start offset for the staggered tweens; both animations reset it to 0 and add 0.1 s
	/// per step.
	/// </summary>
	private float delay = 0.25f;

	/// <summary>
	/// LIFE CYCLE METHODS
	/// </summary>
	/// 
	void OnEnable()
	{	
		// Hidden on every enable; it reappears only once EnableStoreBuyButton is given a locked
		// goat.
		mg_StoreBuyButton.SetActive(false);
		//Set or Store Prefs	
		if(!PlayerPrefs.HasKey(GlobalVariables.g_sEnabledGoat))
		{
			//First Time Game Start
			PlayerPrefs.SetInt(GlobalVariables.g_sEnabledGoat,1);
		}	

		int totalGoatCharacters = GlobalVariables.g_iTotalGoatCharacters;
		int scorePrefs = PlayerPrefs.GetInt(GlobalVariables.g_sTotalPointsScored);
		int GoatEnable = PlayerPrefs.GetInt(GlobalVariables.g_sEnabledGoat);
		mg_AvaliablePoints.text = scorePrefs.ToString();

		// Tiers are written only while fewer goats than the total are unlocked. A score of 25000
		// meets Goat3 but not Goat4, so 3 is stored; reaching Goat5 stores the total count instead
		// of 5.
		if(GoatEnable < totalGoatCharacters)
		{
			if(scorePrefs >= Goat5)
				PlayerPrefs.SetInt(GlobalVariables.g_sEnabledGoat,GlobalVariables.g_iTotalGoatCharacters);
			else if(scorePrefs >= Goat4)
				PlayerPrefs.SetInt(GlobalVariables.g_sEnabledGoat,4);
			else if(scorePrefs >= Goat3)
				PlayerPrefs.SetInt(GlobalVariables.g_sEnabledGoat,3);
			else if(scorePrefs >= Goat2)
				PlayerPrefs.SetInt(GlobalVariables.g_sEnabledGoat,2);
		}	
		EntryAnimation ();
	}
	///
	public void EnableStoreBuyButton(int selectedGoat)
	{
		//Check if anythign to show or not
		bool _tobeEnabled = false;

		// A goat id at or below the stored count is unlocked, so the button hides. With 2
		// unlocked, selecting 4 shows it with the text "$30000".
		int GoatEnable = PlayerPrefs.GetInt(GlobalVariables.g_sEnabledGoat);
		//Check status of ssleced button
		if(selectedGoat <= GoatEnable)
			_tobeEnabled = false;
		else
			_tobeEnabled = true;

		string cost = string.Empty;
		if(_tobeEnabled)
		{
			// Only ids 2 to 5 have a price; any other locked id leaves the cost text blank.
			switch(selectedGoat)
			{
			case 2:
				cost = "$" + Goat2;
				break;
				
			case 3:
				cost = "$" + Goat3;
				break;
				
			case 4:
				cost = "$" + Goat4;
				break;

			case 5:
				cost = "$" + Goat5;
				break;
			}
			mg_Text.text = cost;
		}	

		// Skips SetActive when the button is already in the wanted state.
		if(_tobeEnabled == mg_StoreBuyButton.activeInHierarchy)
			return;

		mg_StoreBuyButton.SetActive(_tobeEnabled);
	}


	void EntryAnimation()
	{

		// The title and previous button start at once, the name and next button 0.1 s later and
		// the back button at 0.2 s; each tween lasts 0.35 s.
		delay = 0f;
		iTween.MoveTo(mg_GoatTitle,
		              iTween.Hash(
						"position",new Vector3(0.33f,0.87f,4),
						"time",0.35f,
						"delay",delay,
						"easetype",iTween.EaseType.easeOutBack
						)
		              );
		iTween.FadeTo(mg_PrevButton,
		              iTween.Hash(
						"a",1f,
						"time",0.35f,
						"delay",delay,
						"easetype",iTween.EaseType.linear
						)
		              );	
		delay += 0.1f;
		iTween.MoveTo(mg_GoatName,
		              iTween.Hash(
						"position",new Vector3(0.3f,0.1f,0f),
						"time",0.35f,
						"delay",delay,
						"easetype",iTween.EaseType.easeOutBack
						)
		              );
		iTween.FadeTo(mg_NextButton,
		              iTween.Hash(
						"a",1f,
						"time",0.35f,
						"delay",delay,
						"easetype",iTween.EaseType.linear
						)
		              );	
		delay += 0.1f;
		iTween.MoveTo(mg_BackButton,
		              iTween.Hash(
						"position", new Vector3(0.02f,0.85f,0),
						"time",0.35f,
						"delay",delay,
						"easetype",iTween.EaseType.easeOutBack
						)
		              );
		
		// disableTouch lowers the flag after the last delay, 0.2 s, which is when the back button
		// tween starts rather than when it ends.
		GlobalVariables.g_bIsAnimationAvaliable = true;
		Invoke ("disableTouch" , delay);
	}

	void disableTouch()
	{
		GlobalVariables.g_bIsAnimationAvaliable = false;
	}

	public void ExitAnimation()
	{
		GlobalVariables.g_bIsAnimationAvaliable = true;
		// Exit order: the previous button fades at 0, the name and next button start at 0.1, and
		// the title and back button start at 0.2.
		delay = 0f;
		
		iTween.FadeTo(mg_PrevButton,
		              iTween.Hash(
			"a",0f,
			"time",0.25f,
			"delay",delay,
			"easetype",iTween.EaseType.linear
			)
		              );	

		delay += 0.1f;
		iTween.MoveTo(mg_GoatName,
		              iTween.Hash(
			"position",new Vector3(0.3f,-0.4f,0f),
			"time",0.35f,
			"delay",delay,
			"easetype",iTween.EaseType.easeInBack
			)
		              );
		
		iTween.FadeTo(mg_NextButton,
		              iTween.Hash(
			"a",0f,
			"time",0.25f,
			"delay",delay,
			"easetype",iTween.EaseType.linear
			)
		              );

		delay += 0.1f;
		iTween.MoveTo(mg_GoatTitle,
		              iTween.Hash(
			"position",new Vector3(0.33f,1.2f,4f),
			"time",0.35f,
			"delay",delay,
			"easetype",iTween.EaseType.easeOutBack
			)
		              );

		// oncompletetarget points the callback at this object, which holds ExitAniamtionComplete.
		// This tween starts among the last, at 0.2 s, so its end marks the page's exit.
		iTween.MoveTo(mg_BackButton,
		              iTween.Hash(
			"position", new Vector3(0.02f,1.1f,0),
			"time",0.35f,
			"delay",delay,
			"easetype",iTween.EaseType.easeInBack,
			"oncomplete","ExitAniamtionComplete",
			"oncompletetarget",gameObject
			)
		              );
	}

	public void ExitAniamtionComplete()
	{
		// Theme selection starts before deactivation; the next activation runs OnEnable again,
		// re-checking unlocks and replaying the entry.
		GoatMenuHandler.Instance.moveToThemeSelectionPage ();
		gameObject.SetActive (false);
	}
}
