// Stand-in for the TNet networking library, server side (small working replacement): a TCP game
// server and a UDP lobby, both bound to 127.0.0.1. It gives players their ids, keeps channels (the
// first player hosts; the host passes on when it leaves), forwards RFCs between a channel's players
// and hands the game's own packets (UserPacket and up) to an IServerHandler.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace TNet
{
    /// <summary>A packet being written, or the payload of one received.</summary>
    public class Buffer
    {
        MemoryStream stream;
        BinaryWriter writer;

        public static Buffer Create() { return new Buffer(); }
        internal Buffer() { }
        internal Buffer(byte[] payload) { stream = new MemoryStream(payload); }

        public BinaryWriter BeginPacket(Packet packet)
        {
            stream = new MemoryStream();
            writer = new BinaryWriter(stream);
            writer.Write(0);
            writer.Write((byte)packet);
            return writer;
        }

        public void EndPacket() { writer.Flush(); }

        public int size { get { return (int)stream.Length; } }

        internal byte[] ToFrame()
        {
            var data = stream.ToArray();
            BitConverter.GetBytes(data.Length - 4).CopyTo(data, 0);
            return data;
        }
    }

    public class TcpPlayer : Player
    {
        internal NetworkStream stream;
        public Channel channel { get; internal set; }

        public void SendTcpPacket(Buffer buffer)
        {
            var frame = buffer.ToFrame();
            try { lock (this) stream.Write(frame, 0, frame.Length); }
            catch (Exception) { }
        }
    }

    public class GameServer
    {
        public string name = "Game Server";
        public IServerHandler handler;
        readonly object sync = new object();
        readonly Dictionary<int, TcpPlayer> players = new Dictionary<int, TcpPlayer>();
        readonly Dictionary<int, Channel> channels = new Dictionary<int, Channel>();
        TcpListener listener;
        int nextPlayerID, nextChannelID = 1000000;
        volatile bool running;

        public int tcpPort { get; private set; }
        public int playerCount { get { lock (sync) return players.Count; } }

        public void Start(int port)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            tcpPort = ((IPEndPoint)listener.LocalEndpoint).Port;
            running = true;
            new Thread(Accept) { IsBackground = true }.Start();
            new Thread(() =>
            {
                while (running)
                {
                    Thread.Sleep(100);
                    lock (sync) handler?.OnUpdate();
                }
            }) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            running = false;
            listener?.Stop();
            lock (sync)
            {
                foreach (var p in players.Values) p.stream.Close();
                handler?.Destroy();
            }
        }

        void Accept()
        {
            try
            {
                while (running)
                {
                    var client = listener.AcceptTcpClient();
                    new Thread(() => Serve(client)) { IsBackground = true }.Start();
                }
            }
            catch (Exception) { }
        }

        void Serve(TcpClient client)
        {
            var p = new TcpPlayer { stream = client.GetStream() };
            lock (sync) p.id = ++nextPlayerID;
            try
            {
                var reader = new BinaryReader(p.stream);
                while (true)
                {
                    int size = reader.ReadInt32();
                    var data = reader.ReadBytes(size);
                    if (data.Length < size) break;
                    lock (sync) Handle(p, (Packet)data[0], data.Skip(1).ToArray());
                }
            }
            catch (Exception e) when (!(e is OutOfMemoryException)) { }
            lock (sync)
            {
                if (!players.Remove(p.id)) return;
                if (p.channel != null) Leave(p);
                handler?.HandlePlayerDisconnect(p);
            }
        }

        static void Send(TcpPlayer p, Packet packet, Action<BinaryWriter> write)
        {
            var buffer = Buffer.Create();
            write(buffer.BeginPacket(packet));
            buffer.EndPacket();
            p.SendTcpPacket(buffer);
        }

        void Handle(TcpPlayer p, Packet packet, byte[] payload)
        {
            var r = new BinaryReader(new MemoryStream(payload));
            switch (packet)
            {
                case Packet.RequestID:
                    p.name = r.ReadString();
                    players[p.id] = p;
                    Send(p, Packet.ResponseID, w => w.Write(p.id));
                    handler?.HandlePlayerConnect(p);
                    break;
                case Packet.RequestJoinChannel:
                    Join(p, r.ReadInt32(), r.ReadString(), r.ReadString(), r.ReadBoolean(), r.ReadInt32());
                    break;
                case Packet.RequestLeaveChannel:
                    if (p.channel != null) Leave(p);
                    break;
                case Packet.ForwardToAll:
                case Packet.ForwardToOthers:
                    if (p.channel == null) break;
                    foreach (TcpPlayer other in p.channel.players.ToList())
                    {
                        if (packet == Packet.ForwardToOthers && other == p) continue;
                        Send(other, packet, w => w.Write(payload));
                    }
                    break;
                default:
                    if (packet >= Packet.UserPacket) handler?.HandlePacket(p, new Buffer(payload), r, packet, true);
                    break;
            }
        }

        void Join(TcpPlayer p, int id, string password, string levelName, bool persistent, int playerLimit)
        {
            if (p.channel != null) Leave(p);
            if (id == -2) id = ++nextChannelID;
            if (!channels.TryGetValue(id, out var ch))
                channels[id] = ch = new Channel { id = id, password = password, levelName = levelName, persistent = persistent, playerLimit = playerLimit };
            string refusal = ch.password != password ? "Wrong password" : ch.players.Count >= ch.playerLimit ? "The channel is full" : null;
            if (refusal != null)
            {
                Send(p, Packet.ResponseJoinChannel, w => { w.Write(id); w.Write(false); w.Write(refusal); });
                return;
            }
            foreach (TcpPlayer other in ch.players)
                Send(other, Packet.ResponsePlayerJoined, w => { w.Write(id); w.Write(p.id); w.Write(p.name); });
            ch.players.Add(p);
            if (ch.host == null) ch.host = p;
            p.channel = ch;
            Send(p, Packet.ResponseJoinChannel, w =>
            {
                w.Write(id); w.Write(true); w.Write("");
                w.Write(ch.host.id);
                w.Write(ch.players.Count);
                foreach (var x in ch.players) { w.Write(x.id); w.Write(x.name); }
            });
        }

        /// <summary>Takes the player out of its channel, as a leave request does.</summary>
        public void Leave(TcpPlayer p)
        {
            var ch = p.channel;
            ch.players.Remove(p);
            p.channel = null;
            Send(p, Packet.ResponseLeaveChannel, w => w.Write(ch.id));
            if (ch.host == p) ch.host = ch.players.FirstOrDefault();
            foreach (TcpPlayer other in ch.players)
            {
                Send(other, Packet.ResponsePlayerLeft, w => { w.Write(ch.id); w.Write(p.id); });
                if (ch.host != null) Send(other, Packet.ResponseSetHost, w => { w.Write(ch.id); w.Write(ch.host.id); });
            }
            if (ch.players.Count == 0 && !ch.persistent) channels.Remove(ch.id);
        }
    }

    /// <summary>Answers a RequestServerList datagram with the game servers it knows.</summary>
    public class UdpLobbyServer
    {
        public readonly List<GameServer> servers = new List<GameServer>();
        UdpClient udp;

        public int port { get; private set; }

        public void Start(int udpPort)
        {
            udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, udpPort));
            port = ((IPEndPoint)udp.Client.LocalEndPoint).Port;
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        var from = new IPEndPoint(IPAddress.Any, 0);
                        var data = udp.Receive(ref from);
                        if (data.Length == 0 || (Packet)data[0] != Packet.RequestServerList) continue;
                        var stream = new MemoryStream();
                        var w = new BinaryWriter(stream);
                        w.Write((byte)Packet.ResponseServerList);
                        w.Write(servers.Count);
                        foreach (var s in servers)
                        {
                            var address = "127.0.0.1:" + s.tcpPort;
                            w.Write(s.name); w.Write(address); w.Write(address); w.Write(s.playerCount);
                        }
                        udp.Send(stream.ToArray(), (int)stream.Length, from);
                    }
                }
                catch (Exception) { }
            }) { IsBackground = true }.Start();
        }

        public void Stop() { udp?.Close(); }
    }
}
