// What the tests share: a fresh engine, game and plug-ins for each test, the example's scenes,
// and the player's moves (taps on buttons, the stick, waiting). A test fails too if a script threw.
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    // The game's statics as the program starts, put back before each test.
    static readonly (FieldInfo field, object value)[] s_Statics = typeof(GameplayManager).Assembly.GetTypes()
        .Where(t => !t.Name.Contains('<'))
        .SelectMany(t =>
        {
            RuntimeHelpers.RunClassConstructor(t.TypeHandle);
            return t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
        })
        .Where(f => !f.IsLiteral && !f.IsInitOnly)
        .Select(f => (f, f.GetValue(null))).ToArray();

    protected GameTest()
    {
        Host.Reset();
        Host.Output = null;
        foreach ((FieldInfo field, object value) in s_Statics) field.SetValue(null, value);
        UnityEngine.Random.InitState(1);
        Scenes.Register();
    }

    public void Dispose() => Assert.Empty(Host.Errors);

    protected static void Prefs(params (string key, int value)[] prefs)
    {
        foreach ((string key, int value) in prefs) PlayerPrefs.SetInt(key, value);
    }

    // The menu as on a later start: no intro, the buttons in.
    protected static void Menu(params (string key, int value)[] prefs)
    {
        Prefs(("ISGameStart", 1), ("ISGameStart_Camera", 1));
        Prefs(prefs);
        Host.LoadLevel("GoatSelectionScene");
        Wait(1);
    }

    protected static void Wait(float seconds) => Host.Step((int)Math.Round(seconds / Host.FrameTime));

    protected static GameObject Find(string name) => Host.Objects.First(g => g.name == name);

    protected static bool Logged(string line) => Host.Lines.Contains(line);

    // Taps the middle of a button's rect, then lets its click animation end.
    protected static void Tap(string button, float wait = 1)
    {
        Rect r = Find(button).guiTexture.GetScreenRect();
        Host.Tap(r.x + r.width / 2, r.y + r.height / 2);
        Wait(wait);
    }

    protected static void Stick(string axis, float value, float seconds)
    {
        Host.HoldAxis(axis, value);
        Wait(seconds);
        Host.HoldAxis(axis, 0);
    }

    protected static int Pref(string key) => PlayerPrefs.GetInt(key);

    // A level as the menu starts it, with goat 1 and play begun.
    protected static void Level(string scene, eGAMEPLAY_MODE mode = eGAMEPLAY_MODE.TIME_ATTACK, params (string key, int value)[] prefs)
    {
        GlobalVariables.mGamePlayMode = mode;
        GlobalVariables.mGameTheme = scene == "City_Theme" ? eGAME_THEME.City : eGAME_THEME.Village;
        Prefs(("ISShowInsFirstTime", 1));
        Prefs(prefs);
        Host.LoadLevel(scene);
        Wait(1.1f);
        if (mode == eGAMEPLAY_MODE.ACHIEVEMENT) Tap("A_closeBtn", 0.1f);
    }

    protected static GameObject Goat => CharacterController.Instance.gameObject;
}
