using System.Linq;
using Berry.Utils;
using GAME;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Rooms and duels: the player here against a second seat on the same server.</summary>
    public class RoomTests : IClassFixture<ServerFixture>
    {
        readonly ServerFixture server;
        static int players;

        public RoomTests(ServerFixture server) { this.server = server; }

        /// <summary>Logs in as a guest, with Pet1 fighting as the shop and the pet page would give it.</summary>
        void Login(bool withPet = true)
        {
            Host.Start(Duel.Scenes, server.Lobby.port);
            PlayerPrefs.SetString("guest_id", "guest-" + ++players);
            Assert.True(Host.RunUntil(() => TNetSystem.isConnected));
            Host.Press("OnGuestLoginButton");
            Assert.True(Host.ConfirmUntil("游客账号"));
            Host.Press("OnNextTipButton");
            Assert.True(Host.RunUntil(() => Host.Loaded("MenuScene")));
            if (withPet) GivePet();
        }

        static void GivePet()
        {
            CmdSystem.SendCmd(CustomPacketEnum.GetRewardCmd, () => new GetRewardCmd { type = RewardType.GetPet, param = 0 });
            Assert.True(Host.RunUntil(() => UserSystem.me.pets.Count == 1));
            CmdSystem.SendCmd(CustomPacketEnum.UpdateCmd, () => new UpdateCmd { customData = "{\"fp\":" + UserSystem.me.pets[0].id + "}" });
            Assert.True(Host.RunUntil(() => UserSystem.Instance.GetFightPet() != null));
        }

        Seat SecondSeat()
        {
            var seat = new Seat(server, "seat-" + ++players);
            seat.Send(CustomPacketEnum.GetRewardCmd, new GetRewardCmd { type = RewardType.GetPet, param = 1 });
            var pet = seat.Wait<UpdatePetsMsg>(m => m.type == UpdatePetsMsg.UpdateType.Buy).pets[0];
            seat.Send(CustomPacketEnum.UpdateCmd, new UpdateCmd { customData = "{\"fp\":" + pet.id + "}" });
            seat.Wait<UpdateMsg>();
            return seat;
        }

        void Coins(int s)
        {
            var user = server.User(UserSystem.me.userName);
            user.data["s"] = s;
            Server.GameHandler.Send(user.player, CustomPacketEnum.UpdateMsg, new UpdateMsg { customData = "{\"s\":" + s + "}" });
            Assert.True(Host.RunUntil(() => UserSystem.me.customData.QueryInt("s", 0) == s));
        }

        /// <summary>Both seats in one room of this type at the Light level, in its scene and channel.</summary>
        Seat Pair(RoomType type)
        {
            Login();
            var seat = SecondSeat();
            if (type == RoomType.BackToBack) Host.Click(GameObject.Find("Light").transform);
            else Host.Press("OnJoinRoomButton");
            Assert.True(Host.RunUntil(() => server.Handler.Rooms.ToList().Any(r => r.seats[0]?.userName == UserSystem.me.userName)));
            seat.Send(CustomPacketEnum.JoinRoomCmd, new JoinRoomCmd { roomID = 0, level = RoomLevel.Light, type = type });
            var room = seat.Wait<JoinRoomMsg>();
            Assert.Equal(type, room.roomType);
            Assert.True(Host.RunUntil(() => Host.Loaded(type + "Scene") && TNetSystem.isInChannel));
            seat.JoinChannel(room.roomID);
            return seat;
        }

        /// <summary>Both seats ready, the level started and its countdown over.</summary>
        Seat Start(RoomType type)
        {
            var seat = Pair(type);
            seat.Send(CustomPacketEnum.ReadyCmd, new ReadyCmd());
            seat.Wait<StartGameMsg>();
            Assert.True(Host.RunUntil(() => Host.Logged("[Recv] StartGameMsg") && Time.timeScale == 1));
            return seat;
        }

        static void Swap()
        {
            var (from, to) = Duel.FindSwap();
            Assert.True(SessionAssistant.main.SwapByPlayer(from, to));
        }

        [Fact]
        public void PickingALevelChecksThePetAndTheCoinsThenJoinsARoom()
        {
            Login(withPet: false);
            Host.Click(GameObject.Find("Light").transform);
            Assert.True(Host.ConfirmUntil("你还没有参战宠物哦。"));
            Host.Press("OnCloseTipButton");
            GivePet();
            foreach (var (coins, tip) in new[] { (3, "金币不足"), (100, "你的金币不够啦"), (2000, "你的金币太多啦") })
            {
                Coins(coins);
                Host.Click(GameObject.Find("Light").transform);
                Assert.True(Host.ConfirmUntil(tip));
                Host.Press("OnCloseTipButton");
            }
            Assert.False(Host.Logged("[Send] JoinRoomCmd"));

            Coins(200);
            Host.Click(GameObject.Find("Light").transform);
            Assert.True(Host.Logged("[Send] JoinRoomCmd"));
            Host.Press("OnJoinRoomButton");
            using (var seat = SecondSeat())
            {
                Assert.True(Host.RunUntil(() => server.Handler.Rooms.ToList().Any(r => r.type == RoomType.FaceToFace && r.seats[0]?.userName == UserSystem.me.userName)));
                seat.Send(CustomPacketEnum.JoinRoomCmd, new JoinRoomCmd { roomID = 0, level = RoomLevel.Light, type = RoomType.FaceToFace });
                Assert.Equal(RoomType.FaceToFace, seat.Wait<JoinRoomMsg>().roomType);
                Assert.True(Host.RunUntil(() => Host.Loaded("FaceToFaceScene")));
                Assert.False(Host.Loaded("MenuScene"));
                Assert.Equal(new[] { UserSystem.me.userName, seat.userName }, GameSystem.Instance.JoinRoomMsg.infos.Select(i => i.userName));
                Assert.Equal(new[] { "Pet1", "Pet2" }, GameSystem.Instance.JoinRoomMsg.infos.Select(i => i.pet));
            }
        }

        [Fact]
        public void EnteringADuelJoinsTheChannelGetsReadyAndStartsTheLevel()
        {
            using (var seat = Pair(RoomType.BackToBack))
            {
                var room = GameSystem.Instance.JoinRoomMsg;
                Assert.Equal(room.roomID, TNetSystem.channelID);
                Assert.True(Host.Logged("[Send] ReadyCmd"));
                var panels = Object.FindObjectsOfType<PlayerInfoPanel>().OrderBy(p => p.seat).ToArray();
                Assert.Equal(new[] { UserSystem.me.userName, seat.userName }, panels.Select(p => p.userName));
                Assert.Equal("B", panels[1].nameText.text);

                seat.Send(CustomPacketEnum.ReadyCmd, new ReadyCmd());
                var start = seat.Wait<StartGameMsg>();
                Assert.True(Host.RunUntil(() => Host.Logged("[Recv] StartGameMsg")));
                Assert.Same(Level.all[start.level], LevelProfile.main);
                Assert.Equal(64, Slot.all.Count);
                Assert.Equal(0f, Time.timeScale);
                Assert.Equal("1", Host.Get<BeginningCountdown>().countdownText.text);
                Assert.True(Host.RunUntil(() => Time.timeScale == 1f));
                Assert.Equal(int.MaxValue, SessionAssistant.main.movesCount);
                Assert.Equal(room.roomID, GameSystem.rejoinID);
                Assert.Equal(5, ProfileAssistant.main.local_profile["life"]);
            }
        }

        [Fact]
        public void ARaceSyncsProgressAndTimeAndTheFirstToFinishWins()
        {
            using (var seat = Start(RoomType.BackToBack))
            {
                Assert.True(seat.WaitRfc("SyncTime"));
                Assert.True(seat.WaitRfc("SyncValue"));
                var pet = Object.FindObjectsOfType<FightPet>().Single(p => p.playerSeat == 1);
                seat.Rfc(Duel.ProgressUid + 1, "SyncValue", new[] { 15, 0, 0, 0, 0, 0 });
                Assert.True(Host.RunUntil(() => pet.lastScale == 1.25f));

                Swap();
                Assert.True(Host.RunUntil(() => GameSystem.Instance.endGameMsg != null));
                Assert.Equal((EndGameEnum.Complete, CONST.ROOM_WIN[0] * 3), (GameSystem.Instance.endGameMsg.type, GameSystem.Instance.endGameMsg.reward));
                Assert.Equal(-CONST.ROOM_COST[0], seat.Wait<EndGameMsg>().reward);
                Assert.True(Host.RunUntil(() => UserSystem.me.customData.QueryInt("s", 0) == 200 + CONST.ROOM_WIN[0] * 3));
            }
        }
    }
}
