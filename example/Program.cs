// The host's part: registers the scenes, loads the menu, then reads one command a line from
// standard input and plays the phone for the game (screen, touch, stick, buttons, frames) until
// quit or the end of input. PlayerPrefs are kept in a file (prefs.txt, or the first argument),
// loaded at start and saved at quit.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        string prefsPath = args.Length > 0 ? args[0] : "prefs.txt";
        if (File.Exists(prefsPath))
            foreach (string[] pair in File.ReadAllLines(prefsPath).Select(l => l.Split('=')).Where(p => p.Length == 2))
                Host.Prefs[pair[0].Trim()] = int.Parse(pair[1]);
        Scenes.Register();
        Host.LoadLevel("GoatSelectionScene");
        string line;
        while ((line = Console.ReadLine()) != null && Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries))) { }
        Host.Quit();
        File.WriteAllLines(prefsPath, Host.Prefs.Select(p => p.Key + "=" + p.Value));
    }

    static float Number(string text) => float.Parse(text, System.Globalization.CultureInfo.InvariantCulture);

    // Runs one command; false for quit.
    static bool Run(string[] words)
    {
        if (words.Length == 0) return true;
        if (words[0] == "show" && words.Length > 1)
        {
            Show(string.Join(" ", words.Skip(1)));
            return true;
        }
        switch (words[0] + "/" + (words.Length - 1))
        {
            case "tap/2": Host.Tap(Number(words[1]), Number(words[2])); break;
            case "wait/1": Host.Step((int)Math.Round(Number(words[1]) / Host.FrameTime)); break;
            case "axis/2": Host.HoldAxis(words[1], Number(words[2])); break;
            case "press/1": Host.Press(words[1]); break;
            case "answer/1": NativeAlertListener.Answer(words[1]); break;
            case "screen/0": Screen(); break;
            case "prefs/0": foreach (var p in Host.Prefs) Console.WriteLine(p.Key + "=" + p.Value); break;
            case "quit/0": return false;
            default: Console.WriteLine("? commands: tap X Y, wait S, axis NAME V, press NAME, answer BUTTON, screen, show NAME, prefs, quit"); break;
        }
        return true;
    }

    // Each shown button (with the point to tap) and each text of the active objects.
    static void Screen()
    {
        foreach (GameObject g in Host.Objects.Where(g => g.activeInHierarchy))
        {
            GUITexture texture = g.guiTexture;
            if (texture != null && texture.enabled)
            {
                Rect r = texture.GetScreenRect();
                if (r.width > 0 && r.height > 0 && r.x < UnityEngine.Screen.width && r.x + r.width > 0 && r.y < UnityEngine.Screen.height && r.y + r.height > 0)
                    Console.WriteLine($"button {g.name} {r} tap {r.x + r.width / 2:0} {r.y + r.height / 2:0} alpha {texture.color.a:0.##}");
            }
            GUIText text = g.guiText;
            if (text != null && text.enabled)
                Console.WriteLine($"text {g.name} \"{text.text}\" alpha {text.color.a:0.##}");
        }
    }

    static void Show(string name)
    {
        foreach (GameObject g in Host.Objects.Where(g => g.name == name))
            Console.WriteLine($"{g.name} active {g.activeInHierarchy} at {g.transform.position} facing {g.transform.eulerAngles.y:0} with "
                + string.Join(", ", g.GetComponents<Component>().Select(c => c.GetType().Name)));
    }
}
