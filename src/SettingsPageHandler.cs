/*
 * Slides the settings screen's base panel and four buttons in when the object is enabled, and back
 * out when ExitAniamtion is called, starting each tween 0.1 s after the previous one. The shared
 * static flag is raised for the entry sequence and lowered by a delayed call. The exit sequence's
 * last tween hands control back to GoatMenuHandler and deactivates this object, so the next
 * activation plays the entry again.
 */
using UnityEngine;

public class SettingsPageHandler : MonoBehaviour
{
    [SerializeField]
    GameObject mg_Base, mg_BackButton, mg_MoreGames, mg_PromoCode, mg_SoundButton;

    /// <summary>
    /// Start offset for the next tween, reset to 0 at the start of each sequence.
    /// </summary>
    float delay;

	void OnEnable ()
    {
        EntryAniamtion();
	}

    void EntryAniamtion()
    {
        delay = 0f;
        iTween.MoveTo(mg_Base, iTween.Hash("position", new Vector3(0.2f, 0.28f, 0f), "time", 0.35f, "delay", delay, "easetype", iTween.EaseType.easeOutBack));
        delay += 0.1f;
        iTween.MoveTo(mg_PromoCode, iTween.Hash("position", new Vector3(0.385f, 0.22f, 1f), "time", 0.35f, "delay", delay, "easetype", iTween.EaseType.easeOutBack));   
        delay += 0.1f;
        iTween.MoveTo(mg_BackButton, iTween.Hash("position", new Vector3(0.2f, 0.1f, 0f), "time", 0.35f, "delay", delay, "easetype", iTween.EaseType.easeOutBack));    
        delay += 0.1f;
        iTween.MoveTo(mg_SoundButton, iTween.Hash("position", new Vector3(0.41f, 0.1f, 0f), "time", 0.35f, "delay", delay, "easetype", iTween.EaseType.easeOutBack));
        delay += 0.1f;
        iTween.MoveTo(mg_MoreGames, iTween.Hash("position", new Vector3(0.6f, 0.1f, 0f), "time", 0.35f, "delay", delay, "easetype", iTween.EaseType.easeOutBack));

        GlobalVariables.g_bIsAnimationAvaliable = true;
        // Fires when delay is 0.4 s, the start offset of the final entry tween, so the flag drops
        // as mg_MoreGames begins moving.
        Invoke("disableTouch", delay);
    }

    void disableTouch()
    {
        GlobalVariables.g_bIsAnimationAvaliable = false;
    }

    public void ExitAniamtion()
    {
        delay = 0f;
        iTween.MoveTo(mg_MoreGames, iTween.Hash("position", new Vector3(0.6f, -0.3f, 0f), "time", 0.35f, "delay", delay, "easetype", iTween.EaseType.easeInBack));
        delay += 0.1f;
        iTween.MoveTo(mg_SoundButton, iTween.Hash("position", new Vector3(0.41f, -0.3f, 0f), "time", 0.35f, "delay", delay, "easetype", iTween.EaseType.easeInBack));
        delay += 0.1f;
        iTween.MoveTo(mg_BackButton, iTween.Hash("position", new Vector3(0.2f, -0.3f, 0f), "time", 0.35f, "delay", delay, "easetype", iTween.EaseType.easeInBack));
        delay += 0.1f;
        iTween.MoveTo(mg_Base, iTween.Hash("position", new Vector3(0.25f, 1.1f, 0f), "time", 0.35f, "delay", delay, "easetype", iTween.EaseType.easeInBack)); 
        // Shares the 0.3 s offset with mg_Base, so both finish at 0.65 s. The callback is attached
        // to this tween because it is one of the last to end.
        iTween.MoveTo(mg_PromoCode, iTween.Hash("position", new Vector3(0.385f, -0.3f, 0f), "time", 0.35f, "delay", delay, "easetype", iTween.EaseType.easeInBack,"oncomplete", "OnExitAniamtionComplete", "oncompletetarget", this.gameObject)); 
    }

    public void OnExitAniamtionComplete()
    {
        GoatMenuHandler.Instance.moveToMenuPage();
        // Deactivating after the menu call means a later SetActive(true) reruns OnEnable and the
        // entry slide.
        this.gameObject.SetActive(false);
    }
}
