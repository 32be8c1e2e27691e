// Stand-in for Unity's legacy networking value types (Unity engine replacement; one machine): NetworkPlayer,
// NetworkViewID, NetworkMessageInfo and the enums.
using System;

namespace UnityEngine
{
    public enum RPCMode { Server = 0, Others = 1, All = 2, OthersBuffered = 5, AllBuffered = 6 }

    public enum NetworkPeerType { Disconnected = 0, Server = 1, Client = 2, Connecting = 3 }

    public enum NetworkDisconnection { Disconnected = 19 }

    public enum NetworkConnectionError
    {
        CreateSocketOrThreadFailure = -2,
        AlreadyConnectedToAnotherServer = -1,
        NoError = 0,
        ConnectionFailed = 15,
        TooManyConnectedPlayers = 18,
        InvalidPassword = 23
    }

    /// <summary>A peer: "0" is the server, clients count up from 1, "-1" is this machine before it is connected.</summary>
    public struct NetworkPlayer : IEquatable<NetworkPlayer>
    {
        internal int index;

        internal NetworkPlayer(int index) { this.index = index; }

        public override string ToString() { return index.ToString(); }
        public bool Equals(NetworkPlayer other) { return index == other.index; }
        public override bool Equals(object other) { return other is NetworkPlayer p && Equals(p); }
        public override int GetHashCode() { return index.GetHashCode(); }
        public static bool operator ==(NetworkPlayer lhs, NetworkPlayer rhs) { return lhs.index == rhs.index; }
        public static bool operator !=(NetworkPlayer lhs, NetworkPlayer rhs) { return lhs.index != rhs.index; }
    }

    /// <summary>The id of a NetworkView: "AllocatedID: n" once assigned; every view on this machine is its own.</summary>
    public struct NetworkViewID : IEquatable<NetworkViewID>
    {
        internal int id;          // 0: unassigned
        internal int ownerIndex;

        internal NetworkViewID(int id, int ownerIndex) { this.id = id; this.ownerIndex = ownerIndex; }

        public override string ToString() { return id == 0 ? "SceneID: 0 Level Prefix: 0" : "AllocatedID: " + id; }
        public bool Equals(NetworkViewID other) { return id == other.id; }
        public override bool Equals(object other) { return other is NetworkViewID v && Equals(v); }
        public override int GetHashCode() { return id; }
        public static bool operator ==(NetworkViewID lhs, NetworkViewID rhs) { return lhs.id == rhs.id; }
        public static bool operator !=(NetworkViewID lhs, NetworkViewID rhs) { return lhs.id != rhs.id; }
    }

    public struct NetworkMessageInfo
    {
    }
}
