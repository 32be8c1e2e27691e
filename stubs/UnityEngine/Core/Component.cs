// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour (Unity engine replacement): component access,
// enabled state, coroutines, Invoke/InvokeRepeating, messages by name.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public class Component : Object
    {
        [NonSerialized] internal GameObject gameObjectRef;

        public GameObject gameObject { get { return gameObjectRef; } }
        public Transform transform { get { return gameObjectRef?.transformRef; } }
        public override string name { get { return gameObjectRef != null ? gameObjectRef.name : base.name; } set { if (gameObjectRef != null) gameObjectRef.name = value; else base.name = value; } }
        public string tag { get { return gameObjectRef.tag; } set { gameObjectRef.tag = value; } }
        /// <summary>
        /// A plain string comparison with no check that the tag is defined, so an unknown tag just
        /// gives false here, unlike Unity, which reports an error for a tag that is not defined.
        /// </summary>
        public bool CompareTag(string t) { return gameObjectRef.tag == t; }

        public Component GetComponent(Type type) { return gameObjectRef.GetComponent(type); }
        public T GetComponent<T>() { return gameObjectRef.GetComponent<T>(); }
        public T[] GetComponents<T>() { return gameObjectRef.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return gameObjectRef.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return gameObjectRef.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return gameObjectRef.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return gameObjectRef.GetComponentInParent<T>(); }

        public void SendMessage(string methodName, object value) { gameObjectRef.SendMessage(methodName, value); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { gameObjectRef.SendMessage(methodName, value, options); }
    }

    public class Behaviour : Component
    {
        [NonSerialized] internal bool enabledFlag = true;
        public bool enabled
        {
            get { return enabledFlag; }
            set
            {
                if (enabledFlag == value) return;
                enabledFlag = value;
                Engine.EnabledChanged(this);
            }
        }
        public bool isActiveAndEnabled { get { return enabledFlag && gameObjectRef != null && gameObjectRef.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, started, enabledCalled;
        [NonSerialized] internal List<Coroutine> coroutines = new List<Coroutine>();
        [NonSerialized] internal List<Engine.InvokeEntry> invokes = new List<Engine.InvokeEntry>();

        public static void print(object message) { Debug.Log(message); }

        // ---- coroutines ----
        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            if (Engine.FindMethod(GetType(), methodName, value != null) == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            object result = Engine.CallByName(this, methodName, value, value != null, true);
            return result is IEnumerator e ? Engine.StartCoroutine(this, e, methodName) : null;
        }
        public void StopCoroutine(IEnumerator routine) { Engine.StopCoroutines(this, c => c.Routine == routine); }
        public void StopCoroutine(Coroutine routine) { Engine.StopCoroutines(this, c => c == routine); }
        public void StopCoroutine(string methodName) { Engine.StopCoroutines(this, c => c.MethodName == methodName); }

        // ---- invoke ----
        public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time, -1f); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.AddInvoke(this, methodName, time, repeatRate); }
        public void CancelInvoke(string methodName) { invokes.RemoveAll(i => i.Method == methodName); }
    }
}
