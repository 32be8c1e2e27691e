// The host's scene table: for each scene (build index), the game's root scripts that the scene would hold, on the
// objects (name, tag) where src/ looks for them. Scenes themselves are not written; everything else a scene holds
// is a blank placeholder made when the code looks it up.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.StandIn;

namespace Host
{
    public static class SceneTable
    {
        public class Root
        {
            public string Name;
            public string Tag;
            public Type[] Scripts;
            public Root(string name, string tag, params Type[] scripts) { Name = name; Tag = tag; Scripts = scripts; }
        }

        /// <summary>Scene names by build index.</summary>
        public static readonly string[] Names = { "Menu" };

        /// <summary>The root objects and scripts of each scene, by build index.</summary>
        public static readonly Dictionary<int, Root[]> Scenes = new Dictionary<int, Root[]>
        {
            { 0, new Root[0] },
        };

        /// <summary>Makes Engine load scenes through this table.</summary>
        public static void Install()
        {
            Engine.SceneNames = Names;
            Engine.SceneLoaded = Create;
        }

        /// <summary>Creates a scene's root objects (placeholders holding the scene's scripts), inactive first so that
        /// every script exists before any Awake runs, as in a loaded scene.</summary>
        public static void Create(int index)
        {
            if (!Scenes.TryGetValue(index, out var roots)) return;
            var made = new List<GameObject>();
            foreach (var r in roots)
            {
                var go = GameObject.CreatePlaceholder(r.Name);
                if (r.Tag != null) go.tag = r.Tag;
                go.SetActive(false);
                foreach (var t in r.Scripts) go.AddComponent(t);
                made.Add(go);
            }
            foreach (var go in made) go.SetActive(true);
        }
    }
}
