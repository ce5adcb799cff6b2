/*
 * Runs the game as a console program. Start resets the engine, PlayGamesPlatform and FB, registers
 * the scenes built in code and loads scene 0. Main prints the visible panels, then reads one
 * command per line and passes it to Do, printing the panels again after each command. Do presses
 * keys, sets stick axes, feeds the Play Games room or calls a method on a named object, then
 * advances frames. Show and Describe turn the active objects under the object named Canvas into
 * one text line per panel. In this file, frames advance only through Do.
 */
using System;
using System.Globalization;
using System.Text;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The console start: builds the scenes, runs 60 frames a second and reads typed commands.
public static class Program
{
    public static void Main()
    {
        Start();
        Show();
        string line;
        // Stops at the end of input, or once Application.quit is set; the flag is checked before
        // each read.
        while (!Application.quit && (line = Console.ReadLine()) != null)
        {
            // Blank lines and lines starting with # are skipped without running a frame or
            // reprinting the panels.
            if (line.Trim().Length == 0 || line.StartsWith("#")) continue;
            // Echoes the command when input comes from a file or pipe, so the transcript shows
            // what ran.
            if (Console.IsInputRedirected) Console.WriteLine("> " + line.Trim());
            // A failing command is reported and the loop goes on. When an exception wraps another,
            // the inner one's type and message are shown.
            try { Do(line); }
            catch (Exception e) { Console.WriteLine("error: " + (e.InnerException ?? e).GetType().Name + ": " + (e.InnerException ?? e).Message); }
            Show();
        }
    }

    public static void Start()
    {
        // State is reset before the scenes are registered, and registration must come before
        // LoadScene(0), which builds Start, the first entry in Scenes.Register.
        Engine.Reset();
        PlayGamesPlatform.Reset();
        Facebook.Unity.FB.Reset();
        Scenes.Register();
        SceneManager.LoadScene(0);
    }

    /// <summary>
    /// Runs one command and prints the panels, like one pass of the Main loop but without its
    /// blank-line, comment and error handling.
    /// </summary>
    public static void Run(string command)
    {
        Do(command);
        Show();
    }

    static float F(string s)
    {
        // Uses the invariant culture so "0.5" parses the same under any machine locale.
        return float.Parse(s, CultureInfo.InvariantCulture);
    }

    static void Do(string command)
    {
        // Splits on spaces and drops empty words; rest is every word from the third on. For
        // example, "from p2 P 1 0 2 0 90 0" gives w[1] "p2" and rest "P 1 0 2 0 90 0".
        string[] w = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string rest = w.Length > 2 ? string.Join(" ", w, 2, w.Length - 2) : "";
        switch (w[0])
        {
            case "key":
                // Key names match KeyCode ignoring case, as in "key escape"; an unknown name
                // throws, and Main reports it.
                Input.Press(Enum.Parse<KeyCode>(w[1], true));
                break;
            case "stick":
                Input.SetAxis("Horizontal", F(w[1]));
                Input.SetAxis("Vertical", F(w[2]));
                break;
            case "wait":
                // Converts seconds to 60 frames each, rounded: "wait 1.5" runs 90 frames. It
                // returns early, so no extra frame follows.
                for (int i = (int)Math.Round(F(w[1]) * 60); i > 0 && !Application.quit; i--) Engine.Frame();
                return;
            case "invite":
                PlayGamesPlatform.Instance.AddInvitation(w[1], rest);
                break;
            case "from":
                // The bytes arrive as if sent by participant w[1], in the text form that
                // GPGS.OnRealTimeMessageReceived parses.
                PlayGamesPlatform.Instance.RealTime.Deliver(w[1], Encoding.UTF8.GetBytes(rest));
                break;
            case "leave":
                PlayGamesPlatform.Instance.RealTime.Disconnect(w[1]);
                break;
            case "toggle":
                // GameObject.Find sees only active objects, so a toggle on a hidden panel is
                // reported as missing.
                GameObject tg = GameObject.Find(w[1]);
                if (tg == null) { Console.WriteLine("no active object " + w[1]); return; }
                // Only switches a toggle on; no command switches one off.
                tg.GetComponent<Toggle>().isOn = true;
                break;
            case "where":
                GameObject at = GameObject.Find(w[1]);
                if (at == null) Console.WriteLine("no active object " + w[1]);
                else Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0}: {1:0.00} {2:0.00} {3:0.00}",
                    w[1], at.transform.position.x, at.transform.position.y, at.transform.position.z));
                // A query: it returns before the frame, so asking does not advance the game.
                return;
            default:
                GameObject go = GameObject.Find(w[0]);
                if (go == null) { Console.WriteLine("no active object " + w[0]); return; }
                if (w.Length < 2) { Console.WriteLine("usage: <object> <method> [number]"); return; }
                // A third word is passed as an int argument to the method; a non-integer throws.
                if (w.Length > 2) go.SendMessage(w[1], int.Parse(w[2]));
                else go.SendMessage(w[1]);
                break;
        }
        // Canvas is captured before the frame, so a scene load during the frame shows up as a
        // different reference.
        GameObject canvas = GameObject.Find("Canvas");
        Engine.Frame();
        // A scene loaded by this frame gets its first frame before the next command, as in the player.
        if (!ReferenceEquals(canvas, GameObject.Find("Canvas"))) Engine.Frame();
    }

    /// <summary>
    /// Prints one line per active top-level panel under Canvas. It then prints the music state when
    /// a GameController with a music source exists.
    /// </summary>
    public static void Show()
    {
        GameObject canvas = GameObject.Find("Canvas");
        if (canvas == null) Console.WriteLine("(scene " + SceneManager.GetActiveScene().name + ": no panels)");
        else
        {
            for (int i = 0; i < canvas.transform.childCount; i++)
            {
                GameObject panel = canvas.transform.GetChild(i).gameObject;
                // Uses activeSelf, the panel's own flag, so inactive panels are left out.
                if (!panel.activeSelf) continue;
                StringBuilder sb = new StringBuilder("[" + panel.name + "]");
                Describe(panel.transform, sb);
                Console.WriteLine(sb);
            }
        }
        if (GameController.instance != null && GameController.instance.bgMusic != null)
            Console.WriteLine("music: " + (GameController.instance.bgMusic.isPlaying ? "playing" : "stopped"));
    }

    /// <summary>
    /// Walks depth-first in child order; an inactive child is skipped together with its whole
    /// subtree.
    /// </summary>
    static void Describe(Transform t, StringBuilder sb)
    {
        for (int i = 0; i < t.childCount; i++)
        {
            GameObject c = t.GetChild(i).gameObject;
            if (!c.activeSelf) continue;
            Text text = c.GetComponent<Text>();
            Slider slider = c.GetComponent<Slider>();
            if (text != null && !string.IsNullOrEmpty(text.text)) sb.Append(' ').Append(text.text);
            // Shows the slider value as a rounded percent, so 0.256 prints as "myslider 26%".
            if (slider != null) sb.Append(' ').Append(c.name).Append(' ').Append(Mathf.RoundToInt(slider.value * 100)).Append('%');
            // Buttons appear by object name in parentheses, the name that Do's default case looks
            // up.
            if (c.GetComponent<Button>() != null) sb.Append(" (").Append(c.name).Append(')');
            Describe(c.transform, sb);
        }
    }
}
