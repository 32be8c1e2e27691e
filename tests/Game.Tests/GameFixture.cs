// Test helpers: each test gets fresh PlayerPrefs, a fresh engine, the host's scene table and its own game server stand-in.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    public abstract class GameTest : IDisposable
    {
        readonly string prefsFile = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".json");
        readonly GameServer.Server server = GameServer.Server.StartOnFreePort();

        protected GameTest()
        {
            Engine.Reset();
            PlayerPrefs.UseFile(prefsFile);
            WWW.ServerBase = server.BaseUrl;
            UnityEngine.Object.DestroyImmediate(Helpers.DataCont); // the loaded data asset: each test reads it afresh
            Helpers.DataCont = null;
            Host.SceneTable.Install();
        }

        /// <summary>Loads a scene through the host's scene table and runs its first step.</summary>
        protected static void LoadScene(int index)
        {
            Engine.LoadSceneNow(index);
            Engine.Step();
        }

        protected static T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }

        /// <summary>Runs a host command (wait, call, click, type), as the player does at the host.</summary>
        protected static void Run(string command) { Host.Commands.Run(command); }

        public void Dispose()
        {
            Engine.Reset();
            server.Stop();
            if (File.Exists(prefsFile)) File.Delete(prefsFile);
        }
    }
}
