// The four scenes the game loads, put together in code as the engine's editor would: objects, the
// game's components and the fields a scene sets. References the code reads across objects are
// wired for real; every other serialized or public reference left unset gets a blank placeholder
// named after the field. Buttons start where the code's exit animation leaves them.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Builds each level's objects in code when Host loads it, mostly at creation, so objects wake in
/// the order they are made; the Menu builder relies on that order for its camera. The builders
/// share small helpers: Obj makes objects, Button and Label make screen items, Set writes named
/// fields by reflection, and Fill supplies placeholders for whatever Set left unset.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Program loads GoatSelectionScene by name right after this call, which runs Menu;
    /// Village_Theme and City_Theme share one builder and differ only by its city flag.
    /// </summary>
    public static void Register()
    {
        Host.RegisterLevel("GoatSelectionScene", Menu);
        Host.RegisterLevel("LoadingScene", Loading);
        Host.RegisterLevel("Village_Theme", () => Level(false));
        Host.RegisterLevel("City_Theme", () => Level(true));
    }

    /// <summary>
    /// The parent is set before the position, so x, y, z are local to the parent; with no parent
    /// they are world coordinates. An object made inactive also hides its children, because
    /// Program.Screen and Show test activeInHierarchy.
    /// </summary>
    public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, bool active = true)
    {
        GameObject g = new GameObject(name);
        if (parent != null) g.transform.parent = parent.transform;
        g.transform.localPosition = new Vector3(x, y, z);
        g.SetActive(active);
        return g;
    }

    // A screen button: its GUITexture is w x h pixels with its lower left corner at (x, y), in
    // shares of the screen.
    static GameObject Button(string name, GameObject parent, float x, float y, float w = 100, float h = 60)
    {
        // A zero scale leaves the pixel inset as the whole size of the GUITexture's rect, so the
        // rect is w by h pixels at the position's share of the screen. For example, x 0.42 on a
        // 1000-pixel-wide screen puts the left edge at pixel 420.
        GameObject g = Obj(name, parent, x, y);
        g.transform.localScale = Vector3.zero;
        GUITexture texture = g.AddComponent<GUITexture>();
        texture.texture = new Texture2D { name = name, width = (int)w, height = (int)h };
        texture.pixelInset = new Rect(0, 0, w, h);
        return g;
    }

    static GameObject Label(string name, GameObject parent, float x, float y, string text = "")
    {
        GameObject g = Obj(name, parent, x, y);
        g.AddComponent<GUIText>().text = text;
        return g;
    }

    /// <summary>
    /// A negative scale shrinks the rect by that share of the screen. On a 1000-pixel-wide screen,
    /// x -0.18 takes a 200-pixel button down to 20 pixels. On a 1280-pixel-wide screen its width
    /// drops below zero, and Program.Screen skips it, since it lists only rects with a positive
    /// size.
    /// </summary>
    static GameObject Hidden(GameObject button, float x, float y)
    {
        button.transform.localScale = new Vector3(x, y, 0);
        return button;
    }

    /// <summary>
    /// Only the alpha drops to zero, and the texture stays enabled, so Program.Screen still lists
    /// the button, with alpha 0, while its rect is on screen.
    /// </summary>
    static GameObject Clear(GameObject g)
    {
        g.guiTexture.color = new Color(1, 1, 1, 0);
        return g;
    }

    /// <summary>
    /// Returns the component so that Fill can wrap the call: the fields set here are then no longer
    /// null, and Fill leaves them alone.
    /// </summary>
    static T Set<T>(T c, params (string field, object value)[] values) where T : Component
    {
        foreach ((string field, object value) in values)
            Field(c.GetType(), field).SetValue(c, value);
        return c;
    }

    /// <summary>
    /// Looks up the name on the type and then on each base type in turn. A name that no type
    /// declares walks up past object, whose BaseType is null, and the call then throws, so a
    /// misspelled field stops the scene from being built.
    /// </summary>
    static FieldInfo Field(Type type, string name) =>
        type.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) ?? Field(type.BaseType, name);

    // A blank placeholder for each serialized or public reference of the game's script that is
    // still unset, but those named in keepNull.
    static T Fill<T>(T c, params string[] keepNull) where T : Component
    {
        // Climbs from the component's own type through its base types for as long as they belong
        // to the game's assembly (the one holding GameplayManager), so engine base classes such as
        // MonoBehaviour are never touched.
        for (Type t = c.GetType(); t.Assembly == typeof(GameplayManager).Assembly; t = t.BaseType)
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                // Private fields without SerializeField, fields that already hold a value and
                // fields named in keepNull all stay as they are. A field whose type matches none
                // of the branches below, such as an array, a string or a number, is also left
                // unchanged.
                if (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.GetValue(c) != null || keepNull.Contains(f.Name)) continue;
                Type type = f.FieldType;
                // Each placeholder object is a new child of the component's own object, named
                // after the field it fills.
                if (type == typeof(GameObject)) f.SetValue(c, Obj(f.Name, c.gameObject));
                else if (type == typeof(Transform)) f.SetValue(c, Obj(f.Name, c.gameObject).transform);
                else if (typeof(Component).IsAssignableFrom(type)) f.SetValue(c, Obj(f.Name, c.gameObject).AddComponent(type));
                else if (type == typeof(Texture) || type == typeof(Texture2D)) f.SetValue(c, new Texture2D { name = f.Name });
                else if (type == typeof(Material)) f.SetValue(c, new Material { name = f.Name });
                else if (type == typeof(AudioClip)) f.SetValue(c, new AudioClip { name = f.Name });
                else if (type == typeof(AnimationClip)) f.SetValue(c, new AnimationClip { name = f.Name });
            }
        return c;
    }

    static void Path(string name, params Vector3[] nodes)
    {
        // The path is found by its pathName, which equals the object's name. The nodes are
        // appended to the list the component already holds.
        iTweenPath path = Obj(name).AddComponent<iTweenPath>();
        path.pathName = name;
        path.nodes.AddRange(nodes);
    }

    // What every scene has: the sound player, the in-app store and the native alert's listener.
    static void Services()
    {
        // SoundHandler gets placeholders for its unset clips and other references.
        Fill(Obj("SoundHandler").AddComponent<SoundHandler>());
        Obj("DaldaLorInApps").AddComponent<DaldaLorInApps>().allSkus =
            new[] { "no_ads", "all_goats", "all_goats_and_levels", "all_levels", "sku_4", "sku_5" };
        Obj("NativeAlert").AddComponent<NativeAlertExample>();
    }

    // The menu faces heading 180 (towards -z), so that its page turns of 30 degrees each way stay
    // well inside 0..360: the camera script turns by blending Euler angles as vectors.
    static readonly Quaternion MenuHeading = Quaternion.Euler(0, 180, 0);

    /// <summary>
    /// Gives the camera's spot for viewing menu goat n. For example, n 2 gives (-8, 1, -4).
    /// MenuGoat2 stands at (-8, 0, -10), so a camera there facing heading 180 (toward -z) sees the
    /// goat 6 units ahead.
    /// </summary>
    static Vector3 GoatView(int n) => new Vector3(-n * 4, 1, -4);

    static void Menu()
    {
        Services();
        GameObject menuPos = Obj("MenuPos", null, 0, 2, 10);
        menuPos.transform.rotation = MenuHeading;
        // The first node is where Main Camera is made, (0, 30, 80), and the last is MenuPos's
        // world position, (0, 2, 10).
        Path("InitialEntryAnimation", new Vector3(0, 30, 80), new Vector3(-15, 15, 40), new Vector3(0, 2, 20), menuPos.transform.position);
        for (int n = 1; n <= 5; n++)
        {
            // Runs from goat n-1's view to goat n's view by way of a side point. For n 1 this is
            // (0, 1, -4), then (-2, 2, -3), then (-4, 1, -4).
            Path("CameraFocusOnGoat" + n, GoatView(n - 1), GoatView(n) + new Vector3(2, 1, 1), GoatView(n));
            // Both walking paths of goat n end at the goat's own start, (-4n, 0, -10): the first
            // swings out to z -14, the second to z -6.
            Path("Goat" + n + "Path1", new Vector3(-n * 4, 0, -12), new Vector3(-n * 4 - 1, 0, -14), new Vector3(-n * 4, 0, -10));
            Path("Goat" + n + "Path2", new Vector3(-n * 4, 0, -8), new Vector3(-n * 4 + 1, 0, -6), new Vector3(-n * 4, 0, -10));
        }
        GameObject head = Obj("GoatHead");
        head.AddComponent<Renderer>();
        head.AddComponent<Animator>();
        head.AddComponent<GoatHeadAnimationHandler>();
        // Made here, but its fields are only set further down, once every page and button it
        // refers to exists.
        GoatMenuHandler menu = Obj("GoatMenuHandler").AddComponent<GoatMenuHandler>();

        GameObject menuPage = Obj("MenuButtons");
        // A negative y starts these buttons below the bottom edge. Program.Screen lists a button
        // only while its rect overlaps the screen.
        GameObject play = Button("PlayButton", menuPage, 0.42f, -0.2f, 150, 80), store = Button("StoreButton", menuPage, 0.37f, -0.15f),
            settings = Button("SettingsButton", menuPage, 0.47f, -0.15f), more = Button("MoreGamesButton", menuPage, 0.57f, -0.15f);
        // The same button objects are also handed to GoatMenuHandler further down, so both scripts
        // refer to one set of buttons.
        Set(menuPage.AddComponent<MenuButtonsHandler>(), ("mg_PlayButton", play), ("mg_SettingsButton", settings), ("mg_StoreButton", store),
            ("mg_MoreGames", more), ("mg_Title", Clear(Button("Title", menuPage, 0.3f, 0.75f, 500, 100))));

        // Every page except the menu page starts inactive, so none of its buttons or texts show up
        // in Program.Screen.
        GameObject themePage = Obj("ThemeSelection", active: false);
        GameObject village = Button("VillageThemeButton", themePage, 0.1f, -0.42f, 300, 200), city = Button("CityThemeButton", themePage, 0.52f, -0.42f, 300, 200),
            themeBack = Button("ThemeBackButton", themePage, 0.02f, 1.1f);
        Set(themePage.AddComponent<ThemeSelectionHandler>(), ("mg_VillageThemeBtn", village), ("mg_CityThemeBtn", city), ("mg_ThemeBackBtn", themeBack),
            ("mg_BG", Clear(Button("ThemeBG", themePage, 0.05f, 0.05f, 1152, 720))), ("mg_Title", Button("ThemeTitle", themePage, 0.32f, 1.25f, 400, 80)),
            ("mg_AvaliablePoints", Label("ThemePoints", themePage, 0.8f, 0.95f)), ("mg_CityIndicator", Button("CityLock", themePage, 0.6f, 0.45f, 60, 60)));
        // This texture is disabled, so Program.Screen does not list it as long as it stays
        // disabled.
        menu.unlockalllevels = Button("UnlockAllLevels", themePage, 0.8f, 0.85f).guiTexture;
        menu.unlockalllevels.enabled = false;

        GameObject modePage = Obj("ModeSelection", active: false);
        // The mode buttons start shrunk by Hidden, with -0.18 of the screen's width and -0.12 of
        // its height.
        GameObject freeRoam = Hidden(Button("FreeRoamButton", modePage, 0.15f, 0.35f, 200, 90), -0.18f, -0.12f),
            timeTrial = Hidden(Button("TimeTrialButton", modePage, 0.55f, 0.35f, 200, 90), -0.18f, -0.12f), modeClose = Clear(Button("ModeCloseButton", modePage, 0.9f, 0.85f));
        Set(modePage.AddComponent<ModeSelectionHandler>(), ("mg_FreeRoamBtn", freeRoam), ("mg_TimeTrailBtn", timeTrial), ("mg_CloseBtn", modeClose),
            ("mg_BG", Obj("ModeBG", modePage)), ("mg_Title", Button("ModeTitle", modePage, 0.32f, 1.25f, 400, 80)));
        // Unlike the two unlock textures, this lock image is left enabled.
        menu.lockimg = Button("FreeRoamLock", modePage, 0.2f, 0.5f, 60, 60).guiTexture;

        GameObject goatPage = Obj("GoatSelection", active: false);
        GameObject next = Clear(Button("NextGoatButton", goatPage, 0.9f, 0.6f, 100, 80)), prev = Clear(Button("PrevGoatButton", goatPage, 0.02f, 0.6f, 100, 80)),
            goatBack = Button("GoatBackButton", goatPage, 0.02f, 1.1f), goatName = Button("GoatName", goatPage, 0.3f, -0.4f, 400, 60);
        GameObject buy = Button("BuyGoatButton", goatPage, 0.45f, 0.22f, 120, 60);
        // This handler's mg_Text and mg_AvaliablePoints take the GUIText components, while
        // ThemeSelectionHandler's mg_AvaliablePoints takes the object itself.
        Set(goatPage.AddComponent<GoatSelectionHandler>(), ("mg_NextButton", next), ("mg_PrevButton", prev), ("mg_BackButton", goatBack),
            ("mg_GoatName", goatName), ("mg_GoatTitle", Button("GoatTitle", goatPage, 0.33f, 1.2f, 400, 80)), ("mg_StoreBuyButton", buy),
            ("mg_Text", Label("GoatCost", buy, 0.01f, 0.03f).guiText), ("mg_AvaliablePoints", Label("GoatPoints", goatPage, 0.8f, 0.95f).guiText));
        menu.unlockallgoats = Button("UnlockAllGoats", goatPage, 0.75f, 0.02f).guiTexture;
        menu.unlockallgoats.enabled = false;

        GameObject storePage = Obj("Store", active: false);
        GameObject noAds = Button("NoAdsButton", storePage, 0.025f, -0.5f, 300, 200), allGoats = Button("AllGoatsButton", storePage, 0.35f, -0.5f, 300, 200),
            all = Button("AllGoatsAndLevelsButton", storePage, 0.66f, -0.5f, 300, 200), storeHome = Button("StoreHomeButton", storePage, 0.25f, -0.3f),
            storeMore = Button("StoreMoreGamesButton", storePage, 0.6f, -0.3f);
        // The store handler gets the buttons twice: as objects through Set, and as GUITextures
        // through its three public fields below.
        StorePageHandler storeHandler = storePage.AddComponent<StorePageHandler>();
        Set(storeHandler, ("mg_Title", Button("StoreTitle", storePage, 0.33f, 1.1f, 400, 80)), ("mg_NoAds", noAds), ("mg_BuyAllGoats", allGoats),
            ("mg_BuyAll", all), ("mg_HomeBtn", storeHome), ("mg_MoreGamesBtn", storeMore));
        storeHandler.Noads = noAds.guiTexture;
        storeHandler.buy_allGoats = allGoats.guiTexture;
        storeHandler.buy_allGoats_levels = all.guiTexture;

        GameObject settingsPage = Obj("Settings", active: false);
        GameObject settingsBack = Button("SettingsBackButton", settingsPage, 0.2f, -0.3f), sound = Button("SoundButton", settingsPage, 0.41f, -0.3f),
            settingsMore = Button("SettingsMoreGamesButton", settingsPage, 0.6f, -0.3f), promo = Button("PromoCodeButton", settingsPage, 0.385f, -0.3f);
        // The mute script sits on the sound button itself, and Fill gives placeholders for its
        // unset references.
        Fill(sound.AddComponent<mute>());
        Set(settingsPage.AddComponent<SettingsPageHandler>(), ("mg_Base", Obj("SettingsBase", settingsPage, 0.25f, 1.1f)), ("mg_BackButton", settingsBack),
            ("mg_MoreGames", settingsMore), ("mg_PromoCode", promo), ("mg_SoundButton", sound));

        // The page fields take the page objects, not their handler components. Field names such as
        // mg_ModeSeletionHandler must match the script's spelling exactly, or Field throws.
        Set(menu, ("mg_MenuPagePos", menuPos), ("mg_MenuPage_PlayButton", play), ("mg_MenuPage_StoreButton", store),
            ("mg_MenuPage_SettingsButton", settings), ("mg_MenuPage_MoreGames", more),
            ("mg_MenuPage_CharacterSelectionButton", Button("CharacterSelectionButton", menuPage, 0.9f, 0.02f)),
            ("mg_GoatName", goatName), ("mArr_GoatNameTexture", Enumerable.Range(1, 5).Select(n => (Texture)new Texture2D { name = "GoatName" + n }).ToArray()),
            ("mg_NextButton", next), ("mg_PrevButton", prev), ("mg_CharacterSelection_BackButton", goatBack),
            ("mg_VillageThemeButton", village), ("mg_CityThemeButton", city), ("mg_ThemeBackButton", themeBack),
            ("mg_FreeRoamButton", freeRoam), ("mg_TimeTrailButton", timeTrial), ("mg_ModeSelectionCloseButton", modeClose),
            ("mg_StoreCloseButton", storeHome), ("mg_StoreMoregames", storeMore),
            ("mg_SettingsCloseButton", settingsBack), ("mg_SettingsMoreGames", settingsMore), ("mg_SettingsPromo", promo),
            ("mg_MenuButtonsHandler", menuPage), ("mg_GoatSelectionHandler", goatPage), ("mg_ThemeSelectionHandler", themePage),
            ("mg_ModeSeletionHandler", modePage), ("mg_StorePageHandler", storePage), ("mg_SetitngsPageHandler", settingsPage));

        // The goats stand 4 units apart along -x at z -10. Goat n has ID n and every animation
        // speed set to 1.
        for (int n = 1; n <= 5; n++)
        {
            GameObject goat = Obj("MenuGoat" + n, null, -n * 4, 0, -10);
            MenuGoatManager manager = goat.AddComponent<MenuGoatManager>();
            Set(manager, ("m_Animtion", goat.AddComponent<Animation>()), ("mi_GoatID", n), ("mf_Idle1Speed", 1f), ("mf_Idle2Speed", 1f),
                ("mf_EatSpeed", 1f), ("mf_RoarSpeed", 1f), ("mf_GoatWalkSpeed", 1f));
            // Runs after Set, so only the references Set left unset receive placeholders.
            Fill(manager);
        }

        // Made last, so that the camera wakes after the menu buttons: until its Awake lowers the
        // flag they raise, taps would be ignored and the intro could not be skipped.
        GameObject camera = Obj("Main Camera", null, 0, 30, 80);
        // The tag is what lets Camera.main find this camera.
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        // GoatSelectionPos is GoatView(1) with the menu's heading, so goat selection opens facing
        // MenuGoat1 at (-4, 0, -10).
        GameObject goatPos = Obj("GoatSelectionPos", null, -4, 1, -4);
        goatPos.transform.rotation = MenuHeading;
        // The page spots lie in a row at y 2, z 10: settings and store at +10 and +20 on x, theme
        // and mode at -10 and -20, and the menu itself at 0.
        Set(camera.AddComponent<MenuPageCameraScript>(), ("mg_MenuPos", menuPos), ("mg_SettingsPos", Obj("SettingsPos", null, 10, 2, 10)),
            ("mg_ThemePos", Obj("ThemePos", null, -10, 2, 10)), ("mg_ModePos", Obj("ModePos", null, -20, 2, 10)),
            ("mg_StorePos", Obj("StorePos", null, 20, 2, 10)), ("mg_GoatSelectonStartPos", goatPos));
    }

    static void Loading()
    {
        // The label is made without a parent and already holds "LOADING".
        Set(Obj("LoadingPage").AddComponent<LoadingPage>(), ("LoadingText", Label("LoadingText", null, 0.45f, 0.1f, "LOADING")));
        GameObject head = Obj("LoadingGoatHead");
        head.AddComponent<Renderer>();
        head.AddComponent<Animator>();
        head.AddComponent<GoatHeadAnimationHandlerLoading>();
    }

    // The smashables: name, type, the tag of its pieces and the ObjectsHandler prefab field.
    static readonly (string name, eOBJECT_TYPE type, string tag, string prefab)[] Kinds =
    {
        ("FruitBox", eOBJECT_TYPE.APPLE_FRUIT_BOX, "FruitBox", "mp_AppleBox"),
        ("WoodenBox", eOBJECT_TYPE.WOODEN_BOX_1, "WoodenBox", "mp_WoodenBox1"),
        ("Barrel", eOBJECT_TYPE.BARREL, "Barrel", "mp_Barrel"),
        ("Cart", eOBJECT_TYPE.CART, "Cart", "mp_Cart"),
        ("Cabbage", eOBJECT_TYPE.CABBAGE, "Cabbage", "mp_Cabbage"),
        ("SignBoard", eOBJECT_TYPE.CITY_STREETSIGN_1, "SignBoard", "mp_CITY_StreetSign1"),
        ("Dustbin", eOBJECT_TYPE.CITY_DUSTBIN, "Dustbin", "mp_CITY_DustBin"),
        ("PaperBox", eOBJECT_TYPE.CITY_PAPERBOX, "PaperBox", "mp_CITY_PaperBox"),
    };

    // A parent with ObjectID over two tagged pieces with colliders and an inactive particle.
    static GameObject Smashable(string kind, float x, float z)
    {
        // The prefab field is not used here. A kind missing from Kinds makes First throw.
        var (name, type, tag, _) = Kinds.First(k => k.name == kind);
        GameObject root = Obj(name, null, x, 0, z);
        ObjectID id = root.AddComponent<ObjectID>();
        id.mObjectType = type;
        // The two pieces sit 0.25 either side of the root along local x.
        id.objChildren = new[] { -0.25f, 0.25f }.Select(dx => Obj(name + "Piece", root, dx)).ToArray();
        foreach (GameObject piece in id.objChildren)
        {
            // The pieces carry the tag and the colliders; the root has neither.
            piece.tag = tag;
            piece.AddComponent<Collider>();
        }
        // The particle starts inactive under the root.
        id.mg_Particle = Obj(name + "Particle", root, active: false);
        return root;
    }

    static GameObject Asset(GameObject g)
    {
        Host.MakeAsset(g);
        return g;
    }

    /// <summary>
    /// Tagged Vehicles with a heavy, damped body (mass 1000, drag 1). The goat's seat is 0.8 above
    /// the vehicle's origin.
    /// </summary>
    static GameObject Vehicle(string name, float x, float z, float radius)
    {
        GameObject vehicle = Obj(name, null, x, 0, z);
        vehicle.tag = "Vehicles";
        Rigidbody body = vehicle.AddComponent<Rigidbody>();
        body.mass = 1000;
        body.drag = 1;
        vehicle.AddComponent<Collider>().radius = radius;
        // CarUserControl treats this vehicle as the car only if it is GameplayManager's mg_Car;
        // any other vehicle counts as the bike.
        vehicle.AddComponent<CarUserControl>().GoatSitPos = Obj("GoatSitPos", vehicle, 0, 0.8f, 0).transform;
        vehicle.AddComponent<ObjectRotationScript>();
        vehicle.AddComponent<CarCollisionHandler>();
        return vehicle;
    }

    static void Human(string name, float x, float z, GameObject blood)
    {
        GameObject root = Obj(name, null, x, 0, z);
        // The root carries the CHARACTER type. The tagged body below holds the collider, the
        // physics and the scripts.
        root.AddComponent<ObjectID>().mObjectType = eOBJECT_TYPE.CHARACTER;
        GameObject body = Obj(name + "Body", root);
        body.tag = "Character";
        body.AddComponent<Animator>();
        body.AddComponent<Collider>();
        body.AddComponent<Rigidbody>();
        // Both humans share one blood particle asset.
        body.AddComponent<HumoidCollision>().BloodParticle = blood;
        body.AddComponent<RagdollController>();
        body.AddComponent<CharacterAnimator>().idle = true;
    }

    static GameObject Goat(int n, GameObject taskDone, GameObject ui)
    {
        // All five goats start inactive. Each one is tagged Player and has a body of radius 0.6,
        // plus a head trigger 0.8 ahead along +z.
        GameObject goat = Obj("Goat" + n, active: false);
        goat.tag = "Player";
        goat.AddComponent<Rigidbody>().mass = 100;
        Collider body = goat.AddComponent<Collider>();
        body.radius = 0.6f;
        Collider head = Obj("HeadTrigger", goat, 0, 0, 0.8f).AddComponent<Collider>();
        head.isTrigger = true;
        Obj("CamLookAt", goat, 0, 1, 0);
        Obj("Target2", goat, 2, 1, 0);
        Obj("carAngle", goat, 0, 1.5f, 0);
        Obj("Goat_Shadow", goat);
        CharacterController controller = goat.AddComponent<CharacterController>();
        controller.m_Animation = goat.AddComponent<Animation>();
        controller.mc_Colliders = new[] { body, head };
        // Set before Fill. Fill would not fill this array anyway, since it handles no array types.
        Set(controller, ("GoatTextures", new Texture[] { new Texture2D { name = "GoatTexture" }, new Texture2D { name = "GoatCostumeTexture" } }));
        Fill(controller);
        // Each goat's collision controller gets the shared TaskDone object and the in-game UI.
        GoatCollisionController collision = goat.AddComponent<GoatCollisionController>();
        collision.gg = taskDone;
        collision.ui = ui;
        return goat;
    }

    // Village_Theme and City_Theme: the goat starts at the origin facing +z.
    static void Level(bool city)
    {
        // Made before everything else in the level, so it wakes first.
        GameplayManager manager = Obj("GameplayManager").AddComponent<GameplayManager>();
        Services();
        GameObject camera = Obj("Main Camera", null, 0, 2, -4);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        // These three are left null rather than pointed at blank children.
        SmooothCamera follow = Fill(camera.AddComponent<SmooothCamera>(), "target", "target2", "CarAngle");

        GameObject ui = Obj("InGameUI");
        Obj("MobileJoystick", ui);
        Button("PauseButton", ui, 0.93f, 0.88f, 80, 80).AddComponent<ButtonScalingAnimation>();
        Button("AchievementButton", ui, 0.84f, 0.88f, 80, 80);
        Button("CameraButton", ui, 0.75f, 0.88f, 80, 80);
        Button("Jump Button", ui, 0.85f, 0.1f, 120, 120);
        Button("CharacterEnableButton", ui, 0.85f, 0.35f);
        Button("CarEnableButton", ui, 0.75f, 0.35f);
        Button("BikeEnableButton", ui, 0.65f, 0.35f);
        Button("ScoreImg", ui, 0.02f, 0.88f, 150, 60);
        Button("TimeImg", ui, 0.2f, 0.88f, 150, 60);
        Label("DisplayScore", ui, 0.05f, 0.92f);
        // Unlike the other in-game labels and buttons, this one has no parent and starts below the
        // screen.
        Label("ScoreIndicator", null, 0.5f, -0.1f);

        GameObject pause = Obj("PausePage");
        // The four pause buttons sit 0.15 apart, at x 0.3, 0.45, 0.6 and 0.75, and each starts
        // shrunk by Hidden.
        GameObject[] pauseButtons = new[] { "pause_Retry", "pause_Home", "PauseSound", "PauseMoreGames" }
            .Select((name, i) => Hidden(Button(name, pause, 0.3f + i * 0.15f, 0.45f, 100, 80), -0.17f, -0.11f)).ToArray();
        GameObject pauseClose = Clear(Button("pause_Close", pause, 0.9f, 0.85f, 80, 80));
        pauseClose.AddComponent<ButtonScalingAnimation>();
        Fill(Set(pause.AddComponent<PausePageHandler>(), ("mg_Retry", pauseButtons[0]), ("mg_Home", pauseButtons[1]), ("mg_Sound", pauseButtons[2]),
            ("mg_MG", pauseButtons[3]), ("mg_Close", pauseClose), ("mg_Title", Button("PauseTitle", pause, 0.33f, 1.2f, 400, 80))));

        GameObject timeUp = Obj("TimeUpPage");
        // The share buttons sit 0.09 apart, at x 0.315, 0.405, 0.495 and 0.585.
        GameObject[] shares = new[] { "FB", "Twitter", "Messanger", "Whatsapp" }
            .Select((name, i) => Button(name, timeUp, 0.315f + i * 0.09f, -0.3f, 80, 60)).ToArray();
        // The two score labels start at x 1.48, right of the screen. Program.Screen lists texts
        // without any position check.
        Fill(Set(timeUp.AddComponent<TimeUpHandler>(), ("mg_Score", Label("RoundScore", timeUp, 1.48f, 0.66f)),
            ("mg_TotalScore", Label("TotalScore", timeUp, 1.48f, 0.52f)), ("mg_FB", shares[0]), ("mg_Twitter", shares[1]),
            ("mg_Messanger", shares[2]), ("mg_WhatsApp", shares[3]), ("mg_Retry", Button("TU_Retry", timeUp, 0.41f, -0.3f, 120, 60)),
            ("mg_Home", Button("TU_Home", timeUp, 0.25f, -0.3f)), ("mg_MG", Button("TU_Moregames", timeUp, 0.55f, -0.3f))));

        GameObject instructions = Obj("Instructions");
        GameObject iClose = Button("I_Close", instructions, 0.45f, 0.2f, 120, 60);
        GameObject popUp = Obj("AchievementPopUp");
        popUp.AddComponent<AchievementsHandler>();
        GameObject aClose = Button("A_closeBtn", popUp, 0.45f, 0.2f, 120, 60);
        GameObject unlock = Label("AchievementUnlockHandler", null, 0.35f, 0.6f);
        unlock.AddComponent<AchievementAnimationScript>();
        // TaskDone starts inactive; its home and share buttons are handed over as GUITextures.
        GameObject taskDone = Obj("TaskDone", active: false);
        bg_taskdone done = taskDone.AddComponent<bg_taskdone>();
        done.home = Button("TaskDoneHome", taskDone, 0.4f, 0.3f, 120, 60).guiTexture;
        done.share = Button("TaskDoneShare", taskDone, 0.55f, 0.3f, 120, 60).guiTexture;

        // The goats are built as array entries 0 to 4 and go to the fields _Goat1 to _Goat5.
        GameObject[] goats = Enumerable.Range(1, 5).Select(n => Goat(n, taskDone, ui)).ToArray();
        // The bike is built before the car, so with objects waking in creation order,
        // CarUserControl.Instance is left on the car. The car's spot depends on the theme: (-4, 0,
        // -4) in the city, (-8, 0, 12) in the village.
        GameObject bike = Vehicle("Bike", 30, -30, 1), car = Vehicle("Car", city ? -4 : -8, city ? -4 : 12, 1.5f);
        GameObject scoring = Asset(Obj("ScoringText"));
        scoring.AddComponent<TextMesh>();
        manager.mg_Car = car;
        manager.mg_Bike = bike;
        // The loading page is a button covering 1280 by 800 pixels from the screen's corner.
        Fill(Set(manager, ("AchievementUnlockHandler", unlock), ("LoadingPage", Button("LoadingPage", null, 0, 0, 1280, 800)),
            ("InGameUI", ui), ("PausePage", pause), ("TimeOut", timeUp), ("Instructions", instructions), ("A_closeBtn", aClose),
            ("AchievementPopUp", popUp), ("_3DScoringText", scoring), ("CameraObjScript", follow), ("I_Close", iClose),
            ("_Goat1", goats[0]), ("_Goat2", goats[1]), ("_Goat3", goats[2]), ("_Goat4", goats[3]), ("_Goat5", goats[4])));

        ObjectsHandler objects = Obj("ObjectsHandler").AddComponent<ObjectsHandler>();
        // All eight kinds get a prefab built at the origin, in both themes, each written to its
        // own ObjectsHandler field.
        foreach (var kind in Kinds) Set(objects, (kind.prefab, Asset(Smashable(kind.name, 0, 0))));
        Fill(objects);

        GameObject blood = Asset(Obj("BloodParticle"));
        Human("Human1", 6, 0, blood);
        Human("Human2", 10, 0, blood);

        // The enemy goat is the village's only: the city's collision handler has no case for it.
        if (!city)
        {
            // The enemy starts 6 units behind the player's goat, which starts at the origin facing
            // +z.
            GameObject enemy = Obj("EnemyGoat", null, 0, 0, -6);
            enemy.tag = "EnemyGoat";
            enemy.AddComponent<Rigidbody>();
            Collider enemyBody = enemy.AddComponent<Collider>();
            enemyBody.radius = 0.6f;
            // Its _boxCollider is the same collider that serves as its body.
            Fill(Set(enemy.AddComponent<EnemyGoatCharacter>(), ("m_Animtion", enemy.AddComponent<Animation>()), ("_boxCollider", enemyBody)));
            Smashable("FruitBox", 0, 5);
            Smashable("WoodenBox", 0, 9);
            Smashable("Barrel", 8, 12);
            Smashable("Cabbage", 0, 14);
            Smashable("Cart", -8, 24);
            return;
        }
        // The city has only these three smashables.
        Smashable("SignBoard", 0, 5);
        Smashable("Dustbin", -4, 3);
        Smashable("PaperBox", 3, 5);
        // Tagged Car, not Vehicles, this car has no Rigidbody or CarUserControl.
        GameObject traffic = Obj("TrafficCar", null, -4, 0, 40);
        traffic.tag = "Car";
        traffic.AddComponent<Collider>().radius = 1.5f;
        // It starts at the second waypoint. The line between its waypoints, x -4 from z -40 to 40,
        // passes the city's parked car at (-4, 0, -4).
        traffic.AddComponent<hoMove>().waypoints = new[] { new Vector3(-4, 0, -40), new Vector3(-4, 0, 40) };
        traffic.AddComponent<CarAIMovementController>();
    }
}
