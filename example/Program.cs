/*
 * Runs the game from text commands: Main registers the scene builders, loads scene 0, then passes
 * each standard-input line to Run until input ends. Run maps a command to a Host call. The frames,
 * key, click, touch and press commands advance frames with simulated input, while rotate, platform
 * and suspend only change state or send a message. Show prints the Host state that those calls
 * change.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// The engine player's part: loads the menu, then runs the commands read from standard input, one a line.
/// </summary>
public static class Program {
    public static void Main() {
        // Host.Load indexes Host.scenes, so the builders must be registered before it.
        Scenes.Register();
        Host.Load(0);
        string line;
        while ((line = Console.ReadLine()) != null) {
            Run(line);
        }
    }

    public static void Run(string line) {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#")) return;
        string command = words[0], arg = words.Length > 1 ? words[1] : "";
        int n;
        float x = 0, y = 0;
        // x and y start at 0 because the && chain can skip the parses; point holds only for
        // exactly two numbers, e.g. "touch 1.5 -2" gives x 1.5 and y -2.
        bool point = words.Length == 3 && Number(words[1], out x) && Number(words[2], out y);
        // A zero or negative count runs no frames, and a non-integer count falls through to the
        // unknown-command message.
        if (command == "frames" && words.Length == 2 && int.TryParse(arg, out n)) {
            for (int i = 0; i < n; i++) Host.Frame();
        } else if (command == "key" && words.Length == 2) {
            Host.Key(arg);
        } else if (command == "click" && point) {
            Host.Click(x, y);
        } else if (command == "touch" && point) {
            Host.Touch(x, y);
        } else if (command == "press" && words.Length > 1) {
            // The rest of the line is rejoined with single spaces so multi-word labels work; a run
            // of spaces between words becomes one.
            Host.Press(string.Join(" ", words.Skip(1)));
        } else if (command == "rotate" && words.Length == 2 && Enum.IsDefined(typeof(ScreenOrientation), arg)) {
            // Enum names are matched case-sensitively, so "Portrait" works and "portrait" is
            // rejected.
            Host.Rotate((ScreenOrientation)Enum.Parse(typeof(ScreenOrientation), arg));
        } else if (command == "platform" && words.Length == 2 && Enum.IsDefined(typeof(RuntimePlatform), arg)) {
            Host.Platform((RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), arg));
        } else if (command == "suspend" && words.Length == 1) {
            Host.Suspend();
        } else if (command == "show" && words.Length == 1) {
            Console.WriteLine(Show());
        } else {
            Console.WriteLine("unknown command: " + line);
        }
    }

    static bool Number(string word, out float value) {
        return float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
    }

    static string F(float value) {
        return value.ToString("0.00", CultureInfo.InvariantCulture);
    }

    // What the screen would show: the scene, each visible object in creation order, the GUI controls
    // drawn in the last frame, and the saved settings.
    public static string Show() {
        var s = new StringBuilder();
        s.AppendLine(string.Format("scene {0} frame {1} time {2} timeScale {3} screen {4}x{5} {6}", Application.loadedLevel,
            Time.frameCount, F(Time.time), F(Time.timeScale), Screen.width, Screen.height, Screen.orientation));
        foreach (GameObject g in Host.objects.Where(o => o.activeInHierarchy)) {
            Renderer renderer = g.GetComponent<Renderer>();
            GUIText text = g.GetComponent<GUIText>();
            GUITexture texture = g.GetComponent<GUITexture>();
            if (renderer == null && text == null && texture == null) continue;
            Vector3 p = g.transform.position;
            s.Append(g.name + " (" + F(p.x) + ", " + F(p.y) + ") ");
            // A renderer wins over text, and text over a texture, so at most one of them is
            // printed per object.
            if (renderer != null) s.Append(renderer.material.color);
            else if (text != null) s.Append("\"" + text.text + "\"" + (text.enabled ? "" : " disabled"));
            else s.Append(texture.texture.name + (texture.enabled ? "" : " disabled"));
            float z = g.transform.rotation.eulerAngles.z;
            s.AppendLine(z == 0 ? "" : " rot " + F(z));
        }
        // Host.drawn is cleared before each frame's OnGUI, so only the controls of the last frame
        // appear.
        foreach (var control in Host.drawn) {
            s.AppendLine(control.kind == "button" ? "button \"" + control.label + "\" " + control.color : "label \"" + control.label + "\"");
        }
        foreach (var pref in Host.prefs) {
            s.AppendLine("pref " + pref.Key + " = " + pref.Value);
        }
        return s.ToString();
    }
}
