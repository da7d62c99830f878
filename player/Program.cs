/*
 * Runs the game headless in real time, driven by lines typed on stdin. Main parses the flags over
 * environment defaults and sets EngineHost's hooks. It points the game at the server and loads the
 * boot scene. A background thread queues stdin lines while the frame loop runs: each frame it
 * releases any held press, collects and prints the tap targets, feeds at most one queued line to
 * Taps, then steps the engine and sleeps to keep pace.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace ValdezoPlayer
{
    /// <summary>
    /// Plays the game from its boot scene, doing Unity's part and no more: it builds each scene the game loads
    /// (SceneBuilder), makes the prefabs it loads (Prefabs), steps the frames in real time, and turns each typed
    /// line into a tap where the screen waits for one (Taps). It ends when the game quits, when stdin closes and no
    /// typed line is left, or at the frame or time limit given.
    /// </summary>
    static class Program
    {
        const string Usage =
            "usage: dotnet run --project player -- [--server URL] [--data DIR] [--app-version V] [--fps N] [--frames N] [--seconds S]\n" +
            "  --server   the game server (default: $VALDEZO_SERVER, else http://127.0.0.1:8080)\n" +
            "  --data     the engine's data folder: PlayerPrefs, persistent data, cache (default: $VALDEZO_DATA, else unity-engine-data in the temp folder)\n" +
            "  --app-version   the installed app's version, as the device's package info gives it (default 1.0.0)\n" +
            "  --fps      frames a second (default 30)\n" +
            "  --frames, --seconds   stop after that many frames or seconds of game time";

        static int Main(string[] args)
        {
            string server = Environment.GetEnvironmentVariable("VALDEZO_SERVER") ?? "http://127.0.0.1:8080";
            string data = Environment.GetEnvironmentVariable("VALDEZO_DATA") ?? EngineHost.DataFolder;
            string appVersion = "1.0.0";
            int fps = 30;
            long frameLimit = -1;
            double timeLimit = -1;
            for (int i = 0; i < args.Length; i++)
            {
                // A flag given last gets null; the check below rejects that for the text options.
                string value = i + 1 < args.Length ? args[i + 1] : null;
                switch (args[i])
                {
                    case "--server": server = value; i++; break;
                    case "--data": data = value; i++; break;
                    case "--app-version": appVersion = value; i++; break;
                    case "--fps": fps = int.Parse(value); i++; break;
                    case "--frames": frameLimit = long.Parse(value); i++; break;
                    case "--seconds": timeLimit = double.Parse(value, CultureInfo.InvariantCulture); i++; break;
                    // Any argument not matched as a flag, including a stray value, prints the
                    // usage and exits with 2.
                    default: Console.Error.WriteLine(Usage); return 2;
                }
            }
            // fps must be positive because the frame step is 1/fps.
            if (server == null || data == null || appVersion == null || fps <= 0) { Console.Error.WriteLine(Usage); return 2; }

            EngineHost.DataFolder = data;
            EngineHost.SceneBuilder = SceneBuilder.Build;
            EngineHost.ResourceLoader = Prefabs.Load;
            EngineHost.JavaValues["versionName"] = appVersion;
            ServerSettings.Apply(server);
            EngineHost.BootScene = SceneBuilder.Boot;
            SceneManager.LoadScene(SceneBuilder.Boot);

            var lines = new ConcurrentQueue<string>();
            // ReadLine blocks, so it runs on its own thread; as a background thread it does not
            // keep the process alive once Main returns.
            var reader = new Thread(() =>
            {
                string line;
                while ((line = Console.In.ReadLine()) != null) lines.Enqueue(line);
            }) { IsBackground = true };
            reader.Start();

            float step = 1f / fps;
            // With a frame or time limit, the loop keeps going after stdin ends, until that limit
            // is reached.
            bool limited = frameLimit >= 0 || timeLimit >= 0;
            var clock = Stopwatch.StartNew();
            for (long frame = 0; !EngineHost.QuitRequested; frame++)
            {
                if (frameLimit >= 0 && frame >= frameLimit) break;
                // The limit counts game time, not wall time: with fps 30 and --seconds 2, the loop
                // stops at frame 60.
                if (timeLimit >= 0 && frame * (double)step >= timeLimit) break;
                Taps.Release();
                var targets = Taps.Targets();
                Taps.Show(targets);
                string typed;
                // A line is peeked first and only dequeued when Tap accepts it, so a line naming
                // something not yet shown is tried again on later frames.
                if (Taps.Waiting && lines.TryPeek(out typed)) { if (Taps.Tap(typed, targets)) lines.TryDequeue(out typed); }
                else if (!reader.IsAlive && lines.IsEmpty && !limited) break;
                EngineHost.Step(step);
                // The time at which this frame should end, minus the time spent so far: at fps 30,
                // frame 9 ends at 0.333 s. When behind, there is no sleep, so the loop catches up.
                var ahead = TimeSpan.FromSeconds((frame + 1) * (double)step) - clock.Elapsed;
                if (ahead > TimeSpan.Zero) Thread.Sleep(ahead);
            }
            Console.WriteLine("player: stopped at " + Time.frameCount + " frames, " + Time.time.ToString("0.0", CultureInfo.InvariantCulture) + " s of game time");
            return 0;
        }
    }
}
