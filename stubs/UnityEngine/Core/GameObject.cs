// Stand-in for UnityEngine.GameObject (Unity engine replacement): components, hierarchy, active state, tags, layers,
// messages by name. A placeholder (missing scene content or art) gets a blank component when one is asked for.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal Transform transformRef;
        internal bool activeSelfFlag = true;
        internal bool isAsset;          // a prefab or loaded asset: not part of the scene
        internal bool isPlaceholder;    // missing scene content or art: GetComponent adds a blank component
        internal bool dontDestroyOnLoad;
        internal bool prefabCopy;       // the root of an instance of a prefab
        internal HashSet<string> absent; // a missing prefab's component types that it does not hold (placeholders.txt)

        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false, false, null) { }
        public GameObject(string name, params Type[] components) : this(name, false, false, null)
        {
            foreach (Type t in components) AddComponent(t);
        }

        internal GameObject(string name, bool placeholder, bool asset, Transform parent)
        {
            this.name = name;
            isPlaceholder = placeholder;
            isAsset = asset || (parent != null && parent.gameObject.isAsset);
            transformRef = placeholder ? new RectTransform() : new Transform();
            transformRef.gameObjectRef = this;
            components.Add(transformRef);
            if (parent != null) transformRef.SetParentRaw(parent);
            if (!isAsset && parent == null) Engine.Register(this);
        }

        /// <summary>Makes a blank placeholder object (missing scene content), optionally under a parent.</summary>
        public static GameObject CreatePlaceholder(string name, Transform parent = null, bool asset = false)
        {
            return new GameObject(name, true, asset, parent);
        }

        public Transform transform { get { return transformRef; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return activeSelfFlag; } }
        public bool activeInHierarchy
        {
            get
            {
                if (destroyed) return false;
                for (Transform t = transformRef; t != null; t = t.parentRef)
                    if (!t.gameObjectRef.activeSelfFlag) return false;
                return !isAsset;
            }
        }

        public void SetActive(bool value)
        {
            if (activeSelfFlag == value) return;
            if (Engine.ChangingActive(this))
            {
                Debug.LogError("GameObject is already being activated or deactivated.");
                return;
            }
            bool before = activeInHierarchy;
            activeSelfFlag = value;
            bool after = activeInHierarchy;
            if (before != after) Engine.ActiveChanged(this, after);
        }

        public bool CompareTag(string t) { return tag == t; }

        // ---- components ----
        /// <summary>The code's own AddComponent: a new component holds no inspector data, so its references stay
        /// empty (scene scripts that the host adds while building a scene are scene content).</summary>
        public Component AddComponent(Type type) { return AddComponent(type, Engine.BuildingScene); }

        /// <summary>Adds a component; `content`: it stands for scene or prefab content (a placeholder's blank
        /// component, a scene script), whose inspector references are filled with blank content.</summary>
        internal Component AddComponent(Type type, bool content)
        {
            if (type == typeof(Transform)) return transformRef;
            if (type == typeof(RectTransform))
            {
                if (transformRef is RectTransform) return transformRef;
                var rt = new RectTransform();
                rt.gameObjectRef = this;
                rt.CopyFrom(transformRef);
                components[0] = rt;
                transformRef = rt;
                return rt;
            }
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObjectRef = this;
            components.Add(c);
            if (isPlaceholder)
            {
                Cloner.ApplySerializedDefaults(c);
                if (content) Cloner.FillReferences(c);
            }
            Engine.ComponentAdded(c);
            return c;
        }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            // A destroyed object gives null here. In Unity, calling GetComponent on a destroyed
            // GameObject throws a MissingReferenceException instead.
            if (destroyed) return null;
            foreach (var c in components)
                if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            // On a placeholder, a missing concrete component type is created and returned where
            // Unity would return null. Only the type names listed in absent still give null.
            if (isPlaceholder && !type.IsAbstract && !type.IsInterface && typeof(Component).IsAssignableFrom(type) && (absent == null || !absent.Contains(type.Name)))
            {
                var added = AddComponent(type, true);
                // A part of an instantiated prefab was there, and awake, when the prefab was instantiated.
                if (added is MonoBehaviour mb && Cloner.InPrefabCopy(this)) Engine.Awaken(mb);
                return added;
            }
            return null;
        }
        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component[] GetComponents(Type type) { return components.Where(c => !c.destroyed && type.IsInstanceOfType(c)).ToArray(); }
        public T[] GetComponents<T>() { return components.Where(c => !c.destroyed && c is T).Cast<T>().ToArray(); }

        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            foreach (var go in Engine.Tree(this, includeInactive))
            {
                foreach (var c in go.components)
                    if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            }
            if (isPlaceholder && (includeInactive || activeInHierarchy)) return GetComponent(type);
            return null;
        }
        public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T), false); }
        public T GetComponentInChildren<T>(bool includeInactive) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
        {
            return Engine.Tree(this, includeInactive).SelectMany(g => g.components).Where(c => !c.destroyed && type.IsInstanceOfType(c)).ToArray();
        }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray(); }
        public Component GetComponentInParent(Type type)
        {
            for (Transform t = transformRef; t != null; t = t.parentRef)
            {
                if (!t.gameObjectRef.activeInHierarchy) continue;
                foreach (var c in t.gameObjectRef.components)
                    if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            }
            return null;
        }
        public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }

        // ---- messages ----
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = Engine.SendMessageTo(this, methodName, value, value != null);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        // ---- static finds ----
        /// <summary>Finds an active object by name or path; a miss makes a blank placeholder there (missing scene content).</summary>
        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            string path = name.TrimStart('/');
            string[] parts = path.Split('/');
            foreach (var root in Engine.Roots())
            {
                if (!root.activeSelf || root.name != parts[0]) continue;
                if (parts.Length == 1) return root;
                Transform t = root.transform.FindRaw(string.Join("/", parts.Skip(1)));
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            if (parts.Length == 1)
            {
                foreach (var go in Engine.ActiveObjects())
                    if (go.name == name) return go;
            }
            // Unity's GameObject.Find returns null for a name or path it cannot find. Here a miss
            // yields the active root of that name, or a new placeholder root, and the rest of the
            // path is then looked up under it through transform.Find.
            GameObject rootGo = Engine.Roots().FirstOrDefault(r => r.activeSelf && r.name == parts[0]) ?? CreatePlaceholder(parts[0]);
            return parts.Length == 1 ? rootGo : rootGo.transform.Find(string.Join("/", parts.Skip(1))).gameObject;
        }
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (var go in Engine.ActiveObjects())
                if (go.tag == tag) return go;
            // When no active object carries the tag, Unity returns null. This returns a new
            // placeholder named and tagged with the tag instead.
            var ph = CreatePlaceholder(tag);
            ph.tag = tag;
            return ph;
        }
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.ActiveObjects().Where(go => go.tag == tag).ToArray();
        }

        internal override void OnDestroyInternal()
        {
            foreach (var c in components.ToList()) if (!c.destroyed) Engine.DestroyComponent(c);
        }
    }
}
