// Stand-in for the TNet networking library, client side (small working replacement): a TCP
// connection carrying length-prefixed packets, channels, RFCs between the players of a channel, and
// the UDP lobby client. Packets arrive on a socket thread and are handled on the main thread, in
// TNManager's Update.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using UnityEngine;

namespace TNet
{
    /// <summary>
    /// Only two targets exist in this stub, while TNet's Target also offers saved, host and
    /// broadcast targets.
    /// </summary>
    public enum Target { All, Others }

    [AttributeUsage(AttributeTargets.Method)]
    public class RFC : Attribute { }

    public class Player
    {
        public int id;
        public string name = "Guest";
    }

    public class Channel
    {
        public int id;
        public Player host;
        public List<Player> players = new List<Player>();
        public string password = "";
        public string levelName = "";
        public bool persistent;
        public int playerLimit = 65535;
    }

    public class ServerList
    {
        public class Entry
        {
            public string name;
            public int playerCount;
            public IPEndPoint externalAddress;
            public IPEndPoint internalAddress;
        }

        public List<Entry> list = new List<Entry>();
    }

    /// <summary>
    /// One connection to a game server. TNManager runs the game's own; a test may open another to play
    /// a second player.
    /// </summary>
    public class GameClient
    {
        public delegate void OnPacket(Packet response, BinaryReader reader, IPEndPoint source);

        public Action<bool, string> onConnect;
        public Action onDisconnect;
        public Action<int, bool, string> onJoinChannel;
        public Action<int> onLeaveChannel;
        public Action<int, Player> onPlayerJoin;
        public Action<int, Player> onPlayerLeave;
        public Action<Channel> onHostChanged;
        /// <summary>Called with the object id, the RFC's name and its arguments.</summary>
        public Action<uint, string, object[]> onRFC;

        readonly Dictionary<Packet, OnPacket> handlers = new Dictionary<Packet, OnPacket>();
        readonly ConcurrentQueue<(int, Packet, byte[])> received = new ConcurrentQueue<(int, Packet, byte[])>();
        int generation;
        readonly object sendLock = new object();
        TcpClient tcp;
        NetworkStream stream;
        MemoryStream sending;
        Channel channel;

        public bool isConnected { get; private set; }
        public bool isTryingToConnect { get; private set; }
        public bool isJoiningChannel { get; private set; }
        public bool isInChannel { get { return channel != null; } }
        public int playerID { get; private set; }
        public string playerName = "Guest";
        public int lastChannelID { get; private set; }
        public IPEndPoint tcpEndPoint { get; private set; }
        public bool isHosting { get { return channel != null && channel.host != null && channel.host.id == playerID; } }
        public List<Player> players { get { return channel == null ? new List<Player>() : channel.players.Where(p => p.id != playerID).ToList(); } }

        public void SetPacketHandler(Packet packet, OnPacket callback) { handlers[packet] = callback; }

        /// <summary>
        /// internalIP is ignored in this stub, and only externalIP is tried, while TNet can also
        /// try the internal address to reach the server.
        /// </summary>
        public void Connect(IPEndPoint externalIP, IPEndPoint internalIP)
        {
            if (isConnected || isTryingToConnect) return;
            isTryingToConnect = true;
            tcpEndPoint = externalIP;
            var client = new TcpClient();
            tcp = client;
            int gen = ++generation;
            new Thread(() => Receive(client, externalIP, gen)) { IsBackground = true }.Start();
        }

        void Receive(TcpClient client, IPEndPoint endPoint, int gen)
        {
            try
            {
                client.Connect(endPoint);
                stream = client.GetStream();
                var w = BeginSend(Packet.RequestID);
                w.Write(playerName);
                EndSend();
                var reader = new BinaryReader(stream);
                while (true)
                {
                    int size = reader.ReadInt32();
                    var data = reader.ReadBytes(size);
                    if (data.Length < size) break;
                    received.Enqueue((gen, (Packet)data[0], data.Skip(1).ToArray()));
                }
            }
            catch (Exception e)
            {
                received.Enqueue((gen, Packet.Error, System.Text.Encoding.UTF8.GetBytes(e.Message)));
            }
            received.Enqueue((gen, Packet.Disconnect, new byte[0]));
        }

        public BinaryWriter BeginSend(Packet packet)
        {
            Monitor.Enter(sendLock);
            sending = new MemoryStream();
            var writer = new BinaryWriter(sending);
            writer.Write(0);
            writer.Write((byte)packet);
            return writer;
        }

        public void EndSend()
        {
            try
            {
                var data = sending.ToArray();
                BitConverter.GetBytes(data.Length - 4).CopyTo(data, 0);
                stream?.Write(data, 0, data.Length);
            }
            catch (Exception e) { Debug.LogWarning("Send failed: " + e.Message); }
            finally { Monitor.Exit(sendLock); }
        }

        public void Disconnect()
        {
            if (tcp == null) return;
            generation++;
            Closed();
        }

        /// <summary>
        /// leaveCurrentChannel is ignored in this stub, and nothing is sent for it, while TNet uses
        /// it to decide whether the current channel is left on joining another.
        /// </summary>
        public void JoinChannel(int channelID, string levelName, bool persistent, int playerLimit, string password, bool leaveCurrentChannel)
        {
            if (!isConnected) return;
            isJoiningChannel = true;
            var w = BeginSend(Packet.RequestJoinChannel);
            w.Write(channelID);
            w.Write(password ?? "");
            w.Write(levelName ?? "");
            w.Write(persistent);
            w.Write(playerLimit);
            EndSend();
        }

        public void LeaveChannel()
        {
            if (!isConnected || channel == null) return;
            BeginSend(Packet.RequestLeaveChannel);
            EndSend();
        }

        public void SendRFC(uint objID, string rfcName, Target target, object[] args)
        {
            if (channel == null) return;
            var w = BeginSend(target == Target.All ? Packet.ForwardToAll : Packet.ForwardToOthers);
            w.Write(objID);
            w.Write(rfcName);
            w.Write(args.Length);
            foreach (var a in args) Serialization.WriteObject(w, a);
            EndSend();
        }

        static Player ReadPlayer(BinaryReader r) { return new Player { id = r.ReadInt32(), name = r.ReadString() }; }

        /// <summary>Handles the packets received since the last call. Runs on the main thread.</summary>
        public void ProcessPackets()
        {
            while (received.TryDequeue(out var item))
            {
                var (gen, packet, data) = item;
                if (gen != generation) continue;
                var r = new BinaryReader(new MemoryStream(data));
                switch (packet)
                {
                    case Packet.ResponseID:
                        playerID = r.ReadInt32();
                        isConnected = true;
                        isTryingToConnect = false;
                        onConnect?.Invoke(true, "");
                        break;
                    case Packet.Error:
                        if (isTryingToConnect && !isConnected)
                        {
                            isTryingToConnect = false;
                            tcp = null;
                            onConnect?.Invoke(false, System.Text.Encoding.UTF8.GetString(data));
                        }
                        break;
                    case Packet.Disconnect:
                        if (isConnected) Closed();
                        break;
                    case Packet.ResponseJoinChannel:
                        {
                            isJoiningChannel = false;
                            int id = r.ReadInt32();
                            bool success = r.ReadBoolean();
                            string message = r.ReadString();
                            if (success)
                            {
                                channel = new Channel { id = id };
                                int hostID = r.ReadInt32();
                                int count = r.ReadInt32();
                                for (int i = 0; i < count; i++) channel.players.Add(ReadPlayer(r));
                                channel.host = channel.players.FirstOrDefault(p => p.id == hostID);
                                lastChannelID = id;
                            }
                            onJoinChannel?.Invoke(id, success, message);
                            break;
                        }
                    case Packet.ResponseLeaveChannel:
                        channel = null;
                        onLeaveChannel?.Invoke(r.ReadInt32());
                        break;
                    case Packet.ResponsePlayerJoined:
                        if (channel != null)
                        {
                            int id = r.ReadInt32();
                            var p = ReadPlayer(r);
                            channel.players.Add(p);
                            onPlayerJoin?.Invoke(id, p);
                        }
                        break;
                    case Packet.ResponsePlayerLeft:
                        if (channel != null)
                        {
                            int id = r.ReadInt32();
                            int pid = r.ReadInt32();
                            var p = channel.players.FirstOrDefault(x => x.id == pid);
                            channel.players.Remove(p);
                            if (p != null) onPlayerLeave?.Invoke(id, p);
                        }
                        break;
                    case Packet.ResponseSetHost:
                        if (channel != null)
                        {
                            r.ReadInt32();
                            int hostID = r.ReadInt32();
                            channel.host = channel.players.FirstOrDefault(p => p.id == hostID);
                            onHostChanged?.Invoke(channel);
                        }
                        break;
                    case Packet.ForwardToAll:
                    case Packet.ForwardToOthers:
                        {
                            uint objID = r.ReadUInt32();
                            string rfc = r.ReadString();
                            var args = new object[r.ReadInt32()];
                            for (int i = 0; i < args.Length; i++) args[i] = Serialization.ReadObject(r);
                            onRFC?.Invoke(objID, rfc, args);
                            break;
                        }
                    default:
                        if (handlers.TryGetValue(packet, out var handler)) handler(packet, r, tcpEndPoint);
                        break;
                }
            }
        }

        void Closed()
        {
            tcp?.Close();
            tcp = null;
            stream = null;
            bool was = isConnected;
            isConnected = isTryingToConnect = isJoiningChannel = false;
            channel = null;
            if (was) onDisconnect?.Invoke();
        }
    }

    /// <summary>
    /// The game's connection, reached through static members. Its component handles received packets
    /// in Update.
    /// </summary>
    public class TNManager : MonoBehaviour
    {
        public static readonly GameClient client = new GameClient { onRFC = TNObject.Deliver };
        static TNManager instance;

        static void Ensure()
        {
            if (instance) return;
            instance = new GameObject("TNManager").AddComponent<TNManager>();
            DontDestroyOnLoad(instance);
        }

        void Update() { client.ProcessPackets(); }

        public static Action<bool, string> onConnect { get { return client.onConnect; } set { client.onConnect = value; } }
        public static Action onDisconnect { get { return client.onDisconnect; } set { client.onDisconnect = value; } }
        public static Action<int, bool, string> onJoinChannel { get { return client.onJoinChannel; } set { client.onJoinChannel = value; } }
        public static Action<int> onLeaveChannel { get { return client.onLeaveChannel; } set { client.onLeaveChannel = value; } }
        public static Action<int, Player> onPlayerJoin { get { return client.onPlayerJoin; } set { client.onPlayerJoin = value; } }
        public static Action<int, Player> onPlayerLeave { get { return client.onPlayerLeave; } set { client.onPlayerLeave = value; } }
        public static Action<Channel> onHostChanged { get { return client.onHostChanged; } set { client.onHostChanged = value; } }

        public static bool isConnected { get { return client.isConnected; } }
        public static bool isJoiningChannel { get { return client.isJoiningChannel; } }
        public static bool isInChannel { get { return client.isInChannel; } }
        public static bool isHosting { get { return client.isHosting; } }
        public static int playerID { get { return client.playerID; } }
        public static int lastChannelID { get { return client.lastChannelID; } }
        public static string playerName { get { return client.playerName; } set { client.playerName = value; } }
        public static List<Player> players { get { return client.players; } }
        public static IPEndPoint tcpEndPoint { get { return client.tcpEndPoint; } }

        public static void Connect(IPEndPoint externalIP, IPEndPoint internalIP) { Ensure(); client.Connect(externalIP, internalIP); }
        public static void Disconnect() { client.Disconnect(); }
        public static void CreateChannel(string levelName, bool persistent, int playerLimit, string password, bool leaveCurrentChannel)
        {
            client.JoinChannel(-2, levelName, persistent, playerLimit, password, leaveCurrentChannel);
        }
        public static void JoinChannel(int channelID, string levelName, bool persistent, int playerLimit, string password, bool leaveCurrentChannel)
        {
            client.JoinChannel(channelID, levelName, persistent, playerLimit, password, leaveCurrentChannel);
        }
        public static void LeaveChannel() { client.LeaveChannel(); }
        public static BinaryWriter BeginSend(Packet type) { return client.BeginSend(type); }
        public static void EndSend() { client.EndSend(); }
        public static void SetPacketHandler(Packet packet, GameClient.OnPacket callback) { client.SetPacketHandler(packet, callback); }
    }

    /// <summary>
    /// A networked object: RFCs sent through it reach the [RFC] method of that name on the same object
    /// (same uid) of the other players in the channel. Scene objects get their uid from the scene.
    /// </summary>
    public class TNObject : MonoBehaviour
    {
        static readonly List<TNObject> all = new List<TNObject>();
        public uint uid;

        void Awake() { all.Add(this); }
        protected void OnDestroy() { all.Remove(this); }

        public void Send(string rfcName, Target target, params object[] objs)
        {
            TNManager.client.SendRFC(uid, rfcName, target == Target.All ? Target.Others : target, objs);
            if (target == Target.All) Invoke(rfcName, objs);
        }

        public void FinalizeTransfer(int channelID, uint uid)
        {
            Debug.LogFormat("TNObject {0} stays in channel {1}", uid, channelID);
        }

        internal static void Deliver(uint objID, string rfcName, object[] args)
        {
            var tno = all.FirstOrDefault(t => t && t.uid == objID);
            if (tno) tno.Invoke(rfcName, args);
            else Debug.LogWarning("No TNObject " + objID + " for RFC " + rfcName);
        }

        void Invoke(string rfcName, object[] args)
        {
            foreach (var c in gameObject.GetComponents<MonoBehaviour>())
            {
                var m = c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(x => x.Name == rfcName && x.GetCustomAttribute<RFC>() != null && Fits(x.GetParameters(), args));
                if (m == null) continue;
                m.Invoke(c, args);
                return;
            }
            Debug.LogWarning("No RFC " + rfcName + " on " + name);
        }

        static bool Fits(ParameterInfo[] ps, object[] args)
        {
            return ps.Length == args.Length && ps.Zip(args, (p, a) => a == null || p.ParameterType.IsInstanceOfType(a)).All(x => x);
        }
    }

    public class TNLobbyClient : MonoBehaviour
    {
        public delegate void OnListChange();
        public static OnListChange onChange;
        public static ServerList knownServers = new ServerList();
        public string remoteAddress;
        public int remotePort;
    }

    /// <summary>
    /// While enabled, asks the UDP lobby at remoteAddress:remotePort for its server list every second,
    /// and raises onChange when the list changes.
    /// </summary>
    public class TNUdpLobbyClient : TNLobbyClient
    {
        volatile UdpClient udp;
        float nextRequest;
        readonly ConcurrentQueue<byte[]> replies = new ConcurrentQueue<byte[]>();

        void OnEnable()
        {
            var socket = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
            udp = socket;
            nextRequest = 0;
            new Thread(() =>
            {
                try
                {
                    var from = new IPEndPoint(IPAddress.Any, 0);
                    while (udp == socket)
                    {
                        var data = socket.Receive(ref from);
                        if (data.Length > 0 && udp == socket) replies.Enqueue(data);
                    }
                }
                catch (Exception) { }
            }) { IsBackground = true }.Start();
        }

        /// <summary>The list is forgotten, so the next client to start sees it as a change.</summary>
        void OnDisable()
        {
            udp?.Close();
            udp = null;
            knownServers = new ServerList();
        }

        void Update()
        {
            if (udp == null) return;
            if (Time.unscaledTime >= nextRequest && !string.IsNullOrEmpty(remoteAddress))
            {
                nextRequest = Time.unscaledTime + 1f;
                try { udp.Send(new[] { (byte)Packet.RequestServerList }, 1, remoteAddress, remotePort); }
                catch (Exception e) { Debug.LogWarning("Lobby request failed: " + e.Message); }
            }
            while (replies.TryDequeue(out var data))
            {
                var r = new BinaryReader(new MemoryStream(data));
                if ((Packet)r.ReadByte() != Packet.ResponseServerList) continue;
                var list = new ServerList();
                int count = r.ReadInt32();
                for (int i = 0; i < count; i++)
                    list.list.Add(new ServerList.Entry
                    {
                        name = r.ReadString(),
                        externalAddress = Tools.ResolveEndPoint(r.ReadString()),
                        internalAddress = Tools.ResolveEndPoint(r.ReadString()),
                        playerCount = r.ReadInt32(),
                    });
                if (Same(list, knownServers)) continue;
                knownServers = list;
                onChange?.Invoke();
            }
        }

        static bool Same(ServerList a, ServerList b)
        {
            return a.list.Count == b.list.Count && a.list.Zip(b.list, (x, y) =>
                x.name == y.name && x.playerCount == y.playerCount && x.externalAddress.Equals(y.externalAddress)).All(s => s);
        }
    }
}
