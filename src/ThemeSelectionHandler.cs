/*
 * Animates the theme selection screen in and out and shows the stored total points. On enable, the
 * title, the background fade and three buttons are staggered. Once the last entry tween starts, a
 * delayed check compares the stored points with unlockLimit and either shows mg_CityIndicator or
 * records the highest theme as enabled in PlayerPrefs. ExitAnimation reverses the sequence, and
 * its callback returns to GoatMenuHandler and deactivates the object.
 */
using UnityEngine;

public class ThemeSelectionHandler : MonoBehaviour
{
    [SerializeField]
    GameObject mg_VillageThemeBtn, mg_CityThemeBtn, mg_ThemeBackBtn, mg_BG, mg_Title, mg_AvaliablePoints, mg_CityIndicator;
    /// <summary>
    /// Compared against the int from PlayerPrefs, so a total of exactly 10000 counts as reaching
    /// it.
    /// </summary>
    float unlockLimit = 10000f;
    float delay = 1f;
  

    void OnEnable()
    {
        // Set before the entry animation, at once, so that its fade-in runs after it.
        iTween.FadeTo(mg_BG, iTween.Hash("a", 0f, "time", 0.01f, "delay", 0, "easetype", iTween.EaseType.linear));
        // Stays hidden until disableTouch decides whether to show it.
        mg_CityIndicator.SetActive(false);
        EntryAnimation();
        mg_AvaliablePoints.guiText.text =  PlayerPrefs.GetInt(GlobalVariables.g_sTotalPointsScored).ToString();
	}

    void EntryAnimation()
    {
        delay = 0.25f;
        iTween.MoveTo(mg_Title, iTween.Hash("position", new Vector3(0.32f, 0.87f, 0f), "time", 0.35f, "delay", 0.1F, "easetype", iTween.EaseType.easeOutBack));
        iTween.FadeTo(mg_BG, iTween.Hash("a", 1f, "time", 0.35f, "delay", delay, "easetype", iTween.EaseType.linear));
        delay += 0.1f;
        iTween.MoveTo(mg_VillageThemeBtn, iTween.Hash("position", new Vector3(0.1f, 0.34f, 0f), "time", 0.35f, "delay", delay, "easetype", iTween.EaseType.easeOutBack));
        delay += 0.1f;
        iTween.MoveTo(mg_CityThemeBtn, iTween.Hash("position", new Vector3(0.52f, 0.34f, 0f), "time", 0.35f, "delay", delay, "easetype", iTween.EaseType.easeOutBack));      
        delay += 0.1f;
        iTween.MoveTo(mg_ThemeBackBtn, iTween.Hash("position", new Vector3(0.02f, 0.85f, 0f), "time", 0.35f, "delay", delay, "easetype", iTween.EaseType.easeOutBack));

        GlobalVariables.g_bIsAnimationAvaliable = true;
        // delay is 0.55 s here (0.25 plus three 0.1 steps), so the unlock check runs as
        // mg_ThemeBackBtn starts moving.
        Invoke("disableTouch", delay);
    }

    void disableTouch()
    {
        GlobalVariables.g_bIsAnimationAvaliable = false;
        // PlayerPrefs.GetInt yields 0 for a missing key, so a new player gets the indicator. With
        // 9999 points the indicator shows. With 10000 points g_iTotalThemes is written, and after
        // that both branches are skipped on later visits.
        if (PlayerPrefs.GetInt(GlobalVariables.g_sEnabledTheme) < GlobalVariables.g_iTotalThemes && PlayerPrefs.GetInt(GlobalVariables.g_sTotalPointsScored) < unlockLimit)
        {
            mg_CityIndicator.SetActive(true);
        }
        else if (PlayerPrefs.GetInt(GlobalVariables.g_sEnabledTheme) < GlobalVariables.g_iTotalThemes && PlayerPrefs.GetInt(GlobalVariables.g_sTotalPointsScored) >= unlockLimit)
        {
            PlayerPrefs.SetInt(GlobalVariables.g_sEnabledTheme, GlobalVariables.g_iTotalThemes);
        }
    }

    public void ExitAnimation()
    {
        delay = 0f;
        mg_CityIndicator.SetActive(false);
        GlobalVariables.g_bIsAnimationAvaliable = true;
        iTween.FadeTo(mg_BG, iTween.Hash("a", 0f, "time", 0.35f, "delay", delay, "easetype", iTween.EaseType.linear));
        delay += 0.1f;
        iTween.MoveTo(mg_ThemeBackBtn, iTween.Hash("position", new Vector3(0.02f, 1.1f, 0f), "time", 0.35f, "delay", delay, "easetype", iTween.EaseType.easeInBack));      
        delay += 0.1f;
        iTween.MoveTo(mg_CityThemeBtn, iTween.Hash("position", new Vector3(0.52f, -0.42f, 0f), "time", 0.35f, "delay", delay, "easetype", iTween.EaseType.easeInBack));       
        delay += 0.1f;
        // Callback sits on this tween at the 0.3 s offset. It and mg_Title both end at 0.65 s, the
        // latest in the sequence.
        iTween.MoveTo(mg_VillageThemeBtn, iTween.Hash("position", new Vector3(0.1f, -0.42f, 0f), "time", 0.35f, "delay", delay, "easetype", iTween.EaseType.easeInBack, "oncomplete", "OnExitAnimationComplete", "oncompletetarget", this.gameObject));      
        iTween.MoveTo(mg_Title, iTween.Hash("position", new Vector3(0.32f, 1.25f, 0f), "time", 0.35f, "delay", delay, "easetype", iTween.EaseType.easeInBack));
    }

    public void OnExitAnimationComplete()
    {
        GoatMenuHandler.Instance.moveToMenuPage();
        this.gameObject.SetActive(false);
    }
}
