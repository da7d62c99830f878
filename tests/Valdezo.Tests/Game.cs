using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Valdezo.Data;

namespace Valdezo.Tests
{
    /// <summary>
    /// Runs the game for a test: the game server stand-in in this process on a free loopback port,
    /// a fresh engine data folder, the game's servers pointed at it through its own settings, and
    /// the frame loop stepped until a condition holds.
    /// </summary>
    public static partial class Game
    {
        private static string server_;

        public static string Server
        {
            get {
                if (server_ == null) {
                    // The server and the client's transfers wait on pool threads while the test thread steps frames.
                    ThreadPool.SetMinThreads(64, 64);
                    int port = 0;
                    int attempts = 0;
                    // A listener that fails to start is tried again on another free port.
                    for (bool listening = false; !listening; ) {
                        if (++attempts > 5) {
                            throw new InvalidOperationException("the game server stand-in does not start");
                        }
                        var listener = new TcpListener(IPAddress.Loopback, 0);
                        listener.Start();
                        port = ((IPEndPoint)listener.LocalEndpoint).Port;
                        listener.Stop();
                        bool failed = false;
                        string[] args = { "--port", port.ToString() };
                        new Thread(() => {
                            try {
                                GameServer.Program.Main(args);
                            } catch (Exception) {
                                failed = true;
                            }
                        }) { IsBackground = true }.Start();
                        while (!listening && !failed) {
                            try {
                                using (new TcpClient("127.0.0.1", port)) { listening = true; }
                            } catch (SocketException) {
                                Thread.Sleep(50);
                            }
                        }
                    }
                    server_ = "http://127.0.0.1:" + port;
                }
                return server_;
            }
        }

        /// <summary>A fresh data folder and the game's servers set to the stand-in.</summary>
        public static void Start()
        {
            EngineHost.DataFolder = Path.Combine(Path.GetTempPath(), "valdezo-tests", Guid.NewGuid().ToString("N"));
            Launch();
        }

        /// <summary>The host's part at the app's start (again after a restart): the player's scenes and prefabs, the device's package info, the game's servers set to the stand-in.</summary>
        public static void Launch()
        {
            EngineHost.SceneBuilder = ValdezoPlayer.SceneBuilder.Build;
            EngineHost.BootScene = ValdezoPlayer.SceneBuilder.Boot;
            EngineHost.ResourceLoader = ValdezoPlayer.Prefabs.Load;
            EngineHost.JavaValues["versionName"] = "1.0.0";
            var preference = DataManager.UserPreference;
            preference.ApiServer = Server + "/api";
            preference.AssetsServer = Server;
            preference.MasterDataServer = Server + "/master";
            preference.StatusServer = Server + "/status/status.bin";
        }

        /// <summary>Makes a server call through the game's ApiManager and steps frames until its callback runs.</summary>
        public static void Call(Action<Action> call, float seconds = 20)
        {
            bool done = false;
            call(() => done = true);
            RunUntil(() => done, seconds);
        }

        /// <summary>A new player signed in as the title screen does it: title check, boot connection (registration), login.</summary>
        public static void SignIn()
        {
            Start();
            Call(done => ApiManager.Instance.ManageTitle(done));
            Call(done => ApiManager.Instance.ConnectionOnBoot(done));
            Call(done => ApiManager.Instance.HomeLogin(done));
        }

        /// <summary>Steps frames until done holds; fails after the given seconds of real time.</summary>
        public static void RunUntil(Func<bool> done, float seconds = 20)
        {
            var clock = System.Diagnostics.Stopwatch.StartNew();
            while (!done()) {
                if (clock.Elapsed.TotalSeconds > seconds) {
                    throw new TimeoutException("the game did not get there in " + seconds + " s");
                }
                EngineHost.Step(1.0f / 30);
                Thread.Sleep(5);
            }
        }
    }
}
