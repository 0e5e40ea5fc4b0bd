/*
 * What every scene shares: the PlayerPrefs keys, how many goats and themes there are, and what the
 * menu chose for the level (scene, goat, theme and mode), with the flag that blocks taps while a
 * page animates. Statics outlive a level load. Also the game's enums.
 */

public static class GlobalVariables
{
	public static string g_sEnabledGoat = "EnabledGoat";
	public static string g_sEnabledTheme = "EnabledTheme";
	public static string g_sTotalPointsScored = "TotalPointsScored";
	public static string g_sCurrentScore = "CurrentScore";

	// The achievement number (1 to 10) is appended to these three.
	public static string g_sAchievementBool = "AchievementBool";
	public static string g_sAchievementCurVal = "AchievementCurVal";
	public static string g_sAchievementTarget = "AchievementTarget";

	public static int g_iTotalGoatCharacters = 5;
	public static int g_iTotalThemes = 2;

	public static string g_sSceneToBeLoaded = string.Empty;
	public static int g_iCurrentGoatSelected = 1;
	public static bool g_bIsAnimationAvaliable = false;
	// True while the goat is not backing up; the camera takes the side view when it is false.
	public static bool g_bIsMoveBack = true;

	public static eGAME_THEME mGameTheme = eGAME_THEME.Village;
	public static eGAMEPLAY_MODE mGamePlayMode = eGAMEPLAY_MODE.ACHIEVEMENT;
}

public enum eGAME_STATE
{
	PlayState , PauseState , GameOverState , ShowAchievement , CameraChangeState
}

public enum eGAME_CONTROLLER
{
	Character , Car , Bike
}

public enum eGAME_THEME
{
	Village , City
}

public enum eGAMEPLAY_MODE
{
	ACHIEVEMENT , TIME_ATTACK
}

// Menu first: the menu opens on it and nothing sets it at start.
public enum eCURRENTPAGE
{
	Menu , Settings , Store , Theme , Mode , GoatSelection
}

public enum eOBJECT_TYPE
{
	NONE ,
	WOODENBOX , APPLE_FRUIT_BOX , MANGO_BOX , WATERMELON_BOX , CART , CART_WHEEL , BANANA_TREE , CHARACTER , FENCE ,
	CABBAGE , PUMPKIN , GRAPES , REDFLOWER , SUNFLOWER , WOOD , BARREL , FRUIT_SHOP , POT ,
	WOODEN_BUCKET , WOODEN_BOX_1 , WOODEN_BOX_2 , WOODEN_BOX_3 ,
	CITY_BARRICADE , CITY_BICYCLE , CITY_DUSTBIN , CITY_FIREHYDRANT , CITY_GARBBAGEBAG , CITY_GARBBAGECOLLECTOR ,
	CITY_MAILBOX , CITY_PAPERBOX , CITY_PATHBLOCKER , CITY_STREETLAMP , CITY_WOODENCARTE , CITY_TRAFFICLIGHT ,
	CITY_STREETSIGN_1 , CITY_STREETSIGN_2 , CITY_STREETSIGN_3 , CITY_STREETSIGN_4 , CITY_STREETSIGN_5 ,
	CITY_STREETSIGN_6 , CITY_STREETSIGN_7 , CITY_STREETSIGN_8 , CITY_STREETSIGN_9 , CITY_STREETSIGN_10 ,
	CITY_STREETSIGN_11 , CITY_STREETSIGN_12 , CITY_STREETSIGN_13 , CITY_STREETSIGN_14
}
