// The start: registers the scenes, loads one and plays it on commands read from standard input,
// one a line ('#' starts a comment). See the README for the commands.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public static class Program
{
    public static void Main(string[] args)
    {
        Scenes.Register();
        // The first command-line argument picks the scene by the name Scenes.Register gave it, and
        // GameScene is used when there is none.
        Host.LoadScene(args.Length > 0 ? args[0] : "GameScene");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Text after the first '#' is dropped and runs of spaces give no empty words, so "wait
            // 3 # settle" becomes ["wait", "3"]; a blank or comment-only line is skipped.
            string[] words = line.Split('#')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            if (words[0] == "quit") break;
            // A bad number, an unknown enum name or a missing argument throws here and is printed
            // as "? <line>: <message>", and then reading goes on with the next line.
            try
            {
                run(words);
            }
            catch (Exception e)
            {
                Console.WriteLine("? " + line.Trim() + ": " + e.Message);
            }
        }
        // Reached after "quit" or at the end of input.
        Host.Quit();
    }

    /// <summary>
    /// Runs one command, with its name in w[0] and its arguments after it; an argument that is
    /// missing throws IndexOutOfRangeException, which Main reports.
    /// </summary>
    static void run(string[] w)
    {
        switch (w[0])
        {
            case "wait": Host.Step(int.Parse(w[1])); break;
            // The key must be a KeyCode member name such as Space, or Enum.Parse throws.
            case "down": Host.KeyDown(Enum.Parse<KeyCode>(w[1])); break;
            case "up": Host.KeyUp(Enum.Parse<KeyCode>(w[1])); break;
            case "touch": Host.TouchDown(float.Parse(w[1])); break;
            case "release": Host.TouchUp(); break;
            case "click":
                // The press and the release are split by one Host.Step, so they fall on different
                // frames.
                Host.MouseDown(float.Parse(w[1]), float.Parse(w[2]));
                Host.Step();
                Host.MouseUp();
                break;
            case "press":
                // Looks the button up by object name and calls its onClick listeners directly,
                // only while the button is both interactable and enabled, the same test show
                // prints as on/off.
                GameObject go = GameObject.Find(w[1]);
                Button button = go == null ? null : go.GetComponent<Button>();
                if (button == null) Console.WriteLine("? no button " + w[1]);
                else if (button.interactable && button.enabled) button.onClick.Invoke();
                else Console.WriteLine("? " + w[1] + " is not interactable");
                break;
            case "drag":
                GameObject dragged = GameObject.Find(w[1]);
                if (dragged == null) Console.WriteLine("? no object " + w[1]);
                else dragged.transform.position += new Vector3(float.Parse(w[2]), 0, 0);
                break;
            case "ad": Host.AdResult(Enum.Parse<ShowResult>(w[1])); break;
            case "show": show(); break;
            default: Console.WriteLine("? unknown command " + w[0]); break;
        }
    }

    /// <summary>
    /// Builds the slash-joined hierarchy path from the root down, e.g. "UI/Score/ScoreText" for a
    /// ScoreText under Score under UI.
    /// </summary>
    static string path(Transform t) { return t.parent == null ? t.name : path(t.parent) + "/" + t.name; }
    /// <summary>
    /// Rounds to at most two decimals and drops trailing zeros: 3.14159 gives "3.14" and 2.0 gives
    /// "2".
    /// </summary>
    static string f(float v) { return v.ToString("0.##"); }

    static void show()
    {
        Console.WriteLine("== " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name + ", frame " + Time.frameCount + ", time " + f(Time.time) + ", timeScale " + f(Time.timeScale));
        // Lists only objects active in the hierarchy, in the order Host.Objects gives them, one
        // line each, with its own components' state after a colon.
        foreach (GameObject go in Host.Objects().Where(o => o.activeInHierarchy))
        {
            List<string> state = new List<string>();
            foreach (Component c in go.GetComponents<Component>())
            {
                if (c is Text) state.Add("text \"" + ((Text)c).text + "\" alpha " + f(((Text)c).color.a));
                else if (c is Image) state.Add("image alpha " + f(((Image)c).color.a));
                if (c is Button) state.Add("button " + (((Button)c).interactable && ((Button)c).enabled ? "on" : "off"));
                if (c is Rigidbody2D) state.Add("velocity " + ((Rigidbody2D)c).velocity + " spin " + f(((Rigidbody2D)c).angularVelocity));
                if (c is AudioSource && ((AudioSource)c).isPlaying) state.Add("playing " + ((AudioSource)c).clip.name + (((AudioSource)c).mute ? " (muted)" : ""));
                // Every disabled Behaviour is listed by its type name followed by "off".
                if (c is Behaviour && !((Behaviour)c).enabled) state.Add(c.GetType().Name + " off");
            }
            Transform t = go.transform;
            // UI objects report their anchored position and all others their world position with z
            // dropped; rotation and scale are appended only when they differ from zero and one.
            string where = t is RectTransform ? "anchored " + ((RectTransform)t).anchoredPosition : "at " + (Vector2)t.position;
            if (t.rotation.eulerAngles.z != 0) where += " rot " + f(t.rotation.eulerAngles.z);
            if (t.localScale != Vector3.one) where += " scale " + t.localScale;
            Console.WriteLine(path(t) + " " + where + (state.Count > 0 ? ": " + string.Join("; ", state) : ""));
        }
        // Gizmo shapes that were drawn are printed after all the objects.
        foreach (string shape in Gizmos.drawn) Console.WriteLine("gizmo " + shape);
    }
}
