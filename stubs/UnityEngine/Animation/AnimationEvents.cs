// Stand-in for the animation events of Unity's clips (Unity engine replacement). The clips and animator states are
// missing art: src/Resources/placeholders.txt names, for a clip or a state, the events it fires and when (a row
// "@STATE<TAB>Script<TAB>SECONDS:Method,..."; STATE is a legacy clip's name, or NAME=VALUE: an Animator parameter set
// to that value starts the state, or NAME=VALUE&NAME=VALUE: one of them set while the others hold; OBJECT/STATE: only
// the state of the animator on the object of that name, e.g. the first-person arms, or in the object of that name, e.g.
// a species of monster). When the state starts, its events are sent by name, at their time, to the scripts of the
// animating object (a placeholder object gets a blank Script to take them), as Unity does; a fourth column, the length
// of a looping animator state's clip, sends them again each length, while the state holds.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine.StandIn
{
    public static class AnimationEvents
    {
        class Pending { public Behaviour Source; public string Method; public float Due; public string[] Row; }
        static readonly List<Pending> pending = new List<Pending>();

        /// <summary>A clip or state of the behaviour starts: the events of its row (if any) replace the ones it had pending.</summary>
        internal static void Started(Behaviour source, string state)
        {
            var row = Resources.EventRows.FirstOrDefault(r => Starts(r[0].Substring(1), state, source));
            if (row == null || source.gameObject == null) return;
            pending.RemoveAll(p => p.Source == source);
            Type receiver = Resources.TypeByName(row[1]);
            if (receiver != null && source.gameObject.isPlaceholder && source.gameObject.GetComponents(receiver).Length == 0) source.gameObject.GetComponent(receiver);
            foreach (var e in row[2].Split(','))
            {
                var timeAndMethod = e.Split(':');
                pending.Add(new Pending { Source = source, Method = timeAndMethod[1], Due = Time.time + float.Parse(timeAndMethod[0], CultureInfo.InvariantCulture), Row = row });
            }
        }

        /// <summary>A row's state "A=1&amp;B=2" starts when one of its parameters is set to its value while the others hold
        /// theirs; "OBJECT/..." only on the object of that name.</summary>
        static bool Starts(string rowState, string state, Behaviour source)
        {
            int slash = rowState.IndexOf('/');
            if (slash >= 0 && rowState.Substring(0, slash) != source.gameObject?.name && rowState.Substring(0, slash) != source.transform.root.name) return false;
            rowState = rowState.Substring(slash + 1);
            var conditions = rowState.Split('&');
            return conditions.Contains(state) && conditions.All(c => c == state || source is Animator animator && animator.Holds(c));
        }

        /// <summary>Sends the events that are due, while their clip's or state's behaviour is enabled on an active object.</summary>
        internal static void Step()
        {
            foreach (var p in pending.Where(p => p.Due <= Time.time + 1e-6f).ToList())
            {
                pending.Remove(p);
                bool loops = p.Row.Length > 3;
                if (loops && !(p.Source is Animator animator && p.Row[0].Substring(1).Split('/').Last().Split('&').All(animator.Holds))) continue;
                if (p.Source && p.Source.isActiveAndEnabled) Engine.SendMessageTo(p.Source.gameObject, p.Method, null, false);
                if (loops && p.Source) pending.Add(new Pending { Source = p.Source, Method = p.Method, Due = p.Due + float.Parse(p.Row[3], CultureInfo.InvariantCulture), Row = p.Row });
            }
        }

        internal static void Reset() { pending.Clear(); }
    }
}
