// Stand-in for Unity's legacy MasterServer and HostData (Unity engine replacement; one machine): the master server
// lists the hosts registered on this machine. A registration stays listed until a fresh start, so after the server
// has stopped it stands for a room that another player keeps open.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum MasterServerEvent
    {
        RegistrationFailedGameName = 0,
        RegistrationFailedGameType = 1,
        RegistrationFailedNoServer = 2,
        RegistrationSucceeded = 3,
        HostListReceived = 4
    }

    public sealed class HostData
    {
        public string gameName { get; set; }
        public int connectedPlayers { get; set; }
        public int playerLimit { get; set; }
        public string[] ip { get; set; }
        public int port { get; set; }
        public string comment { get; set; }
        internal string gameType;
        internal string password = "";
    }

    public sealed class MasterServer
    {
        static readonly List<HostData> registered = new List<HostData>();
        static HostData ownHost;
        static HostData[] received = new HostData[0];

        public static void RegisterHost(string gameTypeName, string gameName, string comment)
        {
            if (!Network.isServer)
            {
                Debug.LogError("It's not possible to register a host until it is running.");
                Network.Queue("OnMasterServerEvent", MasterServerEvent.RegistrationFailedNoServer);
                return;
            }
            if (string.IsNullOrEmpty(gameTypeName))
            {
                Network.Queue("OnMasterServerEvent", MasterServerEvent.RegistrationFailedGameType);
                return;
            }
            if (string.IsNullOrEmpty(gameName))
            {
                Network.Queue("OnMasterServerEvent", MasterServerEvent.RegistrationFailedGameName);
                return;
            }
            if (ownHost == null)
            {
                ownHost = new HostData { connectedPlayers = 1 };
                registered.Add(ownHost);
            }
            ownHost.gameType = gameTypeName;
            ownHost.gameName = gameName;
            ownHost.comment = comment ?? "";
            ownHost.ip = new[] { "127.0.0.1" };
            ownHost.port = Network.serverPort;
            ownHost.playerLimit = Network.maxConnections;
            ownHost.password = Network.incomingPassword ?? "";
            Network.Queue("OnMasterServerEvent", MasterServerEvent.RegistrationSucceeded);
        }

        /// <summary>Asks for the hosts of a game type; PollHostList has them from now on.</summary>
        public static void RequestHostList(string gameTypeName)
        {
            received = registered.Where(h => h.gameType == gameTypeName).ToArray();
            Network.Queue("OnMasterServerEvent", MasterServerEvent.HostListReceived);
        }

        public static HostData[] PollHostList() { return (HostData[])received.Clone(); }

        public static void ClearHostList() { received = new HostData[0]; }

        internal static HostData FindHost(Func<HostData, bool> match) { return registered.FirstOrDefault(match); }

        /// <summary>The server has stopped: its registration stays listed but no longer follows this machine.</summary>
        internal static void ServerStopped() { ownHost = null; }

        internal static void ResetState()
        {
            registered.Clear();
            ownHost = null;
            received = new HostData[0];
        }
    }
}
