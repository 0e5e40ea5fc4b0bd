// What the menu scene does: opening, the intro, the settings, store, theme, mode and goat pages,
// the unlock alerts, the purchases and more games.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    /// <summary>
    /// The same prefs key for the points total that the level tests use.
    /// </summary>
    static readonly string Points = GlobalVariables.g_sTotalPointsScored;

    /// <summary>
    /// Read from the button's screen rect on each call. 160 is its resting y, and below 0 means it
    /// has not slid in yet.
    /// </summary>
    static float PlayButtonY => Find("PlayButton").guiTexture.GetScreenRect().y;

    // The camera stands at the menu's place with no intro tween, and the buttons are in 0.6 s
    // later.
    static void CameraAtTheMenuAndButtonsInSoon()
    {
        Assert.Null(Camera.main.GetComponent<iTween>());
        Assert.Equal(Find("MenuPos").transform.position, Camera.main.transform.position);
        Wait(0.6f);
        Assert.Equal(160, PlayButtonY, 1);
    }

    // The camera's heading, a while later, is the menu's own (within 1 degree).
    static void CameraFacesTheMenuAfter(float seconds)
    {
        // The settings test calls this twice in a row to check that the heading holds, not just
        // passes through.
        Wait(seconds);
        Assert.Equal(Find("MenuPos").transform.eulerAngles.y, Camera.main.transform.eulerAngles.y, 1f);
    }

    static void ToMode(string theme = "VillageThemeButton")
    {
        // Play opens the theme page after 2 s, and a theme button then opens the mode page. The
        // city needs 10000 points for that.
        Tap("PlayButton", 2);
        Tap(theme, 1.5f);
    }

    static void ToGoats()
    {
        ToMode();
        // Time trial sets TIME_ATTACK and opens the goat page.
        Tap("TimeTrialButton", 1.5f);
    }

    // The billing stand-in never pays; only a test raises its success event.
    static void Pay(int sku)
    {
        // Reads the private static event field by reflection and invokes it, as a successful
        // purchase would. If no handler is subscribed, the field is null and the call throws.
        var paid = (Action<GooglePurchase>)typeof(GoogleIAB).GetField("purchaseSucceededEvent", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
        // Judging by the asserted effects, index 0 removes ads, 1 unlocks all goats, 2 unlocks
        // goats and levels, and 3 unlocks the levels.
        paid(new GooglePurchase { productId = DaldaLorInApps.Instance.allSkus[sku] });
    }

    [Fact]
    public void FirstStartFliesTheIntroThenSlidesTheButtonsInAndQuitResetsIt()
    {
        Host.LoadLevel("GoatSelectionScene");
        // On a first start the camera carries an iTween. At 5.9 s the play button is still off
        // screen, and by 7.4 s it rests at 160.
        Assert.NotNull(Camera.main.GetComponent<iTween>());
        Wait(5.9f);
        Assert.True(PlayButtonY < 0);
        Wait(1.5f);
        Assert.Equal(160, PlayButtonY, 1);
        Assert.True(Find("GoatHead").GetComponent<Animator>().enabled);
        // Only the first menu goat moves by tween; the second plays one of its idle clips.
        Assert.NotNull(Find("MenuGoat1").GetComponent<iTween>());
        Assert.Null(Find("MenuGoat2").GetComponent<iTween>());
        Assert.Contains(new[] { "idleAnimation1", "idleAnimation2", "eatAnimtion", "roarAniamtion" }, Find("MenuGoat2").GetComponent<Animation>().IsPlaying);
        // The camera has turned to the menu heading 15 s after load.
        CameraFacesTheMenuAfter(7.6f);
        // Quitting sets both start flags back to 0, so the next run flies the intro again.
        Host.Quit();
        Assert.Equal(0, Pref("ISGameStart"));
        Assert.Equal(0, Pref("ISGameStart_Camera"));
    }

    [Fact]
    public void LaterStartGoesStraightToTheMenuPosition()
    {
        // With both flags at 1, the intro is skipped.
        Prefs(("ISGameStart", 1), ("ISGameStart_Camera", 1));
        Host.LoadLevel("GoatSelectionScene");
        CameraAtTheMenuAndButtonsInSoon();
    }

    [Fact]
    public void TapInTheMiddleDuringTheIntroSnapsTheCameraAndRestartsTheButtons()
    {
        Host.LoadLevel("GoatSelectionScene");
        Wait(1);
        // A tap in the middle of the screen during the first second snaps the camera to the menu
        // and removes its tween.
        Host.Tap(640, 400);
        CameraAtTheMenuAndButtonsInSoon();
    }

    [Fact]
    public void TapAfterFiveSecondsLeavesTheIntro()
    {
        Host.LoadLevel("GoatSelectionScene");
        Wait(5.1f);
        // After 5.1 s the same tap is ignored, and the tween goes on.
        Host.Tap(640, 400);
        Assert.NotNull(Camera.main.GetComponent<iTween>());
    }

    [Fact]
    public void SettingsPageOpensOpensMoreGamesAndGoesBack()
    {
        Menu();
        Tap("SettingsButton", 1.5f);
        Assert.True(Find("Settings").activeSelf);
        Assert.False(Find("MenuButtons").activeSelf);
        // The settings page hides the menu buttons and records Settings as the current page.
        Assert.Equal(eCURRENTPAGE.Settings, GoatMenuHandler.Instance.mCurrentPage);
        Tap("SettingsMoreGamesButton", 0.1f);
        Assert.True(Logged("OpenURL: market://search?q=pub:Sample Studio"));
        Wait(2.5f);
        // After more games and a 2.5 s wait, back restores the menu page. The camera reaches the
        // menu heading 3.5 s later and keeps it 5 s after that.
        Tap("SettingsBackButton", 1.5f);
        Assert.False(Find("Settings").activeSelf);
        Assert.True(Find("MenuButtons").activeSelf);
        Assert.Equal(eCURRENTPAGE.Menu, GoatMenuHandler.Instance.mCurrentPage);
        CameraFacesTheMenuAfter(3.5f);
        CameraFacesTheMenuAfter(5);
    }

    [Fact]
    public void SoundButtonMutesThenUnmutesAndSavesIt()
    {
        Menu();
        Tap("SettingsButton", 1.5f);
        Tap("SoundButton", 0.1f);
        // ISSound 1 stores mute, with volume 0. The second tap stores 0 and sets the volume back
        // to 1.
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal(1, Pref("ISSound"));
        Tap("SoundButton", 0.1f);
        Assert.Equal(1, AudioListener.volume);
        Assert.Equal(0, Pref("ISSound"));
    }

    [Fact]
    public void SavedMuteIsAppliedAtStart()
    {
        Menu(("ISSound", 1));
        // A saved 1 mutes at once, and the button shows its Mute texture.
        Assert.Equal(0, AudioListener.volume);
        Tap("SettingsButton", 1.5f);
        Assert.Equal("Mute", Find("SoundButton").guiTexture.texture.name);
    }

    [Fact]
    public void StoreButtonsStartPurchasesThatStayUnpaid()
    {
        Menu();
        Tap("StoreButton", 2);
        // Each store button logs an unpaid purchase of its own sku, and no unpaid purchase creates
        // the theme key.
        foreach (string button in new[] { "NoAdsButton", "AllGoatsButton", "AllGoatsAndLevelsButton" }) Tap(button, 0.1f);
        foreach (string sku in new[] { "no_ads", "all_goats", "all_goats_and_levels" })
            Assert.True(Logged("Billing: purchase of " + sku + " not paid"));
        Assert.False(PlayerPrefs.HasKey(GlobalVariables.g_sEnabledTheme));
        Tap("StoreMoreGamesButton", 0.1f);
        Assert.True(Logged("OpenURL: market://search?q=pub:Sample Studio"));
        Tap("StoreHomeButton", 1.5f);
        Assert.False(Find("Store").activeSelf);
        Assert.True(Find("MenuButtons").activeSelf);
    }

    [Fact]
    public void PaidPurchasesUnlockWhatTheySell()
    {
        Menu();
        // Goats alone leave the theme value at 0, and levels alone set it to 2.
        Pay(1);
        Assert.Equal(5, Pref(GlobalVariables.g_sEnabledGoat));
        Assert.Equal(0, Pref(GlobalVariables.g_sEnabledTheme));
        Pay(3);
        Assert.Equal(2, Pref(GlobalVariables.g_sEnabledTheme));
        // With prefs cleared, this shows that the goats-and-levels sku sets both values by itself.
        PlayerPrefs.DeleteAll();
        Pay(2);
        Assert.Equal(5, Pref(GlobalVariables.g_sEnabledGoat));
        Assert.Equal(2, Pref(GlobalVariables.g_sEnabledTheme));
        // After the no-ads purchase, a level-fail ad is not shown.
        Pay(0);
        DaldaLorAdsManager.Instance.ShowAd(GameState.LEVEL_FAIL);
        Assert.False(Logged("Ads: ad shown for LEVEL_FAIL"));
    }

    [Fact]
    public void ThemePageShowsThePointsLocksTheCityBelow10000AndGoesOnWithTheVillage()
    {
        // 9999 is one short of the city's 10000: the lock shows, and a city tap only logs a
        // message and keeps the page.
        Menu((Points, 9999));
        Tap("PlayButton", 2);
        Assert.True(Find("ThemeSelection").activeSelf);
        Assert.Equal("9999", Find("ThemePoints").guiText.text);
        Assert.True(Find("CityLock").activeSelf);
        Tap("CityThemeButton", 1.5f);
        Assert.True(Logged("City Theme Not enabled"));
        // ThemeBG alpha stays 1 after the refused tap.
        Assert.Equal(1, Find("ThemeBG").guiTexture.color.a);
        Assert.True(Find("ThemeSelection").activeSelf);
        // The village leads to the mode page and sets the theme.
        Tap("VillageThemeButton", 1.5f);
        Assert.False(Find("ThemeSelection").activeSelf);
        Assert.True(Find("ModeSelection").activeSelf);
        Assert.Equal(eCURRENTPAGE.Mode, GoatMenuHandler.Instance.mCurrentPage);
        Assert.Equal(eGAME_THEME.Village, GlobalVariables.mGameTheme);
    }

    [Fact]
    public void TenThousandPointsEnableTheCityForGood()
    {
        Menu((Points, 10000));
        // Reaching 10000 stores the city as enabled (2), so the lock stays hidden on return even
        // after the points drop to 0.
        ToMode("CityThemeButton");
        Assert.Equal(2, Pref(GlobalVariables.g_sEnabledTheme));
        Assert.Equal(eGAME_THEME.City, GlobalVariables.mGameTheme);
        PlayerPrefs.SetInt(Points, 0);
        Tap("ModeCloseButton", 2);
        Assert.True(Find("ThemeSelection").activeSelf);
        Assert.False(Find("CityLock").activeSelf);
    }

    [Fact]
    public void UnlockAllLevelsStartsSku3OnlyOnTheThemePageAndBackReturnsToTheMenu()
    {
        Menu();
        Tap("PlayButton", 2);
        // The unlock button starts the all_levels purchase on the theme page. After going back to
        // the menu and clearing the log, the same tap starts nothing.
        Tap("UnlockAllLevels", 0.1f);
        Assert.True(Logged("Billing: purchase of all_levels not paid"));
        Tap("ThemeBackButton", 1.5f);
        Assert.False(Find("ThemeSelection").activeSelf);
        Assert.True(Find("MenuButtons").activeSelf);
        Host.Lines.Clear();
        Tap("UnlockAllLevels", 0.1f);
        Assert.False(Logged("Billing: purchase of all_levels not paid"));
    }

    [Fact]
    public void FreeRoamSpends5000AndTheFirstTapWithEnoughPointsLiftsItsLock()
    {
        // With 7200 points the free roam lock is already hidden on the theme page. Nothing is
        // spent until free roam is tapped: 7200 - 5000 = 2200.
        Menu((Points, 7200));
        Tap("PlayButton", 2);
        Assert.False(Find("FreeRoamLock").activeSelf);
        Assert.Equal(7200, Pref(Points));
        Tap("VillageThemeButton", 1.5f);
        Tap("FreeRoamButton", 1.5f);
        Assert.Equal(2200, Pref(Points));
        Assert.Equal(eGAMEPLAY_MODE.ACHIEVEMENT, GlobalVariables.mGamePlayMode);
        Assert.True(Find("GoatSelection").activeSelf);
        Assert.False(Find("ModeSelection").activeSelf);
    }

    [Fact]
    public void FreeRoamIsRefusedBelow5000AndCloseReturnsToTheTheme()
    {
        Menu((Points, 4999));
        ToMode();
        Tap("FreeRoamButton", 1.5f);
        // At 4999 the tap spends nothing and the mode page stays. Close goes back to the theme
        // page.
        Assert.Equal(4999, Pref(Points));
        Assert.True(Find("ModeSelection").activeSelf);
        Tap("ModeCloseButton", 2);
        Assert.False(Find("ModeSelection").activeSelf);
        Assert.True(Find("ThemeSelection").activeSelf);
    }

    [Fact]
    public void TimeTrialSetsTimeAttackAndEveryThirdThemeVisitAndModeChoiceAsksToUnlock()
    {
        Menu();
        ToGoats();
        // The theme page is opened by Play, by the first back and by the second back. The third
        // opening asks to unlock all goats, and Yes starts that purchase.
        Assert.Equal(eGAMEPLAY_MODE.TIME_ATTACK, GlobalVariables.mGamePlayMode);
        Assert.True(Find("GoatSelection").activeSelf);
        Tap("GoatBackButton", 2);
        Tap("VillageThemeButton", 1.5f);
        Tap("TimeTrialButton", 1.5f);
        Assert.DoesNotContain(Host.Lines, l => l.StartsWith("Alert"));
        Tap("GoatBackButton", 2);
        Assert.True(Logged("Alert: Do you want to unlock all Goats? [Yes] [No]"));
        NativeAlertListener.Answer("Yes");
        Assert.True(Logged("Billing: purchase of all_goats not paid"));
        // Time trial is chosen a first, second and third time. The third choice asks to unlock all
        // levels, and Yes starts that purchase.
        Tap("VillageThemeButton", 1.5f);
        Tap("TimeTrialButton", 1.5f);
        Assert.True(Logged("Alert: Do you want to unlock all levels? [Yes] [No]"));
        NativeAlertListener.Answer("Yes");
        Assert.True(Logged("Billing: purchase of all_levels not paid"));
    }

    [Fact]
    public void NoOrCancelToAnUnlockAlertBuysNothing()
    {
        Menu();
        NativeAlertExample.ShowAlert();
        // For both alerts, No and cancel leave no billing line.
        NativeAlertListener.Answer("No");
        NativeAlertExample.ShowAlert1();
        NativeAlertListener.Answer("cancel");
        Assert.DoesNotContain(Host.Lines, l => l.StartsWith("Billing"));
    }

    [Fact]
    public void GoatPageUnlocksByPointsMovesBetweenGoatsAndLoadsOnlyAnUnlockedOne()
    {
        Menu((Points, 10000));
        ToGoats();
        GoatMenuHandler menu = GoatMenuHandler.Instance;
        // 10000 points give two enabled goats, and the first goat has no back arrow.
        Assert.Equal(2, Pref(GlobalVariables.g_sEnabledGoat));
        Assert.False(Find("PrevGoatButton").activeSelf);
        Vector3 first = Camera.main.transform.position;
        // Each next tap waits 4 s for the camera to move to the next goat.
        Tap("NextGoatButton", 4);
        Assert.Equal(2, menu.mi_SelectedGoatID);
        Assert.NotEqual(first, Camera.main.transform.position);
        Assert.Equal("GoatName2", Find("GoatName").guiTexture.texture.name);
        Assert.False(Find("BuyGoatButton").activeSelf);
        Tap("NextGoatButton", 4);
        // Goat 3 is locked, so its buy button shows the price, $20000.
        Assert.True(Find("BuyGoatButton").activeSelf);
        Assert.Equal("$20000", Find("GoatCost").guiText.text);
        // A tap on a locked goat keeps the menu. On goat 2, which is enabled, the tap starts the
        // loading scene for the village with goat 2 chosen.
        Host.Tap(550, 400);
        Assert.Equal("GoatSelectionScene", Application.loadedLevelName);
        Tap("PrevGoatButton", 4);
        Host.Tap(550, 400);
        Assert.Equal("LoadingScene", Application.loadedLevelName);
        Assert.Equal(2, GlobalVariables.g_iCurrentGoatSelected);
        Assert.Equal("Village_Theme", GlobalVariables.g_sSceneToBeLoaded);
    }

    [Fact]
    public void GoatsUnlockAtTheirThresholdsAndTheBuyButtonShowsTheirCost()
    {
        Menu();
        GameObject page = Find("GoatSelection");
        foreach ((int points, int enabled) in new[] { (9999, 1), (10000, 2), (20000, 3), (30000, 4), (40000, 5) })
        {
            // Each pass clears prefs and deactivates the page, so moveToGoatSelectionPage works
            // out the count from the seeded points alone. 9999 gives 1 goat, and each further
            // 10000 adds one more, up to 5 at 40000.
            PlayerPrefs.DeleteAll();
            PlayerPrefs.SetInt(Points, points);
            page.SetActive(false);
            GoatMenuHandler.Instance.moveToGoatSelectionPage();
            Assert.Equal(enabled, Pref(GlobalVariables.g_sEnabledGoat));
        }
        PlayerPrefs.SetInt(GlobalVariables.g_sEnabledGoat, 1);
        foreach (int goat in new[] { 2, 3, 4, 5 })
        {
            page.GetComponent<GoatSelectionHandler>().EnableStoreBuyButton(goat);
            // The cost is (goat - 1) × 10000, e.g. goat 3 costs $20000.
            Assert.Equal("$" + (goat - 1) * 10000, Find("GoatCost").guiText.text);
        }
    }

    [Fact]
    public void GoatIndexIsClampedAndTheEndArrowsHideTillANewVisit()
    {
        Menu();
        ToGoats();
        Assert.False(Find("PrevGoatButton").activeSelf);
        for (int goat = 2; goat <= 5; goat++) Tap("NextGoatButton", 4);
        // Four next taps reach goat 5. The forward arrow hides and the back arrow shows.
        Assert.Equal(5, GoatMenuHandler.Instance.mi_SelectedGoatID);
        Assert.False(Find("NextGoatButton").activeSelf);
        Assert.True(Find("PrevGoatButton").activeSelf);
        Tap("GoatBackButton", 2);
        Tap("VillageThemeButton", 1.5f);
        Tap("TimeTrialButton", 1.5f);
        // A new visit shows the forward arrow again and starts from goat 1 again, since four taps
        // once more reach 5.
        Assert.True(Find("NextGoatButton").activeSelf);
        for (int goat = 2; goat <= 5; goat++) Tap("NextGoatButton", 4);
        // A further tap and a direct ButtonClickAnimationComplete call leave the index at 5 and
        // the name on goat 5.
        Tap("NextGoatButton", 1);
        Assert.Equal(5, GoatMenuHandler.Instance.mi_SelectedGoatID);
        GoatMenuHandler.Instance.ButtonClickAnimationComplete();
        Assert.Equal(5, GoatMenuHandler.Instance.mi_SelectedGoatID);
        Assert.Equal("GoatName5", Find("GoatName").guiTexture.texture.name);
    }

    [Fact]
    public void MenuMoreGamesOpensThePublishersStore()
    {
        Menu();
        Tap("MoreGamesButton", 0.1f);
        // More games logs its click and opens the store search URL.
        Assert.True(Logged("More Games Click"));
        Assert.True(Logged("OpenURL: market://search?q=pub:Sample Studio"));
    }

    [Fact]
    public void GoatHeadChangeSetsARandomIdleAndRingsOnlyOnTheMenuPage()
    {
        Menu();
        GameObject head = Find("GoatHead");
        head.GetComponent<GoatHeadAnimationHandler>().GoatHeadAniamtionChange();
        // The change picks an IdelNo from 0 to 5 and rings the steel hit once. On the settings
        // page, another change adds no sound.
        Assert.InRange(head.GetComponent<Animator>().GetInteger("IdelNo"), 0, 5);
        Assert.Single(Host.Lines, "Sound: mHitSteel");
        Tap("SettingsButton", 1.5f);
        head.GetComponent<GoatHeadAnimationHandler>().GoatHeadAniamtionChange();
        Assert.Single(Host.Lines, "Sound: mHitSteel");
    }
}
