/*
 * The start program: it plays the engine's part for the game in src/. It builds the scene's two
 * objects, the main camera and the GameManager, as Unity would load them, then runs the player
 * loop and reads one command a line from standard input until the input ends or the game quits.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// Drives the game the way a player would: Main passes each input line to Run, which advances
/// frames, moves the pointer, taps buttons, answers the login dialog or prints what the screen
/// shows.
/// </summary>
public class Host
{
    /// <summary>
    /// Printed for any command that matches no case, including a known word with the wrong number
    /// of arguments or a number that does not parse.
    /// </summary>
    public const string Usage = "usage: wait S | tap IMAGE [N] | point X Y | point off | aim TAG | login | cancel | screen";
    public readonly GameManager gameManager;

    /// <summary>With android, the platform is Android and the pointer is a touch.</summary>
    public Host(bool android = false)
    {
        // Reset comes first so each Host starts from an empty scene. The android flag is applied
        // after Reset because Reset puts the platform back to LinuxPlayer.
        Engine.Reset();
        if (android) Application.platform = RuntimePlatform.Android;
        // Parks the mouse off screen, or holds no touch on Android, so nothing is under the
        // pointer before the first command. It must follow the platform line because Point picks
        // mouse or touch from the platform.
        Point(null);
        // The MainCamera tag is what lets Camera.main find this camera, and aim, Describe and
        // InView all depend on it.
        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.transform.position = new Vector3(0, 1, -10);
        camera.AddComponent<Camera>();
        camera.AddComponent<ShakeEffect>();
        // The camera already exists when the GameManager is added, and AddComponent sends Awake at
        // once because the object is in the scene.
        gameManager = new GameObject("GameManager").AddComponent<GameManager>();
        // One frame runs every Start before the first command is read.
        Engine.Frame();
    }

    public static void Main(string[] args)
    {
        var host = new Host(args.Contains("--android"));
        string line;
        // quit is tested before each read, so a command that quits the game ends the loop without
        // waiting for another line.
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            // An exception from one command, such as a script failure or an image missing from an
            // atlas, is printed, and the loop goes on with the next line.
            try { host.Run(line); }
            catch (Exception e) { Console.WriteLine("error: " + e); }
        }
    }

    public void Run(string command)
    {
        // Runs of spaces collapse, so "tap  IMG" parses like "tap IMG". A blank line gives no
        // words, so FirstOrDefault returns null and the null case ignores it.
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // These defaults matter because the when clauses assign x, y and n only when they run. n
        // stays 1 when tap has no count.
        float x = 0, y = 0;
        int n = 1;
        switch (words.FirstOrDefault())
        {
            case "wait" when words.Length == 2 && Number(words[1], out x):
                Wait(x);
                break;
            // && binds tighter than ||, so two words always match and three words match only when
            // the third is an integer. For example, "tap IMG 2" taps the second matching button
            // from the left.
            case "tap" when words.Length == 2 || words.Length == 3 && int.TryParse(words[2], out n):
                Tap(words[1], n);
                break;
            case "point" when words.Length == 2 && words[1] == "off":
                Point(null);
                break;
            case "point" when words.Length == 3 && Number(words[1], out x) && Number(words[2], out y):
                Point(new Vector2(x, y));
                break;
            case "aim" when words.Length == 2:
                // Takes the first object in scene order that has the tag and passes InView, then
                // points at its projected screen point. The z value is dropped when the Vector3
                // becomes a Vector2.
                GameObject target = Engine.objects.FirstOrDefault(o => o.tag == words[1] && InView(o));
                if (target == null) Console.WriteLine("nothing tagged " + words[1] + " in view");
                else Point(Camera.main.WorldToScreenPoint(target.transform.position));
                break;
            case "login":
            case "cancel":
                // Both words answer the open Swarm dialog. When no dialog is open, AnswerLogin
                // only prints a line.
                Swarm.AnswerLogin(words[0] == "login");
                break;
            case "screen":
                Console.Write(Describe());
                break;
            case null:
                break;
            default:
                Console.WriteLine(Usage);
                break;
        }
    }

    /// <summary>
    /// The invariant culture makes "2.5" parse the same under any machine locale.
    /// </summary>
    static bool Number(string word, out float value) => float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out value);

    public void Wait(float seconds)
    {
        // Rounds seconds to a whole number of frames: 0.5 s at 1/60 s per frame gives 30 frames,
        // and 0.005 s rounds to 0 frames. The loop stops early once Frame returns false after a
        // quit.
        for (int i = 0; i < Math.Round(seconds / Engine.FrameTime) && Engine.Frame(); i++) { }
    }

    /// <summary>Taps the n-th button on screen showing image, counted from the left.</summary>
    public void Tap(string image, int n = 1)
    {
        // Gathers buttons from every toolkit, keeps those showing the image and overlapping the
        // screen, and sorts them by left edge. ElementAtOrDefault gives null when n is below 1 or
        // past the count.
        UIButton button = Toolkits().SelectMany(t => t.sprites).OfType<UIButton>()
            .Where(b => b.image == image && OnScreen(b)).OrderBy(b => b.position.x).ElementAtOrDefault(n - 1);
        if (button == null) Console.WriteLine("no button showing " + image + " on screen");
        else button.Tap();
    }

    /// <summary>Moves the pointer to a screen point, or off the screen with null.</summary>
    public void Point(Vector2? at)
    {
        // Android reads touches and other platforms read the mouse. Null means no touch, or a
        // mouse parked far outside any screen.
        if (Application.platform == RuntimePlatform.Android)
            Input.touches = at.HasValue ? new[] { new Touch { position = at.Value } } : new Touch[0];
        else
            Input.mousePosition = at ?? new Vector2(-10000, -10000);
    }

    /// <summary>What the screen shows, a line a thing.</summary>
    public string Describe()
    {
        var text = new StringBuilder();
        text.AppendLine(string.Format(CultureInfo.InvariantCulture, "screen {0}x{1} at {2:F2} s", Screen.width, Screen.height, Time.time));
        // Sprites and texts are listed in toolkit pixels from the top left. The objects further
        // down are listed in camera pixels from the bottom left.
        foreach (UIToolkit toolkit in Toolkits())
        {
            foreach (UISprite s in toolkit.sprites.Where(OnScreen))
                text.AppendLine(string.Format(CultureInfo.InvariantCulture, "{0} {1} at {2:F0},{3:F0} size {4:F0}x{5:F0}",
                    s is UIButton ? "button" : "sprite", s.image, s.position.x, s.position.y, s.width, s.height));
            // Hidden and empty texts are skipped. A text counts as shown when its anchor point is
            // on screen, whereas a sprite counts when any part of it overlaps the screen.
            foreach (UITextInstance t in toolkit.texts.Where(t => !t.hidden && t.text != "" && InScreen(t.position.x, t.position.y)))
                text.AppendLine(string.Format(CultureInfo.InvariantCulture, "text \"{0}\" at {1:F0},{2:F0}", t.text.Replace("\n", "\\n"), t.position.x, t.position.y));
        }
        // Only objects with a Renderer that the camera can see are listed. Each one is printed
        // under the name of its topmost ancestor, and alpha appears only when it is below 1.
        foreach (GameObject o in Engine.objects.Where(o => o.GetComponent<Renderer>() != null && InView(o)))
        {
            Vector3 p = Camera.main.WorldToScreenPoint(o.transform.position);
            GameObject root = o;
            while (root.transform.parent != null) root = root.transform.parent.gameObject;
            float alpha = o.renderer.material.color.a;
            text.AppendLine(string.Format(CultureInfo.InvariantCulture, "object {0} at {1:F0},{2:F0}{3}", root.name, p.x, p.y, alpha < 1 ? $" alpha {alpha:F2}" : ""));
        }
        // The query is lazy, so Any and Select each run it again over every AudioSource.
        IEnumerable<AudioClip> playing = Engine.objects.SelectMany(o => o.components.OfType<AudioSource>()).SelectMany(a => a.Playing());
        text.AppendLine("playing: " + (playing.Any() ? string.Join(", ", playing.Select(c => c.name)) : "nothing") + " at volume " + AudioListener.volume);
        // GUI.drawn holds only this frame's drawing, because Engine.Frame clears it just before
        // calling OnGUI.
        foreach (var (position, image) in GUI.drawn) text.AppendLine("gui: " + image.name + " at " + position);
        text.AppendLine("banner ad: " + (AppLovin.bannerShown ? "shown" : "hidden") + (Swarm.dialogOpen ? "; login dialog open" : ""));
        return text.ToString();
    }

    static IEnumerable<UIToolkit> Toolkits() => Engine.objects.Select(o => o.GetComponent<UIToolkit>()).Where(t => t != null);

    /// <summary>
    /// Any overlap counts. For example, x = -50 with width 100 on a 1024-wide screen passes, since
    /// -50 &lt; 1024 and -50 + 100 &gt; 0.
    /// </summary>
    static bool OnScreen(UISprite s) => !s.hidden && s.position.x < Screen.width && s.position.x + s.width > 0
        && s.position.y < Screen.height && s.position.y + s.height > 0;

    static bool InScreen(float x, float y) => x >= 0 && x < Screen.width && y >= 0 && y < Screen.height;

    /// <summary>In front of the main camera, on the screen and on a layer that it draws.</summary>
    static bool InView(GameObject o)
    {
        Vector3 p = Camera.main.WorldToScreenPoint(o.transform.position);
        // z > 0 keeps objects in front of the camera. The mask needs the object's layer bit: layer
        // 8 needs bit 256, and the default cullingMask of -1 sets every bit.
        return p.z > 0 && InScreen(p.x, p.y) && (Camera.main.cullingMask & (1 << o.layer)) != 0;
    }
}
