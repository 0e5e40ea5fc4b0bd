/*
 * Shows and hides the mode selection popup. Each enable first snaps the background and close
 * button to zero alpha, then staggers the title, background, mode buttons and close button in
 * while GlobalVariables.g_bIsAnimationAvaliable is raised. ExitAnimation plays them out. When the
 * title's tween ends, GoatMenuHandler is told the popup closed and the popup deactivates, so the
 * next enable starts over.
 */
using UnityEngine;

public class ModeSelectionHandler : MonoBehaviour {

	/// <summary>
	/// SERIALIZED FIELDS
	/// </summary>
	/// 
	[SerializeField] private GameObject mg_FreeRoamBtn;
	[SerializeField] private GameObject mg_TimeTrailBtn;
	[SerializeField] private GameObject mg_CloseBtn;
	[SerializeField] private GameObject mg_BG;
	[SerializeField] private GameObject mg_Title;

	/// <summary>
	/// Stagger offset; EntryAnimation and ExitAnimation each reset it before use.
	/// </summary>
	private float delay = 1;

	/// <summary>
	/// The 0.001 s fades hide the background and close button before their entry fades run.
	/// </summary>
	void OnEnable()
	{
		//set before animation
		iTween.FadeTo(mg_BG,
		              iTween.Hash(
		"a",0f,
		"time",0.001f,
		"delay",0,
		"easetype",iTween.EaseType.linear
		)
		              );

		iTween.FadeTo(mg_CloseBtn,
		              iTween.Hash(
		"a",0f,
		"time",0.001f,
		"delay",0,
		"easetype",iTween.EaseType.linear
		)
		              );

		EntryAnimation ();
	}

	

	void EntryAnimation()
	{
		// The title starts at 0.1 s, the background at 0.25, the time trial button at 0.35, free
		// roam at 0.45 and the close button at 0.55.
		delay = 0.25f;
		iTween.MoveTo(mg_Title,
		              iTween.Hash(
						"position",new Vector3(0.32f,0.87f,0),
						"time",0.35f,
						"delay",0.1f,
						"easetype",iTween.EaseType.easeOutBack
						)
		              );

		iTween.FadeTo(mg_BG,
		              iTween.Hash(
			"a",1f,
			"time",0.5f,
			"delay",delay,
			"easetype",iTween.EaseType.linear
			)
		              );	

		delay += 0.1f;
		iTween.ScaleTo(mg_TimeTrailBtn,
		              iTween.Hash(
						"scale",Vector3.zero,
						"time",0.35f,
						"delay",delay,
						"easetype",iTween.EaseType.easeOutBack
						)
		              );
		delay += 0.1f;
		iTween.ScaleTo(mg_FreeRoamBtn,
		              iTween.Hash(
						"scale",Vector3.zero,
						"time",0.35f,
						"delay",delay,
						"easetype",iTween.EaseType.easeOutBack
						)
		              );
		delay += 0.1f;
		iTween.FadeTo(mg_CloseBtn,
		              iTween.Hash(
						"a",1,
						"time",0.5f,
						"delay",delay,
						"easetype",iTween.EaseType.easeOutBack
						)
		              );	

		GlobalVariables.g_bIsAnimationAvaliable = true;
		// The flag is lowered at 0.55 s, when the close button's fade begins.
		Invoke ("disableTouch" , delay);
	}

	
	void disableTouch()
	{
		GlobalVariables.g_bIsAnimationAvaliable = false;
	}

	public void ExitAnimation()
	{
		// The close button fades at 0 and free roam scales at 0.1; then the time trial button,
		// title and background all start at 0.2.
		delay = 0;
		GlobalVariables.g_bIsAnimationAvaliable = true;
		iTween.FadeTo(mg_CloseBtn,
		              iTween.Hash(
			"a",0,
			"time",0.35f,
			"delay",delay,
			"easetype",iTween.EaseType.easeOutBack
			)
		              );
		delay += 0.1f;
		iTween.ScaleTo(mg_FreeRoamBtn,
		              iTween.Hash(
			"scale",new Vector3(-0.18f , -0.12f , 0),
			"time",0.35f,
			"delay",delay,
			"easetype",iTween.EaseType.easeInBack
			)
		              );
		delay += 0.1f;
		iTween.ScaleTo(mg_TimeTrailBtn,
		              iTween.Hash(
			"scale",new Vector3(-0.18f , -0.12f , 0),
			"time",0.35f,
			"delay",delay,
			"easetype",iTween.EaseType.easeInBack
			)
		              );

		// The title's callback closes the popup; it ends together with the time trial and
		// background tweens, all 0.35 s long from 0.2 s.
		iTween.MoveTo(mg_Title,
		              iTween.Hash(
			"position",new Vector3(0.32f,1.25f,0),
			"time",0.35f,
			"delay",delay,
			"easetype",iTween.EaseType.easeInBack,
			"oncomplete","OnExitAnimationComplete",
			"oncompletetarget", gameObject
			)
		              );
		iTween.FadeTo(mg_BG,
		              iTween.Hash(
			"a",0f,
			"time",0.35f,
			"delay",delay,
			"easetype",iTween.EaseType.linear
			)
		              );

	}
	

	public void OnExitAnimationComplete()
	{
		// Notifies the menu before deactivating this object.
		GoatMenuHandler.Instance.ModeSelectionCloseCallBack ();
		gameObject.SetActive (false);
	}

}
