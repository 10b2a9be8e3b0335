// Stand-in for the game's server logic (plain): rooms of two seats, the start of a duel, turns,
// the saved board and the end of a duel. A room's id is the id of its TNet channel.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Core;
using GAME;
using TNet;

namespace Server
{
    public class Room
    {
        public int id;
        public RoomType type;
        public RoomLevel level;
        public User[] seats = new User[2];
        public HashSet<User> ready = new HashSet<User>();
        public bool playing;
        public short gameLevel;
        public int turn;
        public short round;
        public int seed;
        public DataNode node;
    }

    public partial class GameHandler
    {
        readonly Dictionary<int, Room> rooms = new Dictionary<int, Room>();
        readonly Random random = new Random();
        int nextRoomID = 100;

        Room RoomOf(User user) { return rooms.Values.FirstOrDefault(r => r.seats.Contains(user)); }

        PlayerInfo Info(User user)
        {
            if (user == null) return new PlayerInfo { userName = "", nickname = "", headurl = "", pet = "", petNickName = "" };
            var pet = user.pets.FirstOrDefault(p => p.id == user.Get(DB.FIGHT_PET));
            return new PlayerInfo
            {
                userName = user.userName,
                nickname = user.data[DB.NICKNAME] as string ?? "",
                headurl = user.data[DB.HEADURL] as string ?? "",
                gender = (GenderEnum)user.Get(DB.GENDER),
                pet = pet?.name ?? "",
                petNickName = pet?.showName ?? "",
                weight = pet?.quantity ?? 0,
            };
        }

        void SendRoom(Room room, User to)
        {
            var msg = new JoinRoomMsg { roomID = room.id, roomType = room.type, roomLevel = room.level, level = room.gameLevel, playing = room.playing };
            msg.infos = room.seats.Select(Info).ToArray();
            Send(to.player, CustomPacketEnum.JoinRoomMsg, msg);
        }

        void Refuse(User user) { Send(user.player, CustomPacketEnum.JoinRoomMsg, new JoinRoomMsg { roomID = 0 }); }

        /// <summary>
        /// A room id joins that room (a friend's, or the player's own again); id 0 pairs the player with
        /// one waiting at the same type and level, or opens a room: at once for a Friend room, which
        /// the player fills by invitation, and otherwise when a second player comes.
        /// </summary>
        void JoinRoom(User user, JoinRoomCmd cmd)
        {
            var own = RoomOf(user);
            Room room;
            if (cmd.roomID > 0)
            {
                if (!rooms.TryGetValue(cmd.roomID, out room) || (own != room && room.seats.All(s => s != null))) { Refuse(user); return; }
                if (own != null && own != room) Leave(user, own);
            }
            else
            {
                if (own != null) Leave(user, own);
                room = cmd.level == RoomLevel.Friend ? null : rooms.Values.FirstOrDefault(r =>
                    r.type == cmd.type && r.level == cmd.level && !r.playing && r.seats.Count(s => s != null) == 1);
                if (room == null)
                {
                    room = rooms[++nextRoomID] = new Room { id = nextRoomID, type = cmd.type, level = cmd.level };
                    room.seats[0] = user;
                    if (cmd.level == RoomLevel.Friend) SendRoom(room, user);
                    return;
                }
            }
            if (!room.seats.Contains(user)) room.seats[Array.IndexOf(room.seats, null)] = user;
            foreach (var seat in room.seats.Where(s => s != null)) SendRoom(room, seat);
        }

        /// <summary>Out of the room and out of its channel.</summary>
        void Leave(User user, Room room)
        {
            if (user.player.channel?.id == room.id) server.Leave(user.player);
            room.seats[Array.IndexOf(room.seats, user)] = null;
            room.ready.Remove(user);
            if (room.seats.All(s => s == null)) rooms.Remove(room.id);
        }

        void SendTurn(Room room, User to)
        {
            Send(to.player, CustomPacketEnum.SwitchTurnMsg, new SwitchTurnMsg { name = room.seats[room.turn]?.userName ?? "", seed = room.seed, round = room.round });
        }

        void Ready(User user, Room room)
        {
            if (room.playing) return;
            room.ready.Add(user);
            if (room.seats.Any(s => s == null || !room.ready.Contains(s))) return;
            room.ready.Clear();
            room.playing = true;
            room.gameLevel = (short)random.Next(1, (room.type == RoomType.FaceToFace ? CONST.F2F_LEVELS : CONST.B2B_LEVELS) + 1);
            room.node = null;
            var start = new StartGameMsg { level = room.gameLevel, seed = random.Next() };
            foreach (var seat in room.seats) Send(seat.player, CustomPacketEnum.StartGameMsg, start);
            if (room.type != RoomType.FaceToFace) return;
            room.turn = 0;
            room.round = 1;
            room.seed = random.Next();
            foreach (var seat in room.seats) SendTurn(room, seat);
        }

        /// <summary>Round 0 asks for the current turn; the current round passes the turn on.</summary>
        void SwitchTurn(User user, Room room, short round)
        {
            if (round == 0) { SendTurn(room, user); return; }
            if (!room.playing || round != room.round) return;
            room.turn = 1 - room.turn;
            room.round++;
            room.seed = random.Next();
            foreach (var seat in room.seats.Where(s => s != null)) SendTurn(room, seat);
        }

        /// <summary>
        /// The first report ends the duel: Complete wins for the player who sends it, Fail, Timeout
        /// (without Complete) and Giveup lose. The winner gets the level's ROOM_WIN times multiple, the
        /// loser pays its ROOM_COST; a race lost by time on both sides is lost by both.
        /// </summary>
        void EndGame(User user, Room room, EndGameCmd cmd)
        {
            if (!room.playing) return;
            room.playing = false;
            bool won = (cmd.type & EndGameEnum.Complete) != 0;
            bool bothLose = cmd.type == EndGameEnum.Timeout;
            foreach (var seat in room.seats.Where(s => s != null))
            {
                bool winner = !bothLose && (seat == user) == won;
                int reward = winner ? CONST.ROOM_WIN[(int)room.level] * Math.Max((short)1, cmd.multiple) : -CONST.ROOM_COST[(int)room.level];
                seat.data[DB.SEED] = seat.Get(DB.SEED) + reward;
                Send(seat.player, CustomPacketEnum.EndGameMsg, new EndGameMsg { type = cmd.type, reward = reward });
                SendUpdate(seat, DB.SEED);
            }
        }

        void HandleRoom(User user, CustomPacketEnum id, BinaryReader reader)
        {
            var room = RoomOf(user);
            switch (id)
            {
                case CustomPacketEnum.JoinRoomCmd: JoinRoom(user, Read<JoinRoomCmd>(reader)); return;
                case CustomPacketEnum.LeaveRoomCmd:
                    if (room != null) Leave(user, room);
                    Refuse(user);
                    return;
            }
            if (room == null) return;
            switch (id)
            {
                case CustomPacketEnum.ReadyCmd: Ready(user, room); break;
                case CustomPacketEnum.SwitchTurnCmd: SwitchTurn(user, room, Read<SwitchTurnCmd>(reader).round); break;
                case CustomPacketEnum.SaveDataCmd: room.node = Read<SaveDataCmd>(reader).node; break;
                case CustomPacketEnum.GetDataCmd: Send(user.player, CustomPacketEnum.GetDataMsg, new GetDataMsg { node = room.node ?? new DataNode() }); break;
                case CustomPacketEnum.EndGameCmd: EndGame(user, room, Read<EndGameCmd>(reader)); break;
            }
        }
    }
}
