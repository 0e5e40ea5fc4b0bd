/*
 * Animates a store screen and turns taps into purchases. OnEnable runs EntryAnimation each time
 * the object is activated, which staggers iTween moves of six serialized objects and holds the
 * global animation flag true while they start. Update tests each press against three GUITexture
 * buttons and starts a Google Play purchase for the matching SKU. ExitAnimation is called from
 * outside and moves everything off in reverse order. Its last tween calls OnExitAnimationComplete,
 * which hands control to the main menu and deactivates this object, so the next activation replays
 * the entry.
 */
using UnityEngine;

public class StorePageHandler : MonoBehaviour {

	#region Variables

	[SerializeField]
	private GameObject mg_Title;

	[SerializeField]
	private GameObject mg_NoAds;

	[SerializeField]
	private GameObject mg_BuyAllGoats;

	[SerializeField]
	private GameObject mg_BuyAll;

	[SerializeField]
	private GameObject mg_HomeBtn;

	[SerializeField]
	private GameObject mg_MoreGamesBtn;

	/// <summary>
	/// These three textures are the ones MovementControl hit-tests. They are separate from the
	/// animated mg_ objects above.
	/// </summary>
	public GUITexture Noads;
	public GUITexture buy_allGoats;
	public GUITexture buy_allGoats_levels;

	#endregion

	#region General
	/// <summary>
	/// Running start offset in seconds. Each animation resets it to zero and raises it by 0.1 per
	/// item, so the items start one after another.
	/// </summary>
	private float delay = 1f;
	#endregion

	#region Unity functions

	private void OnEnable()
	{
		EntryAnimation();
	}

	#endregion

	#region Functions 

	private void EntryAnimation()
	{
		//Title
		delay = 0;
		
		iTween.MoveTo(mg_Title, iTween.Hash("position", new Vector3(0.33f, 0.86f, 0f),
		                                    "time", 0.35f, "delay", delay,
		                                    "easetype", iTween.EaseType.easeOutBack));
		
		//No Ads
		delay += 0.1f;
		
		iTween.MoveTo(mg_NoAds, iTween.Hash("position", new Vector3(0.025f, 0.3f, 0f),
		                                    "time", 0.35f, "delay", delay,
		                                    "easetype", iTween.EaseType.easeOutBack));
		
		//Buy all goats
		delay += 0.1f;
		
		iTween.MoveTo(mg_BuyAllGoats, iTween.Hash("position", new Vector3(0.35f, 0.3f, 0f),
		                                          "time", 0.35f, "delay", delay,
		                                          "easetype", iTween.EaseType.easeOutBack));
		
		//Buy all
		delay += 0.1f;
		
		iTween.MoveTo(mg_BuyAll, iTween.Hash("position", new Vector3(0.66f, 0.3f, 0f),
		                                     "time", 0.35f, "delay", delay,
		                                     "easetype", iTween.EaseType.easeOutBack));
		
		//Home Button
		delay += 0.1f;
		
		iTween.MoveTo(mg_HomeBtn, iTween.Hash("position", new Vector3(0.25f, 0.1f, 0f),
		                                      "time", 0.35f, "delay", delay,
		                                      "easetype", iTween.EaseType.easeOutBack));
		
		//More games button
		delay += 0.1f;
		
		iTween.MoveTo(mg_MoreGamesBtn, iTween.Hash("position", new Vector3(0.6f, 0.1f, 0f),
		                                           "time", 0.35f, "delay", delay,
		                                           "easetype", iTween.EaseType.easeOutBack));
		
		// One more step puts delay at 0.6 s, which is when disableTouch is scheduled.
		delay += 0.1f;
		
		// The flag is true from this call until disableTouch runs 0.6 s later.
		GlobalVariables.g_bIsAnimationAvaliable = true;
		
		Invoke("disableTouch",delay);
	}
	
	private void disableTouch()
	{
		GlobalVariables.g_bIsAnimationAvaliable = false;
	}
	
	/// <summary>
	/// The position is in screen pixels, as is each texture's screen rect. The three buttons map in
	/// order to allSkus indices 0, 1 and 2.
	/// </summary>
	private void MovementControl(Vector2 position)
	{
		if (Noads.GetScreenRect().Contains(position))
		{
			Debug.Log("Btn1");
			
			GoogleIAB.purchaseProduct(DaldaLorInApps.Instance.allSkus[0]);
		}
		if (buy_allGoats.GetScreenRect().Contains(position))
		{
			Debug.Log("Btn2");

			GoogleIAB.purchaseProduct(DaldaLorInApps.Instance.allSkus[1]);
		}
		if (buy_allGoats_levels.GetScreenRect().Contains(position))
		{
			Debug.Log("Btn3");
			
			GoogleIAB.purchaseProduct(DaldaLorInApps.Instance.allSkus[2]);
		}
		
	}

	public void ExitAnimation()
	{
		//More games button
		delay = 0f;
		
		iTween.MoveTo(mg_MoreGamesBtn, iTween.Hash("position", new Vector3(0.6f, -0.3f, 0f),
		                                           "time", 0.35f, "delay", delay,
		                                           "easetype", iTween.EaseType.easeInBack));
		
		//Home Button
		delay += 0.1f;
		
		iTween.MoveTo(mg_HomeBtn, iTween.Hash("position", new Vector3(0.25f, -0.3f, 0f),
		                                      "time", 0.35f, "delay", delay,
		                                      "easetype", iTween.EaseType.easeInBack));
		
		//Buy all
		delay += 0.1f;
		
		iTween.MoveTo(mg_BuyAll, iTween.Hash("position", new Vector3(0.66f, -0.5f, 0f),
		                                     "time", 0.35f, "delay", delay,
		                                     "easetype", iTween.EaseType.easeInBack));
		
		//Buy all goats
		delay += 0.1f;
		
		iTween.MoveTo(mg_BuyAllGoats, iTween.Hash("position", new Vector3(0.35f, -0.5f, 0f),
		                                          "time", 0.35f, "delay", delay,
		                                          "easetype", iTween.EaseType.easeInBack));
		//No Ads
		delay += 0.1f;
		
		// This tween starts last and runs 0.35 s, so it ends at 0.75 s, after the buttons ahead of
		// it. Its oncomplete sends the message to this object through oncompletetarget.
		iTween.MoveTo(mg_NoAds, iTween.Hash("position", new Vector3(0.025f, -0.5f, 0f),
		                                    "time", 0.35f, "delay", delay,
		                                    "easetype", iTween.EaseType.easeInBack, 
		                                    "oncomplete", "OnExitAnimationComplete",
		                                    "oncompletetarget", gameObject));
		
		//Title
		iTween.MoveTo(mg_Title, iTween.Hash("position", new Vector3(0.33f, 1.1f, 0f),
		                                    "time", 0.35f, "delay", delay,
		                                    "easetype", iTween.EaseType.easeInBack));
	}
	
	#endregion
	
	#region Unity functions

	private void Update()
	{
		// True only on the frame the left button or a touch goes down, so a held press triggers
		// once.
		if (Input.GetMouseButtonDown(0))
		{
			MovementControl(Input.mousePosition);
		}
	}

	#endregion

	#region Callback functions

	public void OnExitAnimationComplete()
	{
		// The menu switch is requested first. SetActive(false) then stops Update, so no presses
		// are tested while the screen is hidden.
		GoatMenuHandler.Instance.moveToMenuPage();
		gameObject.SetActive(false);
	}

	#endregion
}
