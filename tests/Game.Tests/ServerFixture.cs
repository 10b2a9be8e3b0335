/*
 * Starts the game server and its UDP lobby for one test class and stops them on dispose. Port 0
 * lets the system choose free ports, and Seat reads the chosen TCP port from Server.tcpPort.
 */
using System;
using System.Linq;
using Server;
using TNet;

namespace Game.Tests
{
    /// <summary>The stand-in server on free loopback ports, for one test class.</summary>
    public class ServerFixture : IDisposable
    {
        public readonly GameServer Server;
        public readonly UdpLobbyServer Lobby;
        public GameHandler Handler { get { return (GameHandler)Server.handler; } }

        public ServerFixture()
        {
            (Server, Lobby) = global::Server.Program.Start(new Settings { tcpPort = 0, lobbyPort = 0, verCode = 7, verName = "1.2.3", apkURL = "http://apk/", updateMsg = "new" });
        }

        public User User(string userName)
        {
            // First throws if no user has this name, for example before that user's login has
            // completed.
            return Handler.Users.First(u => u.userName == userName);
        }

        public void Dispose()
        {
            // Disconnects the app's own TNet connection before stopping the lobby and the server.
            TNManager.Disconnect();
            Lobby.Stop();
            Server.Stop();
        }
    }
}
