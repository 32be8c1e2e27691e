// The start: plays Unity's part. Loads scene 0 (the menu), runs the engine step, and reads commands on standard
// input that stand in for touch and the scenes' button bindings:
//   wait SECONDS            run engine steps for that much game time
//   call TYPE.METHOD [ARGS] invoke a public method of the live component (as a button's OnClick binding would); a
//                           pointer argument (drag handlers) is a touch at screen point x,y; a returned value is shown
//   click PATH              invoke the Button's runtime listeners (a Toggle flips)
//   type PATH TEXT          set an input field's text
//   quit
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
            WWW.ServerBase = "http://127.0.0.1:" + server.Port;
            try
            {
                SceneTable.Install();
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
                object result = Call(words[1], words.Skip(2).ToArray());
                // A value the method gives back (a getter such as get_Crystals) is shown.
                if (result != null) Console.Out.WriteLine("= " + result);
                Engine.Step();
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
            if (!method.IsStatic)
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
            if (t == typeof(UnityEngine.EventSystems.PointerEventData))
            {
                // A touch at screen point "x,y" (pixels), for the drag and pointer handlers.
                string[] xy = s.Split(',');
                return new UnityEngine.EventSystems.PointerEventData(null)
                {
                    position = new Vector2(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture))
                };
            }
            return System.Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
        }

        public static void Click(string path)
        {
            var go = Touchable(path);
            // A touch on a toggle (a checkbox) flips it, which raises its change event.
            var toggle = go.GetComponents<UnityEngine.UI.Toggle>().FirstOrDefault();
            if (toggle != null) { toggle.isOn = !toggle.isOn; return; }
            go.GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
        }

        /// <summary>The object at the path; where siblings share the last name (pooled copies), the one shown, as only a
        /// shown button can be touched.</summary>
        static GameObject Touchable(string path)
        {
            int slash = path.LastIndexOf('/');
            if (slash > 0)
            {
                string name = path.Substring(slash + 1);
                foreach (Transform child in GameObject.Find(path.Substring(0, slash)).transform)
                    if (child.name == name && child.gameObject.activeInHierarchy) return child.gameObject;
            }
            return GameObject.Find(path);
        }

        public static void Type(string path, string text)
        {
            var go = GameObject.Find(path);
            var tmp = go.GetComponents<TMPro.TMP_InputField>().FirstOrDefault();
            if (tmp != null) { tmp.text = text; return; }
            go.GetComponent<UnityEngine.UI.InputField>().text = text;
        }
    }
}
