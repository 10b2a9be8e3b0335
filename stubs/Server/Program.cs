// Stand-in for the game's server (plain): TNet's server core and UDP lobby on 127.0.0.1, with
// GameHandler answering the game's commands from memory and CONST's tables.
using System;
using System.IO;
using System.Text.Json;
using System.Threading;
using TNet;

namespace Server
{
    public class Settings
    {
        public int tcpPort { get; set; } = 5127;
        public int lobbyPort { get; set; } = 5129;
        public int verCode { get; set; } = 1;
        public string verName { get; set; } = "1.0.0";
        public string apkURL { get; set; } = "";
        public string updateMsg { get; set; } = "";

        public static Settings Load()
        {
            var path = Path.Combine(AppContext.BaseDirectory, "server.json");
            return File.Exists(path) ? JsonSerializer.Deserialize<Settings>(File.ReadAllText(path)) : new Settings();
        }
    }

    public static class Program
    {
        /// <summary>Starts the game server and its lobby; port 0 takes any free port.</summary>
        public static (GameServer, UdpLobbyServer) Start(Settings settings)
        {
            var handler = new GameHandler(settings);
            var server = handler.server = new GameServer { handler = handler };
            server.Start(settings.tcpPort);
            var lobby = new UdpLobbyServer();
            lobby.servers.Add(server);
            lobby.Start(settings.lobbyPort);
            return (server, lobby);
        }

        /// <summary>Server [tcpPort] [lobbyPort]</summary>
        public static void Main(string[] args)
        {
            var settings = Settings.Load();
            if (args.Length > 0) settings.tcpPort = int.Parse(args[0]);
            if (args.Length > 1) settings.lobbyPort = int.Parse(args[1]);
            var (server, lobby) = Start(settings);
            Console.WriteLine("Game server on 127.0.0.1:{0}, lobby on 127.0.0.1:{1}", server.tcpPort, lobby.port);
            string line;
            while ((line = Console.ReadLine()) != null) server.handler.HandleCommand(line);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
