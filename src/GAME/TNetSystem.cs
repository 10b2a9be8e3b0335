/*
 * A static facade over the TNet client. Connection, channel and packet calls forward to TNManager,
 * mostly behind state checks, and read-only properties mirror TNManager and the lobby client's
 * server list. Loaded registers handlers on the TNManager and TNLobbyClient callbacks. Each
 * handler logs the callback and republishes it as a uFrame event, so the rest of the game listens
 * to events rather than TNet delegates. The static Instance holds the last constructed system.
 */
using System.Linq;
using System.Net;
using TNet;
using uFrame.IOC;
using uFrame.Attributes;
using uFrame.Systems;
using uFrame.ECS;
using UnityEngine;
using uFrame.Kernel;
using uFrame.Kernel.Serialization;
using UniRx;

namespace GAME
{
    [uFrameIdentifier("1c818793-c122-400f-a549-9d0e63d3ea15")]
    public partial class TNetSystem : TNetSystemBase
    {
        
        public override void Loaded()
        {
            base.Loaded();
            // Network callbacks that fire before Loaded runs are not turned into events.
            TNManager.onConnect += this.OnNetworkConnect;
            TNManager.onDisconnect += this.OnNetworkDisconnect;
            TNManager.onJoinChannel += this.OnNetworkJoinChannel;
            TNManager.onLeaveChannel += this.OnNetworkLeaveChannel;
            TNManager.onPlayerJoin += this.OnNetworkPlayerJoin;
            TNManager.onPlayerLeave += this.OnNetworkPlayerLeave;
            TNManager.onHostChanged += this.OnNetworkHostChanged;
            TNLobbyClient.onChange += this.OnServerListChange;
        }

        private static TNetSystem _Instance;

        public static void Connect(string externalAddress, string internalAddress = null)
        {
            // A null or empty external address makes the call do nothing. The internal address is
            // optional and is resolved only when given.
            if (string.IsNullOrEmpty(externalAddress)) return;
            var ext = Tools.ResolveEndPoint(externalAddress);
            var intl = string.IsNullOrEmpty(internalAddress) ? null : Tools.ResolveEndPoint(internalAddress);
            TNManager.Connect(ext, intl);
        }

        public static void Connect(IPEndPoint externalIP, IPEndPoint internalIP)
        {
            // A null external endpoint is ignored; the internal one may be null.
            if (externalIP != null) TNManager.Connect(externalIP, internalIP);
        }

        public static void Disconnect()
        {
            // Calling while not connected does nothing.
            if (TNManager.isConnected) TNManager.Disconnect();
        }

        public static void CreateChannel(string levelName, bool persistent, int playerLimit, string password,
            bool leaveCurrentChannel = true)
        {
            // While a join is in progress the request is dropped without notice. A second create
            // or join has no effect until the first finishes; JoinChannel uses the same check.
            if (!TNManager.isJoiningChannel) TNManager.CreateChannel(levelName, persistent, playerLimit, password, leaveCurrentChannel);
        }

        public static void JoinChannel(int channelID, string levelName, bool persistent, int playerLimit, string password,
            bool leaveCurrentChannel = true)
        {
            if (!TNManager.isJoiningChannel) TNManager.JoinChannel(channelID, levelName, persistent, playerLimit, password, leaveCurrentChannel);
        }

        public static void LeaveChannel()
        {
            TNManager.LeaveChannel();
        }

        public static string playerName
        {
            get { return TNManager.playerName; }
            set { TNManager.playerName = value; }
        }

        public static int channelID
        {
            // Reads TNManager's lastChannelID rather than a current-channel value.
            get { return TNManager.lastChannelID; }
        }

        public static int playerID
        {
            get { return TNManager.playerID; }
        }

        public static bool isHosting
        {
            get { return TNManager.isHosting; }
        }

        public static bool isConnected
        {
            get { return TNManager.isConnected; }
        }

        public static bool isInChannel
        {
            get { return TNManager.isInChannel; }
        }

        public static bool isJoiningChannel
        {
            get { return TNManager.isJoiningChannel; }
        }

        public static ServerList.Entry[] serverList
        {
            get { return TNLobbyClient.knownServers.list.ToArray(); }
        }

        public static Player[] players
        {
            get { return TNManager.players.ToArray(); }
        }

        public static IPEndPoint tcpEndPoint
        {
            get { return TNManager.tcpEndPoint; }
        }

        public static System.IO.BinaryWriter BeginSend(CustomPacketEnum type)
        {
            Debug.LogFormat("[Send] {0}", type);
            // The custom enum is cast to TNet's Packet by its numeric value. Callers write the
            // payload to the returned writer and then call EndSend.
            return TNManager.BeginSend((Packet) type);
        }

        public static void EndSend()
        {
            TNManager.EndSend();
        }

        public static void SetPacketHandler(CustomPacketEnum packet, GameClient.OnPacket callback)
        {
            // The callback is registered under the same numeric value that BeginSend sends, so one
            // custom enum member pairs a send with its handler.
            TNManager.SetPacketHandler((Packet)packet, callback);
        }

        private void OnServerListChange()
        {
            // Server list changes are published only while not connected, so lobby updates don't
            // reach the game during a session.
            if (TNManager.isConnected) return;
            this.Publish<ServerListChangedEvent>(new ServerListChangedEvent());
        }

        private void OnNetworkConnect(bool success, string message)
        {
            Debug.LogFormat("Network connect, result = {0}, message = '{1}'", success, message);
            // Fires for both successful and failed attempts; result and message carry the outcome.
            this.Publish<NetworkConnectEvent>(new NetworkConnectEvent(){result = success, message = message});
        }

        private void OnNetworkDisconnect()
        {
            Debug.Log("Network disconnect");
            this.Publish<NetworkDisconnectEvent>(new NetworkDisconnectEvent());
        }

        private void OnNetworkJoinChannel(int channelID, bool success, string message)
        {
            Debug.LogFormat("Network join channel {0}, result = {1}, message = '{2}'", channelID, success, message);
            this.Publish<JoinChannelEvent>(new JoinChannelEvent() {channelID = channelID, result = success, message = message});
        }

        private void OnNetworkLeaveChannel(int channelID)
        {
            Debug.LogFormat("Network leave channel {0}", channelID);
            this.Publish<LeaveChannelEvent>(new LeaveChannelEvent(){channelID = channelID});
        }

        private void OnNetworkPlayerJoin(int channelID, Player p)
        {
            Debug.LogFormat("Network player join, channel = {0}, name = '{1}'", channelID, p.name);
            this.Publish<PlayerJoinEvent>(new PlayerJoinEvent() {channelID = channelID, player = p});
        }

        private void OnNetworkPlayerLeave(int channelID, Player p)
        {
            Debug.LogFormat("Network player leave, channel = {0}, name = '{1}'", channelID, p.name);
            this.Publish<PlayerLeaveEvent>(new PlayerLeaveEvent() {channelID = channelID, player = p});
        }

        private void OnNetworkHostChanged(Channel ch)
        {
            Debug.LogFormat("Network host changed, channel = {0}, host = '{1}'", ch.id, ch.host.name);
            // The event carries the channel id, which the host-change handler passes to
            // FinalizeTransfer.
            this.Publish<HostChangedEvent>(new HostChangedEvent() {channelID = ch.id, host = ch.host});
        }

        public TNetSystem()
        {
            // Each construction replaces the static instance.
            Instance = this;
        }

        public static TNetSystem Instance
        {
            get { return _Instance; }
            set { _Instance = value; }
        }
    }
}
