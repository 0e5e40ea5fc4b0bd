// What the loading scene and the levels do: start, the goat's controls, the camera, smashing and
// respawn, humans and goats, vehicles, the city's traffic, pause, achievements, game over and time
// up. In both levels the goat starts at the origin facing +z.
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
    /// <summary>
    /// Prefs key of the running points total. The score asserts below read it through Pref, and the
    /// last test seeds it at 10000.
    /// </summary>
    static readonly string Points = GlobalVariables.g_sTotalPointsScored;

    /// <summary>
    /// Read anew on each use, so it always looks at the Goat of the level currently loaded, not one
    /// kept from an earlier scene.
    /// </summary>
    static Animation Clips => Goat.GetComponent<Animation>();

    [Fact]
    public void LoadingCountsDotsThenLoadsTheChosenScene()
    {
        GlobalVariables.g_sSceneToBeLoaded = "City_Theme";
        Host.LoadLevel("LoadingScene");
        // Timeline of the loading scene: one dot at 0.55 s, three dots at 1.65 s, and the city
        // loaded by 2.05 s. IdelNo 100 is the value the goat head's Animator holds while loading.
        Wait(0.55f);
        Assert.Equal("LOADING.", Find("LoadingText").guiText.text);
        Assert.Equal(100, Find("LoadingGoatHead").GetComponent<Animator>().GetInteger("IdelNo"));
        Wait(1.1f);
        Assert.Equal("LOADING...", Find("LoadingText").guiText.text);
        Wait(0.4f);
        Assert.Equal("City_Theme", Application.loadedLevelName);
    }

    [Fact]
    public void LoadingDotsStartAgainAfterFourAndTheVillageLoadsInHalfASecond()
    {
        // A scene name that loads nothing keeps the loading text cycling, so by 2.2 s the dots
        // have wrapped round to none.
        GlobalVariables.g_sSceneToBeLoaded = "Nowhere";
        Host.LoadLevel("LoadingScene");
        Wait(2.2f);
        Assert.Equal("LOADING", Find("LoadingText").guiText.text);
        GlobalVariables.g_sSceneToBeLoaded = "Village_Theme";
        // Loading the village takes only 0.55 s, while the city was still loading at 1.65 s.
        Host.LoadLevel("LoadingScene");
        Wait(0.55f);
        Assert.Equal("Village_Theme", Application.loadedLevelName);
    }

    [Fact]
    public void LevelShowsTheChosenGoatAndFirstTimeAttackShowsTheInstructions()
    {
        GlobalVariables.g_iCurrentGoatSelected = 3;
        GlobalVariables.mGamePlayMode = eGAMEPLAY_MODE.TIME_ATTACK;
        Host.LoadLevel("Village_Theme");
        Wait(0.1f);
        // Only the chosen goat exists: the other four are not in Host.Objects at all, not merely
        // inactive.
        Assert.True(Find("Goat3").activeSelf);
        Assert.DoesNotContain(Host.Objects, g => new[] { "Goat1", "Goat2", "Goat4", "Goat5" }.Contains(g.name));
        // The level's own loading page is up at 0.1 s and gone by 1.1 s.
        Assert.True(Find("LoadingPage").activeSelf);
        Wait(1);
        Assert.False(Find("LoadingPage").activeSelf);
        Assert.True(Find("Instructions").activeSelf);
        // While the instructions show, the game sits in ShowAchievement, the same state the
        // achievements pop-up uses below. Closing them gives PlayState and the in-game UI.
        Assert.Equal(eGAME_STATE.ShowAchievement, GameplayManager.Instance.mGameState);
        Tap("I_Close", 0.1f);
        Assert.Equal(eGAME_STATE.PlayState, GameplayManager.Instance.mGameState);
        Assert.True(Find("InGameUI").activeSelf);
    }

    [Fact]
    public void LaterTimeAttackPlaysAtOnceAndAchievementModeOpensThePopUp()
    {
        // Level brings the village up straight in PlayState with no instructions page, unlike the
        // first time attack above.
        Level("Village_Theme");
        Assert.False(Find("Instructions").activeSelf);
        Assert.Equal(eGAME_STATE.PlayState, GameplayManager.Instance.mGameState);
        GlobalVariables.mGamePlayMode = eGAMEPLAY_MODE.ACHIEVEMENT;
        Host.LoadLevel("Village_Theme");
        // In achievement mode the pop-up is up by 1.1 s and holds the game in ShowAchievement
        // until A_closeBtn is tapped.
        Wait(1.1f);
        Assert.True(Find("AchievementPopUp").activeSelf);
        Assert.Equal(eGAME_STATE.ShowAchievement, GameplayManager.Instance.mGameState);
        Tap("A_closeBtn", 0.1f);
        Assert.False(Find("AchievementPopUp").activeSelf);
        Assert.Equal(eGAME_STATE.PlayState, GameplayManager.Instance.mGameState);
    }

    // The stick and the jump button belong to the in-game UI: under the achievements pop-up they
    // do nothing.
    [Fact]
    public void StickWalksRunsBacksUpTurnsJumpsAndIdles()
    {
        GlobalVariables.mGamePlayMode = eGAMEPLAY_MODE.ACHIEVEMENT;
        Host.LoadLevel("Village_Theme");
        // Stick and jump are both applied while the pop-up is up. The position still being zero
        // afterwards shows that both were ignored.
        Host.HoldAxis("Vertical", 0.3f);
        Wait(1.1f);
        Host.Press("Jump");
        Assert.Equal(Vector3.zero, Goat.transform.position);
        Tap("A_closeBtn", 1);
        // One second at stick 0.3 moves the goat about 1.5 units along +z, checked to one decimal.
        // The walk loop is logged only once for the whole walk.
        Assert.Equal(1.5f, Goat.transform.position.z, 1);
        Assert.True(Clips.IsPlaying("Walk_Animation"));
        Assert.True(SoundHandler.Instance.mGoatWalkSource.isPlaying);
        Assert.Single(Host.Lines, "Sound: mWalkSound (loop)");
        Host.HoldAxis("Vertical", 1);
        // A single frame at full stick is enough to switch to the run clip and turn Particle1 on.
        Host.Step();
        Assert.True(Clips.IsPlaying("Run_Animation"));
        Assert.True(Goat.GetComponent<CharacterController>().Particle1.activeSelf);
        Host.HoldAxis("Vertical", -1);
        Wait(0.5f);
        Assert.True(Clips.IsPlaying("WalkBack_Animation"));
        Assert.False(Goat.GetComponent<CharacterController>().Particle1.activeSelf);
        Host.HoldAxis("Vertical", 0);
        Wait(0.1f);
        // The test passes if any one of the four idle clips is playing, since the idle clip is not
        // fixed. The walk sound has stopped too.
        Assert.Contains(new[] { "Idle1_Animation", "Idle2_Animation", "Idle3_Animation", "Surprised_Animation" }, Clips.IsPlaying);
        Assert.False(SoundHandler.Instance.mGoatWalkSource.isPlaying);
        Host.Press("Jump");
        // The jump gives an upward velocity at once. The one-second wait lets the goat land before
        // the turn is measured.
        Assert.True(Goat.rigidbody.velocity.y > 0);
        Assert.True(Clips.IsPlaying("Jump_Animation"));
        Wait(1);
        float heading = Goat.transform.eulerAngles.y;
        Stick("Horizontal", 1, 1);
        // Full stick sideways for one second turns the goat 30 degrees, compared to whole degrees.
        // Later tests use this rate, e.g. 3 s for a quarter turn.
        Assert.Equal(heading + 30, Goat.transform.eulerAngles.y, 0);
    }

    [Fact]
    public void CameraFollowsTheGoatTakesTheSideViewBackingUpAndItsButtonCyclesThreeDistances()
    {
        Level("Village_Theme");
        SmooothCamera follow = Camera.main.GetComponent<SmooothCamera>();
        // The camera starts at distance 3, and the button cycles 0.65, 5 and back to 3, so three
        // taps end where they began.
        Assert.Equal(3, follow.distance);
        foreach (float distance in new[] { 0.65f, 5, 3 })
        {
            Tap("CameraButton", 0.1f);
            Assert.Equal(distance, follow.distance);
        }
        Stick("Vertical", 0.3f, 2);
        // Walking straight on, the camera stays on x = 0 and 1 to 4 units behind the goat. Backing
        // up for half a second swings it aside past x = 0.1.
        Assert.Equal(0, Camera.main.transform.position.x, 1);
        Assert.InRange(Goat.transform.position.z - Camera.main.transform.position.z, 1, 4);
        Stick("Vertical", -0.3f, 0.5f);
        Assert.True(Camera.main.transform.position.x > 0.1f);
    }

    [Fact]
    public void WalkingIntoABoxBreaksItScoresOnceAndFloatsItsPoints()
    {
        Level("Village_Theme");
        // The fruit box stands at (0, 0, 5), and 3.5 s at about 1.5 units per second brings the
        // goat onto it.
        Stick("Vertical", 0.3f, 3.5f);
        ObjectID box = Find("FruitBox").GetComponent<ObjectID>();
        Assert.True(box.mb_ISCollided);
        // A smashed box gives every piece a rigidbody, turns its particle on, plays the steel hit
        // and floats a "+1" TextMesh.
        Assert.All(box.objChildren, piece => Assert.NotNull(piece.rigidbody));
        Assert.True(box.mg_Particle.activeSelf);
        Assert.True(Logged("Sound: mHitSteel"));
        Assert.Contains(Host.Objects, g => g.GetComponent<TextMesh>() != null && g.GetComponent<TextMesh>().text == "+1");
        Assert.Equal(1, Pref(Points));
        Assert.Equal("1", Find("DisplayScore").guiText.text);
        // Backing off and walking into the same broken box again leaves the total at 1, so a box
        // scores only while unbroken. The next 2 s reach a second object, and the round score
        // matches the total.
        Stick("Vertical", -1, 0.3f);
        Stick("Vertical", 0.3f, 1);
        Assert.Equal(1, Pref(Points));
        Stick("Vertical", 0.3f, 2);
        Assert.Equal(2, Pref(Points));
        Assert.Equal(2, Pref(GlobalVariables.g_sCurrentScore));
    }

    [Fact]
    public void GoatButtsABodyThatEntersItsTrigger()
    {
        Level("Village_Theme");
        // Three seconds at full sideways stick is 90 degrees at 30 degrees a second, so the goat
        // then walks along +x.
        Stick("Horizontal", 1, 3);
        Host.HoldAxis("Vertical", 0.3f);
        bool butted = false;
        // Up to 150 frames are stepped, stopping at the first frame the butt clip plays.
        for (int frame = 0; frame < 150 && !butted; frame++)
        {
            Host.Step();
            butted = Clips.IsPlaying("Attack1_Animation");
        }
        Assert.True(butted);
    }

    [Fact]
    public void BrokenBoxComesBackOnlyWhenTheGoatIsFarAndTheCameraLooksAway()
    {
        Level("Village_Theme");
        Stick("Vertical", 0.3f, 3.5f);
        GameObject broken = Find("FruitBox");
        // After 0.4 s of running, the goat is still less than 34 units past the box at z = 5, and
        // the broken box is still there.
        Stick("Vertical", 1, 0.4f);
        Wait(0.1f);
        Assert.True(Goat.transform.position.z < 5 + 34);
        Assert.True(broken);
        GameObject cabbage = Find("Cabbage");
        // One more second of running takes the goat farther with the box behind the camera. The
        // old objects are then destroyed, which Unity's bool test of a GameObject reports as
        // false.
        Stick("Vertical", 1, 1);
        Wait(0.2f);
        Assert.False(broken);
        ObjectID fresh = Find("FruitBox").GetComponent<ObjectID>();
        Assert.False(fresh.mb_ISCollided);
        // The replacement box is a new, uncollided object at the same place, (0, 0, 5). The
        // cabbage captured earlier is swapped the same way.
        Assert.Equal(new Vector3(0, 0, 5), fresh.transform.position);
        Assert.False(cabbage);
        Assert.False(Find("Cabbage").GetComponent<ObjectID>().mb_ISCollided);
    }

    [Fact]
    public void BrokenBoxInViewStaysWhenTheGoatBacksAway()
    {
        Level("Village_Theme");
        Stick("Vertical", 0.3f, 3.5f);
        GameObject broken = Find("FruitBox");
        // Backing up for 9 s takes the goat more than 36 units behind the box, while the camera,
        // looking along +z, still has it in view, so the box stays.
        Stick("Vertical", -1, 9);
        Assert.True(Goat.transform.position.z < 5 - 36);
        Assert.True(broken);
    }

    [Fact]
    public void HitHumanGoesRagDollWithBloodScoresAndIsRemovedAfterFiveSeconds()
    {
        Level("Village_Theme");
        // A quarter turn to face +x, then 3.5 s of walking, reaches the first human.
        Stick("Horizontal", 1, 3);
        Stick("Vertical", 0.3f, 3.5f);
        GameObject human = Find("Human1Body");
        // Rag doll means the Animator is off and the rigidbody is non-kinematic. Exactly one
        // BloodParticle is added, and a human is worth 20 points.
        Assert.False(human.GetComponent<Animator>().enabled);
        Assert.False(human.rigidbody.isKinematic);
        Assert.Single(human.transform.GetComponentsInChildren<Transform>(), t => t.name == "BloodParticle");
        Assert.Equal(20, Pref(Points));
        Wait(5);
        Assert.DoesNotContain(Host.Objects, g => g.name == "Human1Body");
    }

    [Fact]
    public void HumansPauseTheirAnimationFarFromTheCamera()
    {
        Level("Village_Theme");
        Animator human = Find("Human1Body").GetComponent<Animator>();
        // 1.2 s of running takes the camera far enough for the human's Animator to be turned off.
        // Three seconds back turn it on again.
        Stick("Vertical", 1, 1.2f);
        Assert.False(human.enabled);
        Stick("Vertical", -1, 3);
        Assert.True(human.enabled);
    }

    [Fact]
    public void HitEnemyGoatGoesRagDollAndScoresOnlyOnce()
    {
        Level("Village_Theme");
        // The enemy goat stands behind the start, so 1.5 s of backing at full stick hits it.
        Stick("Vertical", -1, 1.5f);
        EnemyGoatCharacter enemy = Find("EnemyGoat").GetComponent<EnemyGoatCharacter>();
        Assert.True(enemy.mb_IsCollided);
        Assert.False(enemy.rigidbody.isKinematic);
        // Its Animation component is removed rather than stopped, so Assert.Null holds.
        Assert.Null(enemy.GetComponent<Animation>());
        Assert.Equal(20, Pref(Points));
        // A second collision call is ignored once mb_IsCollided is set, so the 20 points stay 20.
        enemy.OnCollidedWithPlayer(Vector3.forward);
        Assert.Equal(20, Pref(Points));
    }

    [Fact]
    public void GoatGetsInTheCarDrivesItIntoACartAndGetsOut()
    {
        Level("Village_Theme");
        // 6.5 s ahead, a quarter turn left and a short run bring the goat to the car. The
        // three-second wait lets the entry finish.
        Stick("Vertical", 0.3f, 6.5f);
        Stick("Horizontal", -1, 3);
        Stick("Vertical", 1, 0.3f);
        Wait(3);
        GameObject car = GameplayManager.Instance.mg_Car;
        Assert.Equal(eGAME_CONTROLLER.Car, GameplayManager.Instance.mGameContoller);
        Assert.Same(car.transform, Goat.transform.parent);
        // In the car, the goat is its child, sits on GoatSitPos within 0.01, plays the driving
        // clip, wears the costume texture and loses its shadow.
        Assert.True(Vector3.Distance(car.GetComponent<CarUserControl>().GoatSitPos.position, Goat.transform.position) < 0.01f);
        Assert.True(Clips.IsPlaying("CarDriving_Aniamtion"));
        Assert.Equal("GoatCostumeTexture", Goat.GetComponent<CharacterController>()._GoatMat.mainTexture.name);
        Assert.False(Find("Goat_Shadow").activeSelf);
        Stick("Vertical", 1, 0.7f);
        ObjectID cart = Find("Cart").GetComponent<ObjectID>();
        Assert.True(cart.mb_ISCollided);
        // The cart's second piece gets a mass of 5/3, checked to three decimals.
        Assert.Equal(5f / 3, cart.objChildren[1].rigidbody.mass, 3);
        // The total is 7: 1 each for the two objects smashed on the walk and 5 for the cart.
        Assert.Equal(1 + 1 + 5, Pref(Points));
        // 4.5 s after the crash, every cart piece has its collider off.
        Wait(4.5f);
        Assert.All(cart.objChildren, piece => Assert.False(piece.GetComponent<Collider>().enabled));
        Tap("CharacterEnableButton", 0.1f);
        Assert.Equal(eGAME_CONTROLLER.Character, GameplayManager.Instance.mGameContoller);
        Assert.Null(Goat.transform.parent);
        Assert.True(Find("Goat_Shadow").activeSelf);
        // Getting out unparents the goat, brings the shadow back and sets the goat at the car's x
        // and 10 units past the car's z.
        Assert.Equal(car.transform.position.x, Goat.transform.position.x, 2);
        Assert.Equal(car.transform.position.z + 10, Goat.transform.position.z, 2);
    }

    [Fact]
    public void TrafficStopsForTheGoatOnFootGoesOnWhenItLeavesAndAHitStopsItForGood()
    {
        Level("City_Theme");
        Transform traffic = Find("TrafficCar").transform;
        // The traffic car drives along -z. By 7 s it has stopped for the goat on foot, and it
        // stays still for another second.
        Wait(7);
        float stopped = traffic.position.z;
        Wait(1);
        Assert.Equal(stopped, traffic.position.z);
        // Backing the goat away lets the traffic car move on, so its stop depends on where the
        // goat is.
        Stick("Vertical", -0.3f, 1);
        Assert.True(traffic.position.z < stopped);
        Stick("Vertical", -0.3f, 0.5f);
        // Further back, the goat reaches a car and is in it within 3 s. A one-second drive then
        // hits the traffic car and a dustbin.
        Wait(3);
        Assert.Equal(eGAME_CONTROLLER.Car, GameplayManager.Instance.mGameContoller);
        Stick("Vertical", 1, 1);
        Assert.True(traffic.GetComponent<CarAIMovementController>()._isCollision);
        Assert.True(Find("Dustbin").GetComponent<ObjectID>().mb_ISCollided);
        // The crash brings the total to 27. After it, the traffic car stays still for good.
        Assert.Equal(2 + 25, Pref(Points));
        stopped = traffic.position.z;
        Wait(2);
        Assert.Equal(stopped, traffic.position.z);
    }

    [Fact]
    public void TrafficPassesTheParkedCarWithoutStoppingOrScoring()
    {
        Level("City_Theme");
        // The goat makes a 45 degree turn (1.5 s at 30 degrees a second) and runs for half a
        // second. Ten seconds later the traffic car is more than 5 units past the parked Car along
        // -z, has not collided, and nothing has scored.
        Stick("Horizontal", 1, 1.5f);
        Stick("Vertical", 1, 0.5f);
        Wait(10);
        CarAIMovementController traffic = Find("TrafficCar").GetComponent<CarAIMovementController>();
        Assert.True(traffic.transform.position.z < Find("Car").transform.position.z - 5);
        Assert.False(traffic._isCollision);
        Assert.Equal(0, Pref(GlobalVariables.g_sCurrentScore));
    }

    [Fact]
    public void TrafficParksBeyondFiftyAndComesBackWithinIt()
    {
        Level("City_Theme");
        Transform traffic = Find("TrafficCar").transform;
        // Two seconds of running take the goat more than 50 units from the traffic car, which then
        // parks in place. Two seconds back bring the goat within range, and the car drives again.
        Stick("Vertical", 1, 2);
        Assert.True(Vector3.Distance(traffic.position, Goat.transform.position) > 50);
        float parked = traffic.position.z;
        Wait(1);
        Assert.Equal(parked, traffic.position.z);
        Stick("Vertical", -1, 2);
        Assert.True(traffic.position.z < parked);
    }

    [Fact]
    public void CityObjectsSmashUnderTheGoatAndComeBack()
    {
        Level("City_Theme");
        // In the city the sign board lies on the straight path and scores 1.
        Stick("Vertical", 0.3f, 3.5f);
        Assert.True(Find("SignBoard").GetComponent<ObjectID>().mb_ISCollided);
        Assert.Equal(1, Pref(Points));
        // After a quarter turn and 1.5 s of walking, the goat smashes the paper box. Running 1.4 s
        // away brings a fresh, uncollided one.
        Stick("Horizontal", 1, 3);
        Stick("Vertical", 0.3f, 1.5f);
        GameObject broken = Find("PaperBox");
        Assert.True(broken.GetComponent<ObjectID>().mb_ISCollided);
        Stick("Vertical", 1, 1.4f);
        Wait(0.2f);
        Assert.False(broken);
        Assert.False(Find("PaperBox").GetComponent<ObjectID>().mb_ISCollided);
    }

    // With the stick held forward the goat stands still under the pause page (where the jump
    // button does nothing too) until the page has closed, and walks on after.
    [Fact]
    public void PausePageClosesRetriesAndGoesHome()
    {
        Level("Village_Theme");
        // The stick is held forward through the whole pause, so any movement would show.
        Host.HoldAxis("Vertical", 0.3f);
        Tap("PauseButton");
        Assert.True(Find("PausePage").activeSelf);
        Assert.False(Find("InGameUI").activeSelf);
        Assert.Equal(eGAME_STATE.PauseState, GameplayManager.Instance.mGameState);
        Vector3 paused = Goat.transform.position;
        Host.Press("Jump");
        Wait(1);
        Assert.Equal(paused, Goat.transform.position);
        Tap("pause_Close", 0);
        // Close is tapped with no wait, then up to 30 frames are stepped until the in-game UI is
        // back. Even then the state is still PauseState and the goat has not moved, so the UI
        // returns before play resumes.
        for (int frame = 0; frame < 30 && !Find("InGameUI").activeSelf; frame++) Host.Step();
        Assert.Equal(eGAME_STATE.PauseState, GameplayManager.Instance.mGameState);
        Assert.Equal(paused, Goat.transform.position);
        // Half a second more ends the pause: the page closes, PlayState is back and the goat walks
        // on past its paused z.
        Wait(0.5f);
        Assert.False(Find("PausePage").activeSelf);
        Assert.Equal(eGAME_STATE.PlayState, GameplayManager.Instance.mGameState);
        Assert.True(Goat.transform.position.z > paused.z);
        Host.HoldAxis("Vertical", 0);
        Tap("PauseButton");
        // More games opens a store search URL. Retry goes through LoadingScene, and the village is
        // back 0.5 s later.
        Tap("PauseMoreGames", 0.1f);
        Assert.True(Logged("OpenURL: market://search?q=pub:The Game Company"));
        Tap("pause_Retry", 0.3f);
        Assert.Equal("LoadingScene", Application.loadedLevelName);
        Wait(0.5f);
        Assert.Equal("Village_Theme", Application.loadedLevelName);
        // The 1.1 s wait lets the reloaded level reach play before the pause button is tapped.
        // Home then goes through LoadingScene to the menu within 2 s.
        Wait(1.1f);
        Tap("PauseButton");
        Tap("pause_Home", 0.3f);
        Assert.Equal("LoadingScene", Application.loadedLevelName);
        Wait(2);
        Assert.Equal("GoatSelectionScene", Application.loadedLevelName);
    }

    [Fact]
    public void AchievementUnlocksOnceWithItsPopUpAndSoundAndItsButtonOpensTheList()
    {
        // Achievement 5's counter is seeded at 19, so one more count unlocks it.
        Level("Village_Theme", eGAMEPLAY_MODE.ACHIEVEMENT, (GlobalVariables.g_sAchievementCurVal + "5", 19));
        Stick("Vertical", 0.3f, 6.5f);
        // The same walk raises counter 5 by one and counter 1 from nothing to 2, so the two
        // counters count different events.
        Assert.Equal(20, Pref(GlobalVariables.g_sAchievementCurVal + "5"));
        Assert.Equal(2, Pref(GlobalVariables.g_sAchievementCurVal + "1"));
        Assert.Equal(1, Pref(GlobalVariables.g_sAchievementBool + "5"));
        Assert.True(Find("AchievementUnlockHandler").activeSelf);
        Assert.Equal("Achievement 5 Unlocked", Find("AchievementUnlockHandler").guiText.text);
        // The unlock sound plays exactly once, and the message hides within 2 s.
        Assert.Single(Host.Lines, "Sound: mAchievementClip");
        Wait(2);
        Assert.False(Find("AchievementUnlockHandler").activeSelf);
        // Raising counter 5 further after the unlock plays no second sound, since the unlock flag
        // is already 1.
        PlayerPrefs.SetInt(GlobalVariables.g_sAchievementCurVal + "5", 100);
        Wait(0.5f);
        Assert.Single(Host.Lines, "Sound: mAchievementClip");
        Tap("AchievementButton", 0.1f);
        Assert.True(Find("AchievementPopUp").activeSelf);
        Assert.Equal(eGAME_STATE.ShowAchievement, GameplayManager.Instance.mGameState);
    }

    [Fact]
    public void SecondHumanHitEndsTheGameAndItsPageSharesAndGoesHome()
    {
        Level("Village_Theme");
        // The first human hit leaves the game running. Walking on another 3.5 s hits a second
        // human and opens the game-over page.
        Stick("Horizontal", 1, 3);
        Stick("Vertical", 0.3f, 3.5f);
        Assert.False(Find("TaskDone").activeSelf);
        Stick("Vertical", 0.3f, 3.5f);
        Assert.True(Find("TaskDone").activeSelf);
        Assert.False(Find("InGameUI").activeSelf);
        // By 2.5 s one level-fail ad has been shown and time is frozen at scale 0. Home restores
        // scale 1 and loads the menu with no loading scene between.
        Wait(2.5f);
        Assert.Single(Host.Lines, "Ads: ad shown for LEVEL_FAIL");
        Assert.Equal(0, Time.timeScale);
        Tap("TaskDoneShare", 0.1f);
        Assert.True(Logged("Ads: share opened"));
        Tap("TaskDoneHome", 0.1f);
        Assert.Equal("GoatSelectionScene", Application.loadedLevelName);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void TimeUpShowsTheScoresSharesOpensMoreGamesAndRetries()
    {
        Level("Village_Theme");
        Stick("Vertical", 0.3f, 3.5f);
        // OnTimeUp is called directly instead of waiting for the clock. The page, GameOverState
        // and the hidden UI follow at once.
        GameplayManager.Instance.OnTimeUp();
        Assert.True(Find("TimeUpPage").activeSelf);
        Assert.False(Find("InGameUI").activeSelf);
        Assert.Equal(eGAME_STATE.GameOverState, GameplayManager.Instance.mGameState);
        // By 2.7 s both scores read 1, from the box smashed earlier, and the level-fail ad has
        // been logged.
        Wait(2.7f);
        Assert.Equal("1", Find("RoundScore").guiText.text);
        Assert.Equal("1", Find("TotalScore").guiText.text);
        Assert.True(Logged("Ads: ad shown for LEVEL_FAIL"));
        Tap("FB", 0.1f);
        Assert.True(Logged("Ads: share opened"));
        Tap("TU_Moregames", 0.1f);
        Assert.True(Logged("OpenURL: market://search?q=pub:The Game Company"));
        // Retry goes through LoadingScene with the village still set as the scene to load.
        Tap("TU_Retry", 0.3f);
        Assert.Equal("LoadingScene", Application.loadedLevelName);
        Assert.Equal("Village_Theme", GlobalVariables.g_sSceneToBeLoaded);
    }

    [Fact]
    public void EveryThirdTimeUpAsksForARatingAndExactly10000PointsAskToUnlock()
    {
        Level("Village_Theme", eGAMEPLAY_MODE.TIME_ATTACK, (Points, 10000));
        // Before each of the first three time-ups there is no rating request, and the third
        // time-up adds exactly one.
        for (int time = 1; time <= 3; time++)
        {
            Assert.DoesNotContain(Host.Lines, l => l.Contains("SHOWRATING"));
            GameplayManager.Instance.OnTimeUp();
        }
        Assert.Single(Host.Lines, "Android: com.example.passmsg.MainActivity.SHOWRATING()");
        // With the total at exactly 10000, the unlock alert appears by 2.6 s. Home sets the menu
        // as the next scene.
        Wait(2.6f);
        Assert.Contains(Host.Lines, l => l.StartsWith("Alert: Do you want to unlock all"));
        Tap("TU_Home", 0.3f);
        Assert.Equal("GoatSelectionScene", GlobalVariables.g_sSceneToBeLoaded);
    }
}
