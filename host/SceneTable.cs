// The host's scene table: for each scene (build index), the game's root scripts that the scene would hold, on the
// objects (name, tag) where src/ looks for them. Scenes themselves are not written; everything else a scene holds
// is a blank placeholder made when the code looks it up.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;

namespace Host
{
    public static partial class SceneTable
    {
        public class Root
        {
            public string Name;
            public string Tag;
            public Type[] Scripts;
            /// <summary>Inspector settings of the scripts, "field=value;field=value" (a field or property; a reference to
            /// scene content is the path of a child of the row's object, or with a leading '/' of a root object; "null": a
            /// reference left empty).</summary>
            public string Set = "";
            /// <summary>False for an object the scene holds inactive until the code shows it (a panel).</summary>
            public bool Active = true;
            /// <summary>Where the object stands in the world (a root, or a child of a placeholder).</summary>
            public Vector3 Position;
            /// <summary>For an Animation among the scripts: the clips it holds, "name=seconds;..." (blank clips of that
            /// length).</summary>
            public string Clips = "";
            /// <summary>False for a prop that holds only the scripts listed (set on its last row): the code's GetComponent of
            /// another type gives null, as in the scene, not a blank one.</summary>
            public bool Placeholder = true;
            public Root(string name, string tag, params Type[] scripts) { Name = name; Tag = tag; Scripts = scripts; }
        }

        /// <summary>Scene names by build index: the menu, the maps of DataContainer.allMapsForGame (scene = map position
        /// + 1), the level editor (Constants.EDITOR_LEVEL) and the kart race.</summary>
        public static readonly string[] Names = { "Menu", "China", "Western", "Subway", "LevelEditor", "CarsScene1" };

        /// <summary>The lightsaber game's own build: its menu is scene 0 and the maps follow, as its battle loads them.</summary>
        public static readonly string[] LightsaberNames = { "LightsaberMenu", "China", "Western", "Subway" };

        static bool lightsaberGame;

        /// <summary>The root objects and scripts of each scene, by build index (each row in host/Scenes/).</summary>
        public static Dictionary<int, Root[]> Scenes => lightsaberGame
            ? new Dictionary<int, Root[]>
            {
                { 0, LightsaberMenu },
                { 1, Map },
                { 2, Map },
                { 3, Map },
            }
            : new Dictionary<int, Root[]>
            {
                { 0, Menu },
                { 1, Map },
                { 2, Map },
                { 3, Map },
                { 4, LevelEditor },
                { 5, Cars },
            };

        /// <summary>Makes Engine load scenes through this table: the game's, or the lightsaber game's.</summary>
        public static void Install(bool lightsaber = false)
        {
            lightsaberGame = lightsaber;
            Engine.SceneNames = lightsaber ? LightsaberNames : Names;
            Engine.SceneLoaded = Create;
        }

        /// <summary>Creates a scene's root objects (placeholders holding the scene's scripts); every script exists before
        /// any Awake runs, as in a loaded scene.</summary>
        public static void Create(int index)
        {
            if (!Scenes.TryGetValue(index, out var roots)) return;
            // Objects kept from the scene before (DontDestroyOnLoad) are not this scene's: its own get new objects.
            var kept = UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null).Select(t => t.gameObject).ToList();
            Engine.BuildScene(() =>
            {
                var own = new Dictionary<string, GameObject>();
                foreach (var r in roots)
                {
                    string top = r.Name.Split('/')[0];
                    GameObject go;
                    if (kept.Any(k => k.name == top))
                    {
                        if (!own.TryGetValue(top, out var root)) own[top] = root = GameObject.CreatePlaceholder(top);
                        go = r.Name == top ? root : root.transform.Find(r.Name.Substring(top.Length + 1)).gameObject;
                    }
                    else go = GameObject.Find(r.Name);
                    if (r.Tag != null) go.tag = r.Tag;
                    if (r.Position != Vector3.zero) go.transform.position = r.Position;
                    foreach (var t in r.Scripts)
                    {
                        var c = go.AddComponent(t);
                        Settings.Apply(c, go.transform, r.Set);
                        if (c is Animation animation)
                            foreach (var clip in r.Clips.Split(';', StringSplitOptions.RemoveEmptyEntries))
                            {
                                var kv = clip.Split('=');
                                var made = new AnimationClip { name = kv[0] };
                                typeof(AnimationClip).GetProperty("length").SetValue(made, float.Parse(kv[1], System.Globalization.CultureInfo.InvariantCulture));
                                animation.AddClip(made, kv[0]);
                            }
                    }
                    if (!r.Placeholder) Settings.Apply(go, go.transform, "isPlaceholder=false");
                    if (!r.Active) go.SetActive(false);
                }
            });
        }
    }
}
