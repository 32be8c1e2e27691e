// Stand-in for Unity's legacy Network class (Unity engine replacement; one machine): InitializeServer makes this
// process the server, Connect reaches only the hosts registered with MasterServer here, Network.Instantiate
// instantiates and assigns view ids. Nobody else is ever connected. Callbacks that Unity delivers later
// (OnConnectedToServer, OnFailedToConnect, OnMasterServerEvent) arrive at the next NetworkLoop.Step.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public sealed class Network
    {
        static NetworkPeerType peer = NetworkPeerType.Disconnected;
        static int nextViewId = 1;
        static HostData connectingTo;   // the host being joined, then joined
        static readonly List<KeyValuePair<string, object>> pending = new List<KeyValuePair<string, object>>();

        internal static int serverPort;

        public static bool isServer { get { return peer == NetworkPeerType.Server; } }
        public static bool isClient { get { return peer == NetworkPeerType.Client; } }
        public static NetworkPeerType peerType { get { return peer; } }

        /// <summary>This machine: "0" as the server, "1" as a client, "-1" before it is connected.</summary>
        public static NetworkPlayer player
        {
            get { return new NetworkPlayer(peer == NetworkPeerType.Server ? 0 : peer == NetworkPeerType.Client ? 1 : -1); }
        }

        /// <summary>The other peers: none for the server (nobody joins here); a client sees its server.</summary>
        public static NetworkPlayer[] connections
        {
            get { return peer == NetworkPeerType.Client ? new[] { new NetworkPlayer(0) } : new NetworkPlayer[0]; }
        }

        public static int maxConnections { get; set; } = -1;
        public static string incomingPassword { get; set; } = "";

        /// <summary>
        /// This always returns false in this stub, whereas Unity reports whether this machine has a
        /// public IP address.
        /// </summary>
        public static bool HavePublicAddress() { return false; }

        // ---------------- server ----------------
        public static NetworkConnectionError InitializeServer(int connections, int listenPort, bool useNat)
        {
            // The useNat argument is ignored in this stub, whereas Unity uses NAT punchthrough for
            // the server when it is true.
            if (peer == NetworkPeerType.Server)
            {
                Debug.LogError("Failed to initialize network interface. Is the listen port already in use?");
                return NetworkConnectionError.CreateSocketOrThreadFailure;
            }
            if (peer != NetworkPeerType.Disconnected) return NetworkConnectionError.AlreadyConnectedToAnotherServer;
            peer = NetworkPeerType.Server;
            serverPort = listenPort;
            maxConnections = connections;
            SendToAll("OnServerInitialized", null);
            return NetworkConnectionError.NoError;
        }

        // ---------------- client ----------------
        public static NetworkConnectionError Connect(HostData hostData) { return Connect(hostData, ""); }
        public static NetworkConnectionError Connect(HostData hostData, string password)
        {
            if (hostData == null) throw new NullReferenceException();
            return ConnectTo(MasterServer.FindHost(h => h == hostData), password);
        }

        static NetworkConnectionError ConnectTo(HostData host, string password)
        {
            if (peer != NetworkPeerType.Disconnected)
            {
                Debug.LogError("Failed to connect: this machine is already " + (peer == NetworkPeerType.Server ? "running a server" : "connected to a server") + ".");
                return NetworkConnectionError.AlreadyConnectedToAnotherServer;
            }
            if (host == null)
            {
                Queue("OnFailedToConnect", NetworkConnectionError.ConnectionFailed);
                return NetworkConnectionError.NoError;
            }
            if (host.password.Length > 0 && host.password != (password ?? ""))
            {
                Queue("OnFailedToConnect", NetworkConnectionError.InvalidPassword);
                return NetworkConnectionError.NoError;
            }
            if (host.playerLimit > 0 && host.connectedPlayers >= host.playerLimit + 1)
            {
                Queue("OnFailedToConnect", NetworkConnectionError.TooManyConnectedPlayers);
                return NetworkConnectionError.NoError;
            }
            peer = NetworkPeerType.Connecting;
            connectingTo = host;
            Queue("OnConnectedToServer", null);
            return NetworkConnectionError.NoError;
        }

        public static void Disconnect() { Disconnect(200); }
        /// <summary>
        /// The timeout is ignored in this stub and the disconnect takes effect at once, whereas in
        /// Unity it limits, in milliseconds, how long disconnecting waits.
        /// </summary>
        public static void Disconnect(int timeout)
        {
            if (peer == NetworkPeerType.Disconnected) return;
            bool wasConnected = peer != NetworkPeerType.Connecting;
            if (peer == NetworkPeerType.Server) MasterServer.ServerStopped();
            if (peer == NetworkPeerType.Client && connectingTo != null) connectingTo.connectedPlayers--;
            peer = NetworkPeerType.Disconnected;
            connectingTo = null;
            pending.RemoveAll(p => p.Key == "OnConnectedToServer");
            if (wasConnected) SendToAll("OnDisconnectedFromServer", NetworkDisconnection.Disconnected);
        }

        // ---------------- objects ----------------
        public static NetworkViewID AllocateViewID() { return new NetworkViewID(nextViewId++, player.index); }

        public static Object Instantiate(Object prefab, Vector3 position, Quaternion rotation, int group)
        {
            if (!Object.IsAlive(prefab)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = prefab as GameObject ?? (prefab as Component)?.gameObject;
            if (source != null && source.GetComponent(typeof(NetworkView)) == null)
            {
                Debug.LogError("The prefab '" + source.name + "' has no NetworkView attached and can't be network instantiated.");
                return null;
            }
            Object clone = Object.Instantiate(prefab, position, rotation);
            GameObject go = clone as GameObject ?? (clone as Component)?.gameObject;
            if (go != null)
                foreach (NetworkView view in go.GetComponentsInChildren<NetworkView>(true))
                {
                    view.viewID = AllocateViewID();
                    view.group = group;
                }
            return clone;
        }

        public static void Destroy(GameObject gameObject)
        {
            if (gameObject != null) Object.Destroy(gameObject);
        }

        /// <summary>Destroys the objects whose views that player allocated.</summary>
        public static void DestroyPlayerObjects(NetworkPlayer playerID)
        {
            foreach (NetworkView view in NetworkView.AllViews().ToList())
                if (view.viewIDAssigned && view.viewID.ownerIndex == playerID.index) Object.Destroy(view.gameObject);
        }

        // No buffered RPC waits for anyone here (nobody else ever joins), so there is nothing to remove.
        public static void RemoveRPCs(NetworkPlayer playerID) { }

        // ---------------- messages ----------------
        internal static void SendToAll(string message, object arg)
        {
            foreach (GameObject go in Engine.ActiveObjects().ToList())
                if (!go.destroyed) Engine.Message(go, message, arg);
        }

        internal static void Queue(string message, object arg) { pending.Add(new KeyValuePair<string, object>(message, arg)); }

        internal static void DeliverPending()
        {
            if (pending.Count == 0) return;
            var now = pending.ToList();
            pending.Clear();
            foreach (var m in now)
            {
                if (m.Key == "OnConnectedToServer")
                {
                    if (peer != NetworkPeerType.Connecting) continue;
                    peer = NetworkPeerType.Client;
                    if (connectingTo != null) connectingTo.connectedPlayers++;
                }
                SendToAll(m.Key, m.Value);
            }
        }

        internal static void ResetState()
        {
            peer = NetworkPeerType.Disconnected;
            connectingTo = null;
            pending.Clear();
            serverPort = 0;
            maxConnections = -1;
            incomingPassword = "";
            nextViewId = 1;
        }
    }
}

namespace UnityEngine.StandIn
{
    /// <summary>The network's part of the engine step (Engine.Step calls Step at the start of a step, Reset from Engine.Reset).</summary>
    public static class NetworkLoop
    {
        /// <summary>Delivers the callbacks that Unity raises a frame later (OnConnectedToServer, OnFailedToConnect, OnMasterServerEvent).</summary>
        public static void Step() { Network.DeliverPending(); }

        /// <summary>Back to "not connected", no hosts registered: a fresh start for a test.</summary>
        public static void Reset()
        {
            Network.ResetState();
            MasterServer.ResetState();
        }
    }
}
