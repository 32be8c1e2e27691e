// The host's scene table: for each scene (build index), the game's root scripts that the scene would hold, on the
// objects (name, tag) where src/ looks for them. Scenes themselves are not written; everything else a scene holds
// is a blank placeholder made when the code looks it up.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;

namespace Host
{
    public static class SceneTable
    {
        public class Root
        {
            public string Name;
            public string Tag;
            public Type[] Scripts;
            /// <summary>Inspector settings of the scripts, "field=value;field=value".</summary>
            public string Set = "";
            public Root(string name, string tag, params Type[] scripts) { Name = name; Tag = tag; Scripts = scripts; }
        }

        /// <summary>Scene names by build index.</summary>
        public static readonly string[] Names = { "Menu" };

        /// <summary>The root objects and scripts of each scene, by build index.</summary>
        public static readonly Dictionary<int, Root[]> Scenes = new Dictionary<int, Root[]>
        {
            {
                0, new[]
                {
                    new Root("SplashCanvas/SplashScreen", null, typeof(SplashScreen)),
                    new Root("ServerCore", "ServerCore", typeof(NetworkView), typeof(ServerControl)),
                    new Root("Main Camera", "MainCamera", typeof(Camera), typeof(AudioListener), typeof(CameraAudioMainMenu)),
                    new Root("DF2Canvas/pnlShop/ScrollerGunsContainer/ScrollerGuns", null, typeof(SetGunsModule)),
                    new Root("DF2Canvas/pnlRateUs/pnlRateContainer", null, typeof(BGTween), typeof(BGTween)),
                    new Root("DF2Canvas/pnlMasterNotifications/pnlSideBarNotifications", null, typeof(BGTween), typeof(BGTween)),
                    new Root("DF2Canvas/pnlMasterNotifications/pnlContent", null, typeof(BGTween), typeof(BGTween)),
                    new Root("DF2Canvas/pnlMasterNotificationsPopup/pnlContent", null, typeof(BGTween), typeof(BGTween)),
                    new Root("DF2Canvas/pnlCoins/ScrollContainerCoins/Child0/Child0", null, typeof(GridLayoutGroup), typeof(GridChildrenScaler)) { Set = "isGrid=true" },
                    new Root("DfManager", null, typeof(AutorizationController), typeof(InAPP), typeof(Shop), typeof(MenuOptions), typeof(DfManager)),
                }
            },
        };

        /// <summary>Makes Engine load scenes through this table.</summary>
        public static void Install()
        {
            Engine.SceneNames = Names;
            Engine.SceneLoaded = Create;
        }

        /// <summary>Creates a scene's root objects (placeholders holding the scene's scripts); every script exists before
        /// any Awake runs, as in a loaded scene.</summary>
        public static void Create(int index)
        {
            if (!Scenes.TryGetValue(index, out var roots)) return;
            Engine.BuildScene(() =>
            {
                foreach (var r in roots)
                {
                    var go = GameObject.Find(r.Name);
                    if (r.Tag != null) go.tag = r.Tag;
                    foreach (var t in r.Scripts)
                    {
                        var c = go.AddComponent(t);
                        foreach (var setting in r.Set.Split(';', StringSplitOptions.RemoveEmptyEntries))
                        {
                            var f = t.GetField(setting.Split('=')[0]);
                            if (f != null) f.SetValue(c, Convert.ChangeType(setting.Split('=')[1], f.FieldType, System.Globalization.CultureInfo.InvariantCulture));
                        }
                    }
                }
            });
        }
    }
}
