/*
 * Sits on the AchievementUnlockHandler object. StartAnimationForAchievements shows the object with
 * the unlocked achievement in its GUIText and plays the achievement sound; mf_ShowTime later it
 * hides the object and stops the sound.
 */
using UnityEngine;

public class AchievementAnimationScript : MonoBehaviour
{
	public static AchievementAnimationScript Instance;

	[SerializeField]
	private float mf_ShowTime = 2.0f;

	void Awake()
	{
		Instance = this;
	}

	public void StartAnimationForAchievements(int achievementNo)
	{
		gameObject.SetActive(true);
		guiText.text = "Achievement " + achievementNo + " Unlocked";
		SoundHandler.Instance.PlayAchievementSound(true);
		CancelInvoke("HideAchievement");
		Invoke("HideAchievement" , mf_ShowTime);
	}

	void HideAchievement()
	{
		gameObject.SetActive(false);
		SoundHandler.Instance.PlayAchievementSound(false);
	}
}
