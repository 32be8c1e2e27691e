// Stand-in for UnityEngine.Object (Unity engine replacement): Unity's null semantics, Instantiate, Destroy,
// DontDestroyOnLoad and FindObjectOfType(s) over the live scene objects.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.StandIn;

namespace UnityEngine
{
    [Serializable]
    public class Object
    {
        static int nextInstanceId = 1;
        internal static int NextId() { return System.Threading.Interlocked.Increment(ref nextInstanceId); }
        /// <summary>
        /// IDs come from one counter that starts at 2 and only counts up, so every ID here is
        /// positive and grows with creation order, whereas Unity gives objects created at run time
        /// negative IDs.
        /// </summary>
        [NonSerialized] internal int instanceId = NextId();
        [NonSerialized] internal bool destroyed;
        [NonSerialized] internal bool destroyQueued;
        string objectName = "";

        public virtual string name { get { return objectName; } set { objectName = value; } }

        public int GetInstanceID() { return instanceId; }
        public override int GetHashCode() { return instanceId; }
        public override bool Equals(object other) { return other is Object o ? this == o : (other == null && !IsAlive(this)); }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        internal static bool IsAlive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

        public static implicit operator bool(Object o) { return IsAlive(o); }
        public static bool operator ==(Object a, Object b)
        {
            bool aa = IsAlive(a), ba = IsAlive(b);
            if (!aa || !ba) return aa == ba;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }

        // ---- Instantiate ----
        public static Object Instantiate(Object original) { return Cloner.Clone(original, null, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Cloner.Clone(original, position, rotation); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Clone(original, null, null); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Cloner.Clone(original, position, rotation); }

        // ---- Destroy ----
        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t)
        {
            if (!IsAlive(obj)) return;
            Engine.QueueDestroy(obj, t);
        }
        public static void DestroyObject(Object obj) { Destroy(obj); }
        public static void DestroyImmediate(Object obj) { if (IsAlive(obj)) Engine.DestroyNow(obj); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.dontDestroyOnLoad = true;
        }

        // ---- Find ----
        public static Object FindObjectOfType(Type type) { return Engine.FindObjects(type).FirstOrDefault(); }
        public static T FindObjectOfType<T>() where T : Object { return (T)Engine.FindObjects(typeof(T)).FirstOrDefault(); }
        public static Object[] FindObjectsOfType(Type type) { return Engine.FindObjects(type).ToArray(); }
        public static T[] FindObjectsOfType<T>() where T : Object { return Engine.FindObjects(typeof(T)).Cast<T>().ToArray(); }

        internal virtual void OnDestroyInternal() { }
    }
}
