// Stand-in for Unity's UI events (Unity engine replacement): UnityAction and UnityEvent keep runtime listeners and invoke them in order.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public abstract class UnityEventBase
    {
        // Runtime listeners are kept beside the event, not in it: as in Unity, Instantiate copies an event
        // without the listeners added from code.
        static readonly ConditionalWeakTable<UnityEventBase, List<Delegate>> runtimeCalls = new ConditionalWeakTable<UnityEventBase, List<Delegate>>();

        List<Delegate> Calls { get { return runtimeCalls.GetOrCreateValue(this); } }

        internal void AddCall(Delegate call) { if (call != null) Calls.Add(call); }

        /// <summary>Removes the listeners added from code.</summary>
        public void RemoveAllListeners() { Calls.Clear(); }

        /// <summary>The listeners to call now: those added before the call, less any whose target object was destroyed.</summary>
        internal List<Delegate> CallsToInvoke()
        {
            var list = new List<Delegate>();
            foreach (var c in Calls.ToArray())
            {
                if (c.Target is Object o && !Object.IsAlive(o)) continue;
                list.Add(c);
            }
            return list;
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { AddCall(call); }
        public void Invoke() { foreach (var c in CallsToInvoke()) ((UnityAction)c)(); }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { AddCall(call); }
        public void Invoke(T0 arg0) { foreach (var c in CallsToInvoke()) ((UnityAction<T0>)c)(arg0); }
    }
}
