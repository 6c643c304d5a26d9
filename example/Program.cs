// The host's part, standing in for Unity's scenes and loop: registers the scenes, runs the frames and the typed commands.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using UnityEngine;

public static class Program
{
    public static int Main()
    {
        // UTF-8 output lets the Chinese label texts print as written.
        Console.OutputEncoding = Encoding.UTF8;
        return Run(Console.In, Console.Out);
    }

    // Loads the first scene, then runs frames at Host.FrameRate with the commands read from input in between.
    public static int Run(TextReader input, TextWriter output)
    {
        // The scenes are registered by name before the first load names one of them.
        Host.RegisterScene("IntroScene", IntroScene.Build);
        Host.RegisterScene("StartScene", StartScene.Build);
        Host.RegisterScene("UpgradeScene", UpgradeScene.Build);
        Host.RegisterScene("PlayScene", PlayScene.Build);
        Application.LoadLevel("IntroScene");

        // A background thread feeds input lines into the queue so the frame loop never blocks on
        // reading; CompleteAdding at end of input is what lets the loop see IsCompleted and stop.
        BlockingCollection<string> lines = new BlockingCollection<string>();
        Thread reader = new Thread(() =>
        {
            string line;
            while ((line = input.ReadLine()) != null) lines.Add(line);
            lines.CompleteAdding();
        });
        // As a background thread, the reader does not keep the process alive once Run returns.
        reader.IsBackground = true;
        reader.Start();

        Stopwatch clock = Stopwatch.StartNew();
        double next = 0;
        bool running = true;
        while (running && !Host.QuitRequested)
        {
            string line;
            // At most one command runs per pass; when the queue is empty but input is still open,
            // the frame runs anyway.
            if (lines.TryTake(out line))
            {
                running = Execute(line.Trim(), output);
            }
            else if (lines.IsCompleted)
            {
                break;
            }
            if (!running || Host.QuitRequested) break;
            Host.Frame();
            // Fixed-step pacing: at 60 frames a second, next grows by about 0.0167 s each pass and
            // the loop sleeps off any time left. When it falls behind, next is reset to now, so no
            // burst of catch-up frames follows.
            next += 1.0 / Host.FrameRate;
            double ahead = next - clock.Elapsed.TotalSeconds;
            if (ahead > 0) Thread.Sleep(TimeSpan.FromSeconds(ahead));
            else next = clock.Elapsed.TotalSeconds;
        }

        // Unity tells every active script that the application quits.
        foreach (GameObject go in Host.SceneObjects.ToArray())
        {
            // The list is copied first, since the quit handlers may add or remove scene objects
            // while it is walked; inactive objects are skipped.
            if (go != null && go.activeInHierarchy) go.SendMessage("OnApplicationQuit");
        }
        output.Flush();
        return 0;
    }

    // Runs one command line; false once the program should end.
    static bool Execute(string line, TextWriter output)
    {
        // Blank lines are neither echoed nor run.
        if (line.Length == 0) return true;
        output.WriteLine("> " + line);
        string rest;
        // Two cuts split the line into command, name and the rest: "slide m_AudioSlider 0.5" gives
        // cmd "slide", name "m_AudioSlider" and text "0.5"; for type, the text keeps any spaces
        // after the name.
        string cmd = Cut(line, out rest);
        string text;
        string name = Cut(rest, out text);
        switch (cmd)
        {
            case "tap":
                GameObject target = Host.Find(name);
                // Any object found by name is tapped through SendMessage("OnClick"), whether or
                // not it has a UIButton.
                if (target == null) output.WriteLine("no " + name);
                else target.SendMessage("OnClick");
                return true;
            case "type":
                UIInput field = Find<UIInput>(name, output);
                if (field != null) field.value = text;
                return true;
            case "slide":
                float value;
                UISlider slider = Find<UISlider>(name, output);
                if (slider == null) return true;
                // Invariant culture makes "0.5" parse the same whatever the machine's locale; a
                // bad number only prints a message, and the program goes on.
                if (!float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value)) return Bad(line, output);
                slider.value = value;
                EventDelegate changed;
                // Setting the value alone runs no handler; the scene's builder must have put one
                // in SliderHandlers for this slider.
                if (Build.SliderHandlers.TryGetValue(slider, out changed)) changed.Execute();
                return true;
            case "hold":
                EasyButton pressed = Find<EasyButton>(name, output);
                if (pressed != null) pressed.Press();
                return true;
            case "release":
                EasyButton released = Find<EasyButton>(name, output);
                if (released != null) released.Release();
                return true;
            case "stick":
                // The joystick is always looked up as "JoyStick"; the name word is x or "off".
                // "stick 0.5 -1" holds it at (0.5, -1).
                EasyJoystick stick = Find<EasyJoystick>("JoyStick", output);
                if (stick == null) return true;
                float x, y;
                if (name == "off") stick.Release();
                else if (float.TryParse(name, NumberStyles.Float, CultureInfo.InvariantCulture, out x)
                         && float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out y)) stick.Hold(new Vector2(x, y));
                else return Bad(line, output);
                return true;
            case "wait":
                float seconds;
                if (!float.TryParse(name, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) return Bad(line, output);
                Host.RunFor(seconds);
                return true;
            case "show":
                Show(output);
                return true;
            case "background":
                Host.ApplicationPause(true);
                return true;
            case "foreground":
                Host.ApplicationPause(false);
                return true;
            case "quit":
                // Only quit returns false, which ends the frame loop.
                return false;
            default:
                output.WriteLine("unknown command: " + cmd);
                return true;
        }
    }

    // Every active label's text, slider value, button state (and its sprite), other sprite and open panel, in the scene's order.
    static void Show(TextWriter output)
    {
        // The copy of the list keeps the walk stable; an object is skipped unless it and all its
        // parents are active.
        foreach (GameObject go in Host.SceneObjects.ToArray())
        {
            if (go == null || !go.activeInHierarchy) continue;
            UILabel label = go.GetComponent<UILabel>();
            // Newlines become a literal \n so each widget stays on one output line.
            if (label != null) output.WriteLine("label " + go.name + ": " + label.text.Replace("\r", "").Replace("\n", "\\n") + Tint(label.color));
            UISlider slider = go.GetComponent<UISlider>();
            if (slider != null) output.WriteLine("slider " + go.name + ": " + slider.value.ToString("0.00", CultureInfo.InvariantCulture));
            UIButton button = go.GetComponent<UIButton>();
            UISprite sprite = go.GetComponent<UISprite>();
            // An empty sprite name adds nothing, so a blank sprite prints as just its name.
            string spriteName = sprite != null && sprite.spriteName.Length > 0 ? " " + sprite.spriteName : string.Empty;
            // A button with a sprite prints once, as a button with the sprite name; only sprites
            // without a button get a sprite line.
            if (button != null) output.WriteLine("button " + go.name + ": " + (button.isEnabled ? "on" : "off") + spriteName);
            else if (sprite != null) output.WriteLine("sprite " + go.name + (spriteName.Length > 0 ? ":" + spriteName : string.Empty));
            if (go.GetComponent<UIPanel>() != null) output.WriteLine("panel " + go.name);
            // The ship and the camera, which have no widget: where they are and their roll (a bank, a shake).
            if (go.GetComponent<PlaneControl>() != null || go.GetComponent<CameraControl>() != null)
                output.WriteLine("place " + go.name + ": " + go.transform.position.x.ToString("0.00", CultureInfo.InvariantCulture) + " " + go.transform.position.y.ToString("0.00", CultureInfo.InvariantCulture) + " roll " + go.transform.rotation.z.ToString("0.0000", CultureInfo.InvariantCulture));
        }
        // What flies in a flight, which has no widget either: asteroids by kind, energy, explosions (and those well ahead of the ship).
        if (Host.LoadedLevelName == "PlayScene")
        {
            // Explosions are matched by the "(Clone)" name that Instantiate gives copies; "ahead"
            // counts those with z above 2.
            GameObject[] explosions = Host.SceneObjects.Where(o => o != null && o.activeInHierarchy && o.name == "Explosion(Clone)").ToArray();
            output.WriteLine("flying: A " + GameObject.FindGameObjectsWithTag(GameTag.AsteroidA).Length + ", B " + GameObject.FindGameObjectsWithTag(GameTag.AsteroidB).Length + ", C " + GameObject.FindGameObjectsWithTag(GameTag.AsteroidC).Length + ", energy " + GameObject.FindGameObjectsWithTag(GameTag.Energy).Length
                + ", explosions " + explosions.Length + " (" + explosions.Count(o => o.transform.position.z > 2) + " ahead)");
        }
    }

    // A label's colour as the player sees it, when it is not the plain white: " (#RRGGBB)".
    static string Tint(Color c)
    {
        // Only red, green and blue are tested, so alpha is ignored. Example: (1, 0.5, 0) gives
        // 127.5 for green, which Math.Round rounds to even, 128, so the result is " (#FF8000)".
        if (c.r == 1 && c.g == 1 && c.b == 1) return string.Empty;
        return " (#" + ((int)Math.Round(c.r * 255)).ToString("X2") + ((int)Math.Round(c.g * 255)).ToString("X2") + ((int)Math.Round(c.b * 255)).ToString("X2") + ")";
    }

    static T Find<T>(string name, TextWriter output) where T : Component
    {
        GameObject go = Host.Find(name);
        // "no NAME" is printed both when no object has that name and when the object lacks the
        // component.
        T found = go == null ? null : go.GetComponent<T>();
        if (found == null) output.WriteLine("no " + name);
        return found;
    }

    static bool Bad(string line, TextWriter output)
    {
        output.WriteLine("bad command: " + line);
        // Returns true so a bad command never stops the loop.
        return true;
    }

    // The first word of s; rest gets what follows the single space after it.
    static string Cut(string s, out string rest)
    {
        // Only the first space splits: "tap" alone gives "tap" and an empty rest, and a doubled
        // space leaves the next word empty.
        int space = s.IndexOf(' ');
        rest = space < 0 ? string.Empty : s.Substring(space + 1);
        return space < 0 ? s : s.Substring(0, space);
    }
}
