/*
 * Shows the round-over screen. On each enable it resets the two score texts and fills them from
 * PlayerPrefs. It then runs a staggered sequence that fades in the background, score panels and
 * texts, and slides the share buttons, mg_Retry, mg_Home and mg_MG into place. Awake makes the
 * faded elements transparent once, so the first showing starts from zero alpha. The shared
 * animation flag is raised when the sequence is queued and lowered by a delayed call when the last
 * tween begins.
 */
using UnityEngine;

public class TimeUpHandler : MonoBehaviour
{
    [SerializeField]
    GameObject mg_BG, mg_ScoreBase, mg_TotalScoreBase, mg_Score, mg_TotalScore, mg_FB, mg_Messanger, mg_Twitter, mg_WhatsApp, mg_Home, mg_Retry, mg_MG;

    float f_delay;

    void Awake()
    {
        // f_delay is still its default 0 here, so these 0.01 s fades take effect almost
        // immediately.
        iTween.FadeTo(mg_BG, iTween.Hash("a", 0, "time", 0.01f, "delay", f_delay, "easetype", iTween.EaseType.linear));
        iTween.FadeTo(mg_ScoreBase, iTween.Hash("a", 0, "time", 0.01f, "delay", f_delay, "easetype", iTween.EaseType.linear));
        iTween.FadeTo(mg_TotalScoreBase, iTween.Hash("a", 0, "time", 0.01f, "delay", f_delay, "easetype", iTween.EaseType.linear));
        iTween.FadeTo(mg_Score, iTween.Hash("a", 0, "time", 0.01f, "delay", f_delay, "easetype", iTween.EaseType.linear));
        iTween.FadeTo(mg_TotalScore, iTween.Hash("a", 0, "time", 0.01f, "delay", f_delay, "easetype", iTween.EaseType.linear));
    }
	// Use this for initialization
	void Start ()
    {
        f_delay = 2f;
	}

    void OnEnable()
    {
        // Positions are reset on every enable because invokeChangePos moves the texts relative to
        // where they are. Without this, each showing would push them another 1 unit left.
        mg_Score.transform.position = new Vector3(1.48f, 0.66f, 4f);
        mg_TotalScore.transform.position = new Vector3(1.48f, 0.52f, 4f);

        AniamteButtons();

        mg_Score.guiText.text = PlayerPrefs.GetInt(GlobalVariables.g_sCurrentScore).ToString();
        mg_TotalScore.guiText.text = PlayerPrefs.GetInt(GlobalVariables.g_sTotalPointsScored).ToString();
    }


    void AniamteButtons()
    {
        // Offsets step by 0.2 s: 0.1 for the background, 0.3 and 0.5 for the panels, 0.7 and 0.9
        // for the texts, 1.1 to 1.7 for the share buttons, 1.9 for mg_Retry, 2.1 for mg_Home and
        // 2.3 for mg_MG.
        f_delay = 0.1f;

        iTween.FadeTo(mg_BG, iTween.Hash("a", 1, "time", 0.50f, "delay", f_delay, "easetype", iTween.EaseType.linear));

        f_delay += 0.2f;

        iTween.FadeTo(mg_ScoreBase, iTween.Hash("a", 1f, "time", 0.35f, "delay", f_delay, "easetype", iTween.EaseType.linear));
        f_delay += 0.2f;
        iTween.FadeTo(mg_TotalScoreBase, iTween.Hash("a", 1f, "time", 0.35f, "delay", f_delay, "easetype", iTween.EaseType.linear));
        f_delay += 0.2f;
        iTween.FadeTo(mg_Score, iTween.Hash("a", 1f, "time", 0.35f, "delay", f_delay, "easetype", iTween.EaseType.linear));
        f_delay += 0.2f;
        iTween.FadeTo(mg_TotalScore, iTween.Hash("a", 1f, "time", 0.35f, "delay", f_delay, "easetype", iTween.EaseType.linear));
        f_delay += 0.2f;
        iTween.MoveTo(mg_FB, iTween.Hash("position", new Vector3(0.315f, 0.32f, 3f), "time", 0.35f, "delay", f_delay, "easetype", iTween.EaseType.easeOutBack));
        f_delay += 0.2f;
        iTween.MoveTo(mg_Twitter, iTween.Hash("position", new Vector3(0.4f, 0.32f, 3f), "time", 0.35f, "delay", f_delay, "easetype", iTween.EaseType.easeOutBack));
        f_delay += 0.2f;
        iTween.MoveTo(mg_Messanger, iTween.Hash("position", new Vector3(0.49f, 0.32f, 3f), "time", 0.35f, "delay", f_delay, "easetype", iTween.EaseType.easeOutBack));
        f_delay += 0.2f;
        iTween.MoveTo(mg_WhatsApp, iTween.Hash("position", new Vector3(0.575f, 0.32f, 3f), "time", 0.35f, "delay", f_delay, "easetype", iTween.EaseType.easeOutBack));
        f_delay += 0.2f;
        iTween.MoveTo(mg_Retry, iTween.Hash("position", new Vector3(0.41f, 0.2f, 3f), "time", 0.35f, "delay", f_delay, "easetype", iTween.EaseType.easeOutBack));
        f_delay += 0.2f;
        iTween.MoveTo(mg_Home, iTween.Hash("position", new Vector3(0.25f, 0.07f, 3f), "time", 0.35f, "delay", f_delay, "easetype", iTween.EaseType.easeOutBack));
        f_delay += 0.2f;
        iTween.MoveTo(mg_MG, iTween.Hash("position", new Vector3(0.55f, 0.07f, 3f), "time", 0.35f, "delay", f_delay, "easetype", iTween.EaseType.easeOutBack));
        
        GlobalVariables.g_bIsAnimationAvaliable = true;
        // Fires at 2.3 s, when mg_MG starts sliding.
        Invoke("disableTouch", f_delay);

        // After 0.1 s the texts move from x 1.48 to 0.48.
        Invoke("invokeChangePos", 0.1f);
    }

    void invokeChangePos()
    {
        // Subtracting keeps the y and z set in OnEnable, giving (0.48, 0.66, 4) and (0.48, 0.52,
        // 4).
        mg_Score.transform.position -= new Vector3(1f, 0f, 0f);
        mg_TotalScore.transform.position -= new Vector3(1f, 0f,0f);
    }

    void disableTouch()
    {
        GlobalVariables.g_bIsAnimationAvaliable = false;
    }


}
