// Stand-in for Unity's player (UnityEngine): the Host class the console program drives (scenes, frame loop), plus Time and Application.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;

namespace UnityEngine
{
    public static class Host
    {
        public static int FrameRate = 30;

        static readonly ConcurrentQueue<Action> posted = new ConcurrentQueue<Action>();

        public static void RegisterScene(string name, Action build) => Engine.scenes[name] = build;

        public static string LoadedLevelName { get; internal set; } = "";

        public static bool QuitRequested { get; internal set; }

        // Thread-safe; the action runs on the loop thread at the start of the next frame.
        public static void Post(Action action)
        {
            if (action != null)
                posted.Enqueue(action);
        }

        public static void Frame()
        {
            if (Engine.inFrame)
            {
                Console.Error.WriteLine("[error] Host.Frame: called from inside a frame");
                return;
            }
            Time.Advance(FrameRate);
            Engine.inFrame = true;
            try
            {
                for (int n = posted.Count; n > 0 && posted.TryDequeue(out Action a); n--)
                {
                    try { a(); }
                    catch (Exception e) { Console.Error.WriteLine($"[error] Host.Post: {e.Message}"); }
                }
                Engine.RunFrame();
            }
            finally
            {
                Engine.inFrame = false;
            }
            Engine.RunPendingLoads();
        }

        // Frames at FrameRate for that many wall-clock seconds (at least one frame).
        public static void RunFor(float seconds)
        {
            var clock = Stopwatch.StartNew();
            double period = 1.0 / Math.Max(1, FrameRate);
            long frames = 0;
            do
            {
                Frame();
                frames++;
                if (QuitRequested)
                    break;
                double wait = frames * period - clock.Elapsed.TotalSeconds;
                if (wait > 0)
                    Thread.Sleep(TimeSpan.FromSeconds(wait));
            }
            while (clock.Elapsed.TotalSeconds < seconds);
        }

        // A template outside the scene: no lifecycle calls, never found; Instantiate copies it in.
        // Objects parented under it become part of it (parent them before adding components).
        public static GameObject CreatePrefab(string name)
        {
            var go = new GameObject(name);
            go.isPrefabRoot = true;
            return go;
        }

        public static IEnumerable<GameObject> SceneObjects => Engine.LiveScene().ToList();

        public static GameObject Find(string name) =>
            Engine.LiveScene().FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        public static void ApplicationPause(bool paused)
        {
            List<GameObject> scene = Engine.LiveScene().ToList();
            foreach (GameObject g in scene)
                Engine.Send(g, "OnApplicationPause", true, paused);
            foreach (GameObject g in scene)
                Engine.Send(g, "OnApplicationFocus", true, !paused);
        }
    }

    public static class Time
    {
        static readonly Stopwatch clock = Stopwatch.StartNew();
        static bool first = true;

        public static float time { get; private set; }
        public static float deltaTime { get; private set; }

        // Wall clock; deltaTime capped at 1/3 s like Unity's maximumDeltaTime, so a long gap between
        // frames does not make objects jump.
        internal static void Advance(int frameRate)
        {
            float now = (float)clock.Elapsed.TotalSeconds;
            deltaTime = first ? 1f / Math.Max(1, frameRate) : Math.Min(now - time, 1f / 3f);
            first = false;
            time = now;
        }
    }

    public static class Application
    {
        public static void LoadLevel(string name) => Engine.RequestLoad(name);

        // GAME_DATA_PATH, else ~/.spaceflight-data; created when missing.
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".spaceflight-data");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        // Only sets Host.QuitRequested; the host ends its loop (and sends OnApplicationQuit).
        public static void Quit() => Host.QuitRequested = true;
    }
}
