// The start: plays Unity's part. Loads scene 0 (the menu), runs the engine step, and reads commands on standard
// input that stand in for touch and the scenes' button bindings:
//   wait SECONDS            run engine steps for that much game time
//   call TYPE.METHOD [ARGS] invoke a public method of the live component (as a button's OnClick binding would); a
//                           pointer argument (drag handlers) is a touch at screen point x,y; a returned value is shown
//   call TYPE.METHOD@PATH [ARGS]  the same on the component of the object at PATH
//   click PATH              invoke the Button's runtime listeners (a Toggle flips)
//   type PATH TEXT          set an input field's text and end the edit
//   quit
// A PATH names a shown object; a part NAME#N picks the N-th of the siblings so named.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.StandIn;

namespace Host
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = int.TryParse(Environment.GetEnvironmentVariable("GAME_SERVER_PORT"), out var p) ? p : 8765;
            var server = new GameServer.Server(port);
            server.Start();
            // The server stand-in answers the game's requests unless the setting GAME_SERVER_URL points them elsewhere.
            if (Environment.GetEnvironmentVariable("GAME_SERVER_URL") == null) WWW.ServerBase = "http://127.0.0.1:" + server.Port;
            try
            {
                // `lightsaber`: the lightsaber game, a build of its own whose scene 0 is its menu.
                SceneTable.Install(args.Contains("lightsaber"));
                Engine.LoadSceneNow(0);
                Engine.Step();
                string line;
                while ((line = Console.ReadLine()) != null)
                {
                    line = line.Trim();
                    if (line.Length == 0 || line.StartsWith("#")) continue;
                    Console.Out.WriteLine("> " + line);
                    if (line == "quit") break;
                    try { Commands.Run(line); }
                    catch (Exception e) { Console.Out.WriteLine("command failed: " + (e.InnerException ?? e).Message); }
                }
                Engine.Quit();
            }
            finally { server.Stop(); }
            return 0;
        }
    }

    public static class Commands
    {
        /// <summary>Runs one command line (see Program).</summary>
        public static void Run(string line)
        {
            var words = Split(line);
            string cmd = words[0];
            if (cmd == "wait") { Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture)); return; }
            if (cmd == "call")
            {
                object result;
                try { result = Call(words[1], words.Skip(2).ToArray()); }
                finally { Engine.Step(); Touchscreen.Down = false; }
                // A value the method gives back (a getter such as get_Crystals) is shown.
                if (result != null) Console.Out.WriteLine("= " + result);
                return;
            }
            if (cmd == "click") { Click(words[1]); Engine.Step(); return; }
            if (cmd == "type") { Type(words[1], string.Join(" ", words.Skip(2))); Engine.Step(); return; }
            throw new ArgumentException("unknown command " + cmd);
        }

        static List<string> Split(string line)
        {
            var list = new List<string>();
            var cur = new System.Text.StringBuilder();
            bool quoted = false;
            foreach (char c in line)
            {
                if (c == '"') { quoted = !quoted; continue; }
                if (c == ' ' && !quoted) { if (cur.Length > 0) { list.Add(cur.ToString()); cur.Clear(); } continue; }
                cur.Append(c);
            }
            if (cur.Length > 0) list.Add(cur.ToString());
            return list;
        }

        public static Type GameType(string name)
        {
            foreach (var a in AppDomain.CurrentDomain.GetAssemblies())
            {
                var t = a.GetType(name, false);
                if (t != null) return t;
            }
            throw new ArgumentException("no type " + name);
        }

        /// <summary>Invokes TYPE.METHOD on the live component of that type (or a static method).</summary>
        public static object Call(string target, params string[] args)
        {
            string path = null;
            int at = target.IndexOf('@');
            if (at > 0) { path = target.Substring(at + 1); target = target.Substring(0, at); }
            int dot = target.LastIndexOf('.');
            Type type = GameType(target.Substring(0, dot));
            string name = target.Substring(dot + 1);
            // Among overloads with that many parameters, the first whose parameters all take the arguments (string
            // parameters, which take anything, tried last).
            MethodInfo method = null;
            object[] values = null;
            foreach (var m in type.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
                .Where(m => m.Name == name && m.GetParameters().Length == args.Length)
                .OrderBy(m => m.GetParameters().Count(p => p.ParameterType == typeof(string))))
            {
                try { values = m.GetParameters().Select((p, i) => Convert(args[i], p.ParameterType)).ToArray(); }
                catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException || e is ArgumentException) { continue; }
                method = m;
                break;
            }
            if (method == null) throw new ArgumentException("no public method " + target + " with " + args.Length + " arguments");
            object instance = null;
            if (path != null)
                instance = Touchable(path).GetComponents(type).FirstOrDefault() ?? throw new ArgumentException("no " + type.Name + " on " + path);
            else if (!method.IsStatic)
            {
                instance = Engine.Components(type, false).FirstOrDefault() ?? Engine.Components(type, true).FirstOrDefault()
                    ?? throw new ArgumentException("no live " + type.Name);
            }
            return method.Invoke(instance, values);
        }

        static object Convert(string s, Type t)
        {
            if (t == typeof(string)) return s;
            if (t.IsEnum) return Enum.Parse(t, s);
            if (t == typeof(GameObject)) return GameObject.Find(s);
            if (t == typeof(Transform)) return GameObject.Find(s).transform;
            if (typeof(Component).IsAssignableFrom(t)) return GameObject.Find(s).GetComponent(t);
            if (t == typeof(Vector2) || t == typeof(UnityEngine.EventSystems.PointerEventData))
            {
                // A screen point "x,y" (pixels); for the drag and pointer handlers, a touch there: the mouse moves to it
                // and the touch is down during the call and its step.
                string[] xy = s.Split(',');
                var point = new Vector2(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture));
                if (t == typeof(Vector2)) return point;
                Touchscreen.Position = point;
                Touchscreen.Down = true;
                return new UnityEngine.EventSystems.PointerEventData(null) { position = point };
            }
            return System.Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
        }

        public static void Click(string path)
        {
            var go = Touchable(path);
            // A touch on a toggle (a checkbox) flips it, which raises its change event.
            var toggle = go.GetComponents<UnityEngine.UI.Toggle>().FirstOrDefault();
            if (toggle != null) { toggle.isOn = !toggle.isOn; return; }
            var button = go.GetComponents<UnityEngine.UI.Button>().FirstOrDefault() ?? throw new ArgumentException("no button at " + path);
            button.onClick.Invoke();
        }

        /// <summary>The shown object at the path, as only a shown control can be touched. Of siblings that share a name
        /// (pooled copies), a part NAME#N takes the N-th (from 1), a plain NAME the first shown. A path that names
        /// nothing, or an object that is not shown, is refused.</summary>
        static GameObject Touchable(string path)
        {
            List<Transform> level = Engine.Components(typeof(Transform), true).Cast<Transform>().Where(t => t.parent == null).ToList();
            Transform found = null;
            foreach (string part in path.Trim('/').Split('/'))
            {
                int hash = part.LastIndexOf('#');
                int n = hash > 0 && int.TryParse(part.Substring(hash + 1), out int i) ? i : 0;
                string name = n > 0 ? part.Substring(0, hash) : part;
                var named = level.Where(t => t.name == name).ToList();
                found = n > 0 ? named.ElementAtOrDefault(n - 1) : named.FirstOrDefault(t => t.gameObject.activeInHierarchy) ?? named.FirstOrDefault();
                if (found == null) throw new ArgumentException("nothing at " + path);
                level = found.Cast<Transform>().ToList();
            }
            if (!found.gameObject.activeInHierarchy) throw new ArgumentException(path + " is not shown");
            return found.gameObject;
        }

        /// <summary>Sets an input field's text and ends the edit, as the keyboard's done key does.</summary>
        public static void Type(string path, string text)
        {
            var go = Touchable(path);
            var tmp = go.GetComponents<TMPro.TMP_InputField>().FirstOrDefault();
            if (tmp != null) { tmp.text = text; return; }
            var field = go.GetComponents<UnityEngine.UI.InputField>().FirstOrDefault() ?? throw new ArgumentException("no input field at " + path);
            field.text = text;
            field.onEndEdit.Invoke(text);
        }
    }
}
