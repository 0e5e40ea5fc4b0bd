/*
 * Sits on the achievements pop-up. Awake publishes Instance and stores each achievement's target
 * under g_sAchievementTarget + n, which GameplayManager compares with the counters it saves.
 */
using UnityEngine;

public class AchievementsHandler : MonoBehaviour
{
	public static AchievementsHandler Instance;

	/// <summary>
	/// Targets of achievements 1 to 10: the round's score (1 and 2), car entries (3), fruit shops
	/// (4), wooden boxes (5), none counted (6), traffic lights (7), cars hit (8), humans and goats
	/// hit (9) and sign boards (10).
	/// </summary>
	[SerializeField]
	private int[] mi_AchievementTargets = { 100 , 500 , 5 , 5 , 20 , 1 , 10 , 5 , 10 , 10 };

	void Awake()
	{
		Instance = this;
		for(int icount = 1 ; icount <= mi_AchievementTargets.Length ; icount++)
		{
			PlayerPrefs.SetInt(GlobalVariables.g_sAchievementTarget + icount , mi_AchievementTargets[icount - 1]);
		}
	}
}
