// Test helpers: each test gets fresh PlayerPrefs, a fresh engine, the host's scene table and its own game server stand-in.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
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
            ResetGameStatics();
            UnityEngine.Random.InitState(int.Parse(Environment.GetEnvironmentVariable("SEED") ?? "1"));
            PlayerPrefs.UseFile(prefsFile);
            WWW.ServerBase = server.BaseUrl;
            UnityEngine.Object.DestroyImmediate(Resources.Load("dataContainer")); // the loaded data asset: each test reads it afresh
            Host.SceneTable.Install();
        }

        /// <summary>The game's own static fields (Constants, singletons, events, lists) as a fresh process has them.</summary>
        static readonly Dictionary<FieldInfo, object> initialStatics = typeof(GameManager).Assembly.GetTypes()
            .Where(t => !t.ContainsGenericParameters)
            .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            .Where(f => !f.IsLiteral && !f.IsInitOnly)
            .ToDictionary(f => f, f => Copy(f.GetValue(null)));

        static object Copy(object value)
        {
            if (value is Array a) return a.Clone();
            if (value is IList || value is IDictionary) return Activator.CreateInstance(value.GetType(), value);
            return value;
        }

        /// <summary>A fresh process for the game's own code: its static fields back to their initial values.</summary>
        static void ResetGameStatics()
        {
            foreach (var pair in initialStatics) pair.Key.SetValue(null, Copy(pair.Value));
        }

        /// <summary>The program quit and started again: what it saved is read back, the rest is fresh.</summary>
        protected void Restart()
        {
            Engine.Quit();
            Engine.Reset();
            ResetGameStatics();
            PlayerPrefs.UseFile(prefsFile);
            UnityEngine.Object.DestroyImmediate(Resources.Load("dataContainer"));
        }

        /// <summary>Loads a scene through the host's scene table and runs its first step.</summary>
        protected static void LoadScene(int index)
        {
            Engine.LoadSceneNow(index);
            Engine.Step();
        }

        protected static T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }

        /// <summary>In the menu's game-mode panel, slides the carousel to a mode with its slide button (the first press
        /// only enables sliding) and goes on to the map choice.</summary>
        protected static void SlideToMode(ModType mode)
        {
            for (int i = Helpers.DataCont.allGameModesForGame.FindIndex(m => m.id == mode); i >= 0; i--)
            {
                Run("call DfManager.SlideGameModeRight");
                Run("wait 0.7");
            }
            Run("call DfManager.StartMapChoice");
        }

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
