// Stand-in for Unity's legacy NetworkView and [RPC] calls (Unity engine replacement; one machine): an RPC that
// reaches this machine (All, AllBuffered, Server on the server or when not connected, or this machine's player)
// calls the [RPC] method of that name on the view's GameObject at once; Others and other players reach nobody.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.StandIn;

namespace UnityEngine
{
    /// <summary>
    /// Call resolves an RPC by reflection: it collects the [RPC] methods of that name on each live
    /// MonoBehaviour of the object, picks an overload whose parameter count fits, converts numeric
    /// and enum arguments, and starts a returned IEnumerator as a coroutine.
    /// </summary>
    public sealed class NetworkView : Behaviour
    {
        [NonSerialized] NetworkViewID id;
        [SerializeField] int m_Group;

        /// <summary>The view's id; a view that has none yet gets a new one, unique on this machine.</summary>
        public NetworkViewID viewID
        {
            get { if (id.id == 0) id = Network.AllocateViewID(); return id; }
            set { id = value; }
        }

        internal bool viewIDAssigned { get { return id.id != 0; } }

        /// <summary>
        /// A fixed true in this stub, unlike Unity, which gives true only on the machine that owns
        /// the view.
        /// </summary>
        public bool isMine { get { return true; } }
        public int group { get { return m_Group; } set { m_Group = value; } }

        internal static IEnumerable<NetworkView> AllViews()
        {
            return Engine.AllObjects().SelectMany(g => g.components).OfType<NetworkView>().Where(v => !v.destroyed);
        }

        // ---------------- RPC ----------------
        public void RPC(string name, RPCMode mode, params object[] args)
        {
            bool here;
            switch (mode)
            {
                case RPCMode.All:
                case RPCMode.AllBuffered:
                    here = true; break;
                case RPCMode.Server:
                    here = !Network.isClient && Network.peerType != NetworkPeerType.Connecting; break;
                default:
                    here = false; break;   // Others, OthersBuffered: nobody else is connected
            }
            if (here) Call(name, args ?? new object[0]);
        }

        public void RPC(string name, NetworkPlayer target, params object[] args)
        {
            if (target == Network.player) Call(name, args ?? new object[0]);
        }

        void Call(string name, object[] args)
        {
            GameObject go = gameObject;
            if (destroyed || go == null) return;

            // Every script on the object that has an [RPC] method of that name receives the call.
            var receivers = new List<KeyValuePair<MonoBehaviour, MethodInfo[]>>();
            foreach (Component c in go.components.ToList())
                if (c is MonoBehaviour mb && !mb.destroyed)
                {
                    MethodInfo[] rpcs = MethodsNamed(mb.GetType(), name).Where(m => m.GetCustomAttribute<RPC>() != null).ToArray();
                    if (rpcs.Length > 0) receivers.Add(new KeyValuePair<MonoBehaviour, MethodInfo[]>(mb, rpcs));
                }

            if (receivers.Count == 0)
            {
                Debug.LogError("RPC call failed because the function '" + name + "' does not exist in any script attached to'" + go.name + "'");
                return;
            }

            foreach (var r in receivers)
            {
                MethodInfo m = r.Value.FirstOrDefault(x => Fits(x, args.Length)) ?? r.Value[0];
                object[] callArgs = Arguments(name, m, args);
                if (callArgs == null || r.Key.destroyed) continue;
                object result;
                try { result = m.Invoke(r.Key, callArgs); }
                catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); continue; }
                if (result is IEnumerator routine) Engine.StartCoroutine(r.Key, routine, null);
            }
        }

        static bool Fits(MethodInfo m, int count)
        {
            ParameterInfo[] ps = m.GetParameters();
            return ps.Length == count || (ps.Length == count + 1 && ps[count].ParameterType == typeof(NetworkMessageInfo));
        }

        /// <summary>The arguments for one [RPC] method (NetworkMessageInfo appended if it takes one), or null after logging why not.</summary>
        object[] Arguments(string name, MethodInfo m, object[] args)
        {
            ParameterInfo[] ps = m.GetParameters();
            bool withInfo = ps.Length == args.Length + 1 && ps[ps.Length - 1].ParameterType == typeof(NetworkMessageInfo);
            if (!Fits(m, args.Length))
            {
                Debug.LogError("Sending RPC '" + name + "' failed because the number of supplied parameters doesn't match the rpc declaration. Expected " + ps.Length + " but got " + args.Length + " parameters.");
                return null;
            }
            var result = new object[ps.Length];
            for (int i = 0; i < args.Length; i++)
            {
                if (!TryConvert(args[i], ps[i].ParameterType, out result[i]))
                {
                    Debug.LogError("Sending RPC '" + name + "' failed because parameter " + (i + 1) + " is a " + (args[i] == null ? "null" : args[i].GetType().Name)
                        + " but the rpc declaration expects " + ps[i].ParameterType.Name + ".");
                    return null;
                }
            }
            // In this stub the info is a default value, while Unity fills in the sender, timestamp
            // and network view.
            if (withInfo) result[ps.Length - 1] = new NetworkMessageInfo();
            return result;
        }

        static bool TryConvert(object value, Type type, out object converted)
        {
            converted = value;
            if (value == null) return !type.IsValueType;
            if (type.IsInstanceOfType(value)) return true;
            if (IsNumber(value.GetType()) && (IsNumber(type) || type.IsEnum))
            {
                converted = type.IsEnum ? Enum.ToObject(type, Convert.ToInt64(value)) : Convert.ChangeType(value, type);
                return true;
            }
            return false;
        }

        static bool IsNumber(Type t)
        {
            if (t.IsEnum) return true;
            switch (Type.GetTypeCode(t))
            {
                case TypeCode.Byte: case TypeCode.SByte: case TypeCode.Int16: case TypeCode.UInt16: case TypeCode.Int32:
                case TypeCode.UInt32: case TypeCode.Int64: case TypeCode.UInt64: case TypeCode.Single: case TypeCode.Double:
                    return true;
                default:
                    return false;
            }
        }

        static readonly Dictionary<(Type, string), MethodInfo[]> methodCache = new Dictionary<(Type, string), MethodInfo[]>();

        static MethodInfo[] MethodsNamed(Type type, string name)
        {
            lock (methodCache)
            {
                if (methodCache.TryGetValue((type, name), out var found)) return found;
                var list = new List<MethodInfo>();
                for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (m.Name == name && !m.IsGenericMethodDefinition && !list.Any(o => o.GetBaseDefinition() == m.GetBaseDefinition()))
                            list.Add(m);
                found = list.ToArray();
                methodCache[(type, name)] = found;
                return found;
            }
        }
    }
}
