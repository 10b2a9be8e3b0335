// Stand-in for the game's server logic (plain): answers each command from memory and CONST's
// tables. Users are kept by unionid for the life of the process.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Core;
using GAME;
using TNet;

namespace Server
{
    public class User
    {
        public string unionid;
        public string userName;
        public Hashtable data = new Hashtable();
        public List<Inventory> pets = new List<Inventory>();
        public TcpPlayer player;
        public int day;
        public Dictionary<string, int> used = new Dictionary<string, int>();
        public Dictionary<int, string> orders = new Dictionary<int, string>();
        public int shake;
        public int signedDay = -2;

        public int Get(string key)
        {
            var v = data[key];
            return v == null ? 0 : v is string s ? (int.TryParse(s, out var n) ? n : 0) : Convert.ToInt32(v);
        }
    }

    public partial class GameHandler : IServerHandler
    {
        readonly Settings settings;
        readonly Dictionary<string, User> users = new Dictionary<string, User>();
        readonly Dictionary<int, User> online = new Dictionary<int, User>();

        public GameServer server;

        public GameHandler(Settings settings) { this.settings = settings; }

        public object gameData { set { } }

        public IEnumerable<User> Users { get { return users.Values; } }
        public IEnumerable<Room> Rooms { get { return rooms.Values; } }

        public static int Now { get { return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds(); } }

        public static void Send(TcpPlayer player, CustomPacketEnum id, object msg)
        {
            if (player == null) return;
            var buffer = TNet.Buffer.Create();
            msg.Invoke("Write", buffer.BeginPacket((Packet)id));
            buffer.EndPacket();
            player.SendTcpPacket(buffer);
        }

        static T Read<T>(BinaryReader reader) where T : new()
        {
            var cmd = new T();
            cmd.Invoke("Read", reader);
            return cmd;
        }

        static string Json(Hashtable data)
        {
            var m = new Mapping();
            m.Absorb(data);
            return m.toJson();
        }

        /// <summary>Sends the user UpdateMsg with these keys of their data.</summary>
        void SendUpdate(User user, params string[] keys)
        {
            var part = new Hashtable();
            foreach (var k in keys) part[k] = user.data[k];
            Send(user.player, CustomPacketEnum.UpdateMsg, new UpdateMsg { customData = Json(part) });
        }

        void SendPets(User user, UpdatePetsMsg.UpdateType type, params Inventory[] pets)
        {
            Send(user.player, CustomPacketEnum.UpdatePetsMsg, new UpdatePetsMsg { type = type, pets = pets });
        }

        void Tip(User user, string tip)
        {
            Send(user.player, CustomPacketEnum.ShowTipMsg, new ShowTipMsg { tip = tip, func = "" });
        }

        public void HandlePacket(TcpPlayer player, TNet.Buffer buffer, BinaryReader reader, Packet request, bool reliable)
        {
            var id = (CustomPacketEnum)request;
            online.TryGetValue(player.id, out var user);
            if (id == CustomPacketEnum.LoginCmd) { Login(player, Read<LoginCmd>(reader)); return; }
            if (user == null) return;
            switch (id)
            {
                case CustomPacketEnum.LogoutCmd:
                    online.Remove(player.id);
                    user.player = null;
                    Send(player, CustomPacketEnum.LoginMsg, new LoginMsg { userName = "", customData = "{}", timestamp = Now });
                    break;
                case CustomPacketEnum.UpdateCmd:
                    var update = MiniJsonExtensions.hashtableFromJson(Read<UpdateCmd>(reader).customData);
                    foreach (DictionaryEntry e in update) user.data[e.Key] = e.Value;
                    SendUpdate(user, update.Keys.Cast<string>().ToArray());
                    break;
                case CustomPacketEnum.GetRewardCmd:
                    GetReward(user, Read<GetRewardCmd>(reader));
                    break;
                case CustomPacketEnum.GetOrderInfoCmd:
                    OrderInfo(user, Read<GetOrderInfoCmd>(reader));
                    break;
                case CustomPacketEnum.FeedPetCmd:
                    Feed(user, Read<FeedPetCmd>(reader));
                    break;
                case CustomPacketEnum.RenamePetCmd:
                    Rename(user, Read<RenamePetCmd>(reader));
                    break;
                case CustomPacketEnum.LeaderboardCmd:
                    Leaderboard(user);
                    break;
                default:
                    HandleRoom(user, id, reader);
                    break;
            }
        }

        void Login(TcpPlayer player, LoginCmd cmd)
        {
            if (!users.TryGetValue(cmd.unionid, out var user))
            {
                user = users[cmd.unionid] = new User { unionid = cmd.unionid, userName = "u" + (users.Count + 1) };
                user.data[DB.SEED] = CONST.DEFAULT_SEED;
                user.data[DB.LIFE] = CONST.DEFAULT_LIFE;
                user.data[DB.PAY] = 0;
            }
            user.data[DB.NICKNAME] = cmd.nickname;
            user.data[DB.HEADURL] = cmd.headimgurl;
            user.data[DB.GENDER] = (int)cmd.sex;
            if (user.player != null) online.Remove(user.player.id);
            user.player = player;
            online[player.id] = user;
            Console.WriteLine("Player {0} logged in as {1}", player.id, user.userName);
            Send(player, CustomPacketEnum.LoginMsg, new LoginMsg { userName = user.userName, customData = Json(user.data), timestamp = Now });
            SendPets(user, UpdatePetsMsg.UpdateType.Login, user.pets.ToArray());
            Send(player, CustomPacketEnum.CheckVersionMsg, new CheckVersionMsg { verCode = settings.verCode, verName = settings.verName, apkURL = settings.apkURL, updateMsg = settings.updateMsg });
        }

        /// <summary>
        /// The console: "tip userName func text" shows that user a tip whose confirmation calls func,
        /// "dlg userName dlgName 0|1" hides or shows one of their pages.
        /// </summary>
        public void HandleCommand(string command)
        {
            var words = command.Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
            var user = words.Length == 4 ? users.Values.FirstOrDefault(u => u.userName == words[1]) : null;
            if (words.Length != 4 || !(words[0] == "tip" || words[0] == "dlg" && (words[3] == "0" || words[3] == "1")))
                Console.WriteLine("Unknown command: {0} (tip <userName> <func> <text>, dlg <userName> <dlgName> <0|1>)", command);
            else if (user?.player == null) Console.WriteLine("{0} is not online", words[1]);
            else if (words[0] == "tip") Send(user.player, CustomPacketEnum.ShowTipMsg, new ShowTipMsg { tip = words[3], func = words[2] });
            else Send(user.player, CustomPacketEnum.ShowDlgMsg, new ShowDlgMsg { dlgName = words[2], show = words[3] == "1" });
        }

        public void HandlePlayerConnect(Player player) { Console.WriteLine("Player {0} connected", player.id); }

        public void HandlePlayerDisconnect(Player player)
        {
            if (online.TryGetValue(player.id, out var user)) { user.player = null; online.Remove(player.id); }
            Console.WriteLine("Player {0} disconnected", player.id);
        }

        public void OnUpdate() { }

        public void Destroy() { }
    }
}
