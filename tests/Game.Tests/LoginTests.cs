/*
 * Tests connecting through the lobby, the kinds of login, logout, the version check and merging
 * server pushes into the local user. The xUnit class fixture shares one ServerFixture across these
 * tests, and each test restarts the client with Host.Start. Host.Scenes supplies only the tip,
 * login and menu scenes, so these tests never show a reward dialog.
 */
using System.Linq;
using GAME;
using uFrame.ECS;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Connecting through the lobby, logging in and out, and the server's pushes.</summary>
    public class LoginTests : IClassFixture<ServerFixture>
    {
        readonly ServerFixture server;

        public LoginTests(ServerFixture server) { this.server = server; }

        /// <summary>
        /// Waits for the network connection without logging in.
        /// </summary>
        void Connect()
        {
            Host.Start(Host.Scenes, server.Lobby.port);
            Assert.True(Host.RunUntil(() => TNetSystem.isConnected));
        }

        /// <summary>
        /// withPet false, because Host.Scenes has no EarnDlg content for the pet's reward to show
        /// in.
        /// </summary>
        void GuestLogin() { Host.Login(server, Host.Scenes, withPet: false); }

        [Fact]
        public void TheLobbyLeadsToTheServerAndTheButtonsDisconnect()
        {
            Connect();
            Assert.True(Host.Logged("Network connect, result = True"));
            // The lobby hands out the fixture server's TCP port, and the game saves that address
            // for both the external and the internal address.
            Assert.Equal("127.0.0.1:" + server.Server.tcpPort, PlayerPrefs.GetString("ext_address"));
            Assert.Equal(PlayerPrefs.GetString("ext_address"), PlayerPrefs.GetString("int_address"));
            // After 60 frames, 1.2 s of game time, the Connecting indicator must be hidden.
            Host.Frames(60);
            Assert.False(Host.Get<Connecting>().GetComponent<VisibleComponent>().visible);

            // Built outside any scene, with a frame run so the button is started before the click.
            var disconnect = new GameObject("disconnect");
            disconnect.AddComponent<DisconnectButton>();
            disconnect.AddComponent<PointerClickDispatcher>();
            Host.Frames();
            Host.Click(disconnect.transform);
            Assert.False(TNetSystem.isConnected);
            Assert.True(Host.Logged("Network disconnect"));
            // After the disconnect the client connects again by itself.
            Assert.True(Host.RunUntil(() => TNetSystem.isConnected));
            Host.Frames(60);
            Assert.False(Host.Logged("Exception"));

            // Falls back to the disconnect object as the parent when no MenuScene object is found.
            Host.Click(Host.Button(GameObject.Find("MenuScene") ?? disconnect, "OnDisconnectButton"));
            Host.Frames();
            Assert.False(TNetSystem.isConnected);
        }

        [Fact]
        public void AnEmptyServerListLeadsNowhere()
        {
            // A lobby with no servers registered. The client runs 2 s of frames against it and
            // must never try to connect.
            var empty = new TNet.UdpLobbyServer();
            empty.Start(0);
            Host.Start(Host.Scenes, empty.port);
            Host.RunUntil(() => false, 2);
            empty.Stop();
            Assert.False(TNetSystem.isConnected);
            Assert.False(Host.Logged("Connect to"));
        }

        [Fact]
        public void AGuestLogsInAfterConfirming()
        {
            Host.Start(Host.Scenes, server.Lobby.port);
            Host.Press("OnGuestLoginButton");
            // The first press comes before the connection exists, so the first tip looked for is
            // the not-connected one.
            Assert.True(Host.ConfirmUntil("未连接服务器"));
            Assert.True(Host.RunUntil(() => TNetSystem.isConnected));
            Host.Press("OnNextTipButton");
            Host.Press("OnGuestLoginButton");
            Assert.True(Host.ConfirmUntil("游客账号"));
            // No LoginCmd goes out until the guest tip is confirmed by the next press.
            Assert.False(Host.Logged("[Send] LoginCmd"));
            Host.Press("OnNextTipButton");
            Assert.True(Host.RunUntil(() => Host.Loaded("MenuScene")));
            Assert.False(Host.Loaded("LoginScene"));

            var me = UserSystem.me;
            Assert.Equal(me.userName, server.User(me.userName).userName);
            // A new guest starts with 200 in "s", the coin count that other tests take as their
            // base.
            Assert.Equal(200, me.customData.QueryInt("s", 0));
            Assert.StartsWith("游客", me.customData.Query("n", ""));
            // guest_id was deleted by Start, so the game made a new 32-character id and also
            // stored it as unionid.
            Assert.Equal(PlayerPrefs.GetString("guest_id"), PlayerPrefs.GetString("unionid"));
            Assert.Equal(32, PlayerPrefs.GetString("unionid").Length);
            Assert.Equal(me.customData.Query("n", ""), PlayerPrefs.GetString("nickname"));
        }

        [Fact]
        public void AWeChatLoginTakesTheJavaSidesAnswer()
        {
            Connect();
            Host.Press("OnLoginButton");
            Assert.True(Host.Logged("currentActivity.wxLogin()"));
            // Calls the login callback directly with the JSON the external side would send. Sex
            // "1" becomes "g" 1 and the saved sex 1.
            LoginSceneSystem.Instance.OnWXLoginOK("{\"unionid\":\"wx-1\",\"nickname\":\"小明\",\"headimgurl\":\"http://127.0.0.1/h.png\",\"sex\":\"1\"}");
            Assert.True(Host.RunUntil(() => Host.Loaded("MenuScene")));
            Assert.Equal("小明", UserSystem.me.customData.Query("n", ""));
            Assert.Equal(1, UserSystem.me.customData.QueryInt("g", 0));
            Assert.Equal(("wx-1", 1), (PlayerPrefs.GetString("unionid"), PlayerPrefs.GetInt("sex")));
        }

        [Fact]
        public void SavedCredentialsLogInOnConnect()
        {
            // Credentials set here survive Start's DeleteAll, so the game finds them on its first
            // connect and logs in without a button.
            Host.Start(() =>
            {
                Host.Scenes();
                PlayerPrefs.SetString("unionid", "saved-1");
                PlayerPrefs.SetString("nickname", "老王");
                PlayerPrefs.SetString("headimgurl", "");
                PlayerPrefs.SetInt("sex", 2);
            }, server.Lobby.port);
            Assert.True(Host.RunUntil(() => Host.Loaded("MenuScene")));
            Assert.Equal("老王", UserSystem.me.customData.Query("n", ""));
            Assert.Equal(0, PlayerPrefs.GetInt("rejoin_times"));
        }

        [Fact]
        public void LoggingOutClearsTheCredentialsAndReturnsToLogin()
        {
            GuestLogin();
            // Logout removes unionid at once, while the return to LoginScene takes frames.
            Host.Press("OnLogoutButton");
            Assert.False(PlayerPrefs.HasKey("unionid"));
            Assert.True(Host.RunUntil(() => Host.Loaded("LoginScene")));
            Assert.False(Host.Loaded("MenuScene"));
            Assert.Equal("", UserSystem.me.userName);
        }

        [Fact]
        public void TheAppChecksItsVersion()
        {
            GuestLogin();
            Assert.True(Host.Logged("currentActivity.checkVersion()"));
            // The first log shows the request. The method then waits for the log that carries the
            // answer's arguments.
            Assert.True(Host.RunUntil(() => Host.Logged("currentActivity.checkVersion(7, 1.2.3, http://apk/1.2.3, new)")));
        }

        [Fact]
        public void ServerPushesMergeIntoMe()
        {
            GuestLogin();
            var me = UserSystem.me;
            var player = server.User(me.userName).player;
            // A local md5 must be reset to an empty string by the push. The push's other keys
            // merge in without removing "n".
            me.md5 = "local";
            Server.GameHandler.Send(player, CustomPacketEnum.UpdateMsg, new UpdateMsg { customData = "{\"s\":999}" });
            Assert.True(Host.RunUntil(() => me.customData.QueryInt("s", 0) == 999));
            Assert.StartsWith("游客", me.customData.Query("n", ""));
            Assert.Equal("", me.md5);

            var first = new Core.Inventory { id = 1, name = "Pet1", quantity = 600 };
            // A Login update with one pet, then a Combat update that carries id 1 at quantity 700
            // and a new id 2. The list must end as ids 1 and 2, with the first at 700.
            Server.GameHandler.Send(player, CustomPacketEnum.UpdatePetsMsg, new UpdatePetsMsg { type = UpdatePetsMsg.UpdateType.Login, pets = new[] { first } });
            first.quantity = 700;
            var second = new Core.Inventory { id = 2, name = "Pet2", quantity = 600 };
            Server.GameHandler.Send(player, CustomPacketEnum.UpdatePetsMsg, new UpdatePetsMsg { type = UpdatePetsMsg.UpdateType.Combat, pets = new[] { first, second } });
            Assert.True(Host.RunUntil(() => me.pets.Count == 2 && me.pets[0].quantity == 700));
            Assert.Equal(new long[] { 1, 2 }, me.pets.Select(p => p.id));
        }
    }
}
