/*
 * Drives the game client through rooms and duels against one ServerFixture, with the local player
 * on one side and a Seat, a client built in code, on the other. The helpers build on each other.
 * Login signs the local player in, and SecondSeat makes a seat with its own pet. Pair puts both in
 * one room, scene and channel, and Start also readies both and waits out the countdown. Tests
 * press buttons and click objects through Host, let frames run with RunUntil, and check both the
 * client's state and the messages and RFCs the seat receives.
 */
using System.Linq;
using Berry.Utils;
using GAME;
using UnityEngine;
using TNet;
using uFrame.ECS;
using Xunit;

namespace Game.Tests
{
    /// <summary>Rooms and duels: the player here against a second seat on the same server.</summary>
    public class RoomTests : IClassFixture<ServerFixture>
    {
        /// <summary>
        /// One server shared by every test in this class through IClassFixture.
        /// </summary>
        readonly ServerFixture server;

        public RoomTests(ServerFixture server) { this.server = server; }

        void Login(bool withPet = true) { Host.Login(server, Duel.Scenes, withPet); }

        static void GivePet() { Host.GivePet(0); }

        /// <summary>
        /// Each call takes a new user name from the shared Host.players counter, so seats never
        /// share a name. The seat claims a GetPet reward and waits for the Buy update to learn the
        /// new pet's id. It then sends that id under fp in its custom data and waits for the
        /// UpdateMsg that follows.
        /// </summary>
        Seat SecondSeat()
        {
            var seat = new Seat(server, "seat-" + ++Host.players);
            seat.Send(CustomPacketEnum.GetRewardCmd, new GetRewardCmd { type = RewardType.GetPet, param = 1 });
            var pet = seat.Wait<UpdatePetsMsg>(m => m.type == UpdatePetsMsg.UpdateType.Buy).pets[0];
            seat.Send(CustomPacketEnum.UpdateCmd, new UpdateCmd { customData = "{\"fp\":" + pet.id + "}" });
            seat.Wait<UpdateMsg>();
            return seat;
        }

        void Coins(int s) { Host.Coins(server, s); }

        /// <summary>Both seats in one room of this type at the Light level, in its scene and channel.</summary>
        Seat Pair(RoomType type, bool login = true)
        {
            if (login) Login();
            var seat = SecondSeat();
            // Back-to-back rooms are entered by clicking the Light level object; other types by
            // the join-room button.
            if (type == RoomType.BackToBack) Host.Click(GameObject.Find("Light").transform);
            else Host.Press("OnJoinRoomButton");
            // The local player must hold seat 0 of a room on the server before the seat asks with
            // roomID 0 at the same level and type, so the seat takes the second place.
            Assert.True(Host.RunUntil(() => server.Handler.Rooms.ToList().Any(r => r.seats[0]?.userName == UserSystem.me.userName)));
            seat.Send(CustomPacketEnum.JoinRoomCmd, new JoinRoomCmd { roomID = 0, level = RoomLevel.Light, type = type });
            var room = seat.Wait<JoinRoomMsg>();
            Assert.Equal(type, room.roomType);
            // The seat joins the channel only once the client has loaded the room's scene and is
            // in the channel itself; the room ID doubles as the channel ID.
            Assert.True(Host.RunUntil(() => Host.Loaded(type + "Scene") && TNetSystem.isInChannel));
            seat.JoinChannel(room.roomID);
            return seat;
        }

        /// <summary>Both seats ready, the level started and its countdown over.</summary>
        Seat Start(RoomType type, bool login = true)
        {
            var seat = Pair(type, login);
            // Only the seat sends ReadyCmd here, because the client readies on its own after
            // entering, as the entering test checks from its log.
            seat.Send(CustomPacketEnum.ReadyCmd, new ReadyCmd());
            seat.Wait<StartGameMsg>();
            // The countdown holds timeScale at 0, so its return to 1 marks the start of play.
            Assert.True(Host.RunUntil(() => Host.Logged("[Recv] StartGameMsg") && Time.timeScale == 1));
            return seat;
        }

        [Fact]
        public void PickingALevelChecksThePetAndTheCoinsThenJoinsARoom()
        {
            // Without a pet, clicking a level only shows a tip. After a pet is given, each coin
            // amount in the loop (3, 100 and 2000) is refused with its own tip, and no JoinRoomCmd
            // goes out. At 200 coins the click sends it.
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
                // The client's room message lists itself first and the seat second, and the pets
                // come back as Pet1 for the client and Pet2 for the seat.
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
                // Entering a room puts the client in the channel numbered by the room ID and sends
                // ReadyCmd with no button pressed.
                Assert.Equal(room.roomID, TNetSystem.channelID);
                Assert.True(Host.Logged("[Send] ReadyCmd"));
                var panels = Object.FindObjectsOfType<PlayerInfoPanel>().OrderBy(p => p.seat).ToArray();
                Assert.Equal(new[] { UserSystem.me.userName, seat.userName }, panels.Select(p => p.userName));
                Assert.Equal("B", panels[1].nameText.text);

                seat.Send(CustomPacketEnum.ReadyCmd, new ReadyCmd());
                var start = seat.Wait<StartGameMsg>();
                Assert.True(Host.RunUntil(() => Host.Logged("[Recv] StartGameMsg")));
                // The level index comes from StartGameMsg and the board has 64 slots. During the
                // countdown timeScale stays at 0 with the countdown text at 1.
                Assert.Same(Level.all[start.level], LevelProfile.main);
                Assert.Equal(64, Slot.all.Count);
                Assert.Equal(0f, Time.timeScale);
                Assert.Equal("1", Host.Get<BeginningCountdown>().countdownText.text);
                Assert.True(Host.RunUntil(() => Time.timeScale == 1f));
                // A duel runs with movesCount at int.MaxValue. rejoinID now holds the room, which
                // the pause test relies on to bring a dropped client back.
                Assert.Equal(int.MaxValue, SessionAssistant.main.movesCount);
                Assert.Equal(room.roomID, GameSystem.rejoinID);
            }
        }

        [Fact]
        public void ARaceSyncsProgressAndTimeAndTheFirstToFinishWins()
        {
            // Each race gets a random board, and a first swap whose cascade reaches the target ends
            // the race before any progress is synced: such a race is dealt again.
            for (int deal = 1; ; deal++)
            using (var seat = Start(RoomType.BackToBack))
            {
                // Once play starts, the client syncs both its time and its score to the seat.
                Assert.True(seat.WaitRfc("SyncTime"));
                Assert.True(seat.WaitRfc("SyncValue"));
                var pet = Object.FindObjectsOfType<FightPet>().Single(p => p.playerSeat == 1);
                // Half of the first-star score sent as the seat's progress grows the seat's pet on
                // the client to a scale of 1.25.
                seat.Rfc(Duel.ProgressUid + 1, "SyncValue", new[] { LevelProfile.main.firstStarScore / 2, 0, 0, 0, 0, 0 });
                Assert.True(Host.RunUntil(() => pet.lastScale == 1.25f));

                Duel.Swap();
                // continue leaves the using block, which disposes the seat before the next race is
                // dealt; from the fifth deal on, the asserts run regardless.
                if (!SessionAssistant.main.isPlaying && deal < 5) continue;
                Assert.True(seat.WaitRfc("SyncValue", args => ((int[])args[0])[0] > 0));
                Assert.True(SessionAssistant.main.isPlaying);
                // Swapping until play stops makes the client finish first.
                do Duel.Swap(); while (SessionAssistant.main.isPlaying);
                Assert.True(Host.RunUntil(() => GameSystem.Instance.endGameMsg != null));
                // Winning a race pays three times ROOM_WIN[0], while the seat loses ROOM_COST[0].
                // The client's coin count s rises from 200 by exactly that win.
                Assert.Equal((EndGameEnum.Complete, CONST.ROOM_WIN[0] * 3), (GameSystem.Instance.endGameMsg.type, GameSystem.Instance.endGameMsg.reward));
                Assert.Equal(-CONST.ROOM_COST[0], seat.Wait<EndGameMsg>().reward);
                Assert.True(Host.RunUntil(() => UserSystem.me.customData.QueryInt("s", 0) == 200 + CONST.ROOM_WIN[0] * 3));
                return;
            }
        }

        /// <summary>
        /// Counts board slots whose jam has the given type. After the client's swap Jam A grows,
        /// and after the seat's swap Jam B grows.
        /// </summary>
        static int Jams(string type) { return Slot.all.Values.Count(s => Jam.GetType(s) == type); }

        [Fact]
        public void FaceToFaceTurnsPassWithReplayedSwapsCheckedBoardsAndTime()
        {
            using (var seat = Start(RoomType.FaceToFace))
            {
                Assert.True(Host.Logged("[Send] SaveDataCmd"));
                var face = Host.Get<FaceToFace>();
                Assert.True(Host.RunUntil(() => face.currentPlayer == UserSystem.me.userName && SessionAssistant.main.iteraction));

                // Letting the clock run out with nothing captured by either side gives a tip and
                // 60 more seconds of play instead of an end.
                SessionAssistant.main.timeLeft = 0.01f;
                Assert.True(Host.ConfirmUntil("平局，加赛60秒。"));
                Assert.True(SessionAssistant.main.isPlaying && SessionAssistant.main.timeLeft > 59);
                Host.Press("OnCloseTipButton");

                // After the client's swap, the seat receives the swap to replay and the turn
                // passes to it via SwitchTurnMsg. The client then sends a board check and locks
                // its own input.
                Duel.Swap();
                Assert.True(Jams("Jam A") >= 3);
                Assert.True(seat.WaitRfc("SwapChip"));
                var turn = seat.Wait<SwitchTurnMsg>(m => m.name == seat.userName);
                Assert.True(seat.WaitRfc("CheckField"));
                Assert.True(Host.RunUntil(() => face.currentPlayer == seat.userName));
                Assert.False(SessionAssistant.main.iteraction);

                var (from, to) = Duel.FindSwap();
                // The seat's swap carries the round after the one in its SwitchTurnMsg.
                seat.Rfc(Duel.FaceToFaceUid, "SwapChip", new Vector2(from.x, from.y), new Vector2(to.x, to.y), turn.round + 1);
                Assert.True(Host.RunUntil(() => Jams("Jam B") >= 3));
                // A CheckField with the same seed and the MD5 of the client's field passes. A hash
                // that does not match makes the client fetch the saved data again, and the board
                // it gets back has no Jam B.
                seat.Rfc(Duel.FaceToFaceUid, "CheckField", Slot.seed, gf.GetMD5(MatchSystem.Instance.GetField()));
                Assert.True(Host.RunUntil(() => Host.Logged("Check field ok!")));
                seat.Rfc(Duel.FaceToFaceUid, "CheckField", Slot.seed, "another board");
                Assert.True(Host.RunUntil(() => Host.Logged("[Recv] GetDataMsg") && Jams("Jam B") == 0));

                // Sending SwitchTurnCmd with the current round hands the turn back to the client
                // and unlocks input.
                seat.Send(CustomPacketEnum.SwitchTurnCmd, new SwitchTurnCmd { round = turn.round });
                Assert.True(Host.RunUntil(() => face.currentPlayer == UserSystem.me.userName && SessionAssistant.main.iteraction));
                // With more Jam A than Jam B when time runs out, the client wins on time. The end
                // type then carries both Complete and Timeout, and the reward is ROOM_WIN[0] once
                // rather than three times as in a race. The tip states the share taken as a
                // percentage.
                Assert.True(Host.RunUntil(() => DuelTargetPanel.jamAcount > DuelTargetPanel.jamBcount));
                SessionAssistant.main.timeLeft = 0.01f;
                Assert.True(Host.RunUntil(() => GameSystem.Instance.endGameMsg != null));
                Assert.Equal((EndGameEnum.Complete | EndGameEnum.Timeout, CONST.ROOM_WIN[0]), (GameSystem.Instance.endGameMsg.type, GameSystem.Instance.endGameMsg.reward));
                Assert.Equal(-CONST.ROOM_COST[0], seat.Wait<EndGameMsg>().reward);
                Assert.Matches(@"^时间到！\n[1-9]\d* ?%占领，胜利！$", Result("YouWin").tipText.text);
            }
        }

        /// <summary>
        /// Waits for the named page and for the end-game tip to be enabled with text, then returns
        /// the tip. The wait's result is not asserted, so callers check the text themselves.
        /// </summary>
        static EndGameTip Result(string page)
        {
            Host.RunUntil(() => UIAssistant.main.GetCurrentPage() == page && Host.Get<EndGameTip>()?.Enabled == true && Host.Get<EndGameTip>().tipText.text != "");
            return Host.Get<EndGameTip>();
        }

        [Fact]
        public void GivingUpLosesTheDuel()
        {
            using (var seat = Start(RoomType.BackToBack))
            {
                // Giving up needs a confirmation. The client then pays ROOM_COST[0] and the seat
                // gets ROOM_WIN[0].
                Host.Press("OnGiveupButton");
                Assert.True(Host.ConfirmUntil("你确定要认输吗？"));
                Host.Press("OnNextTipButton");
                Assert.Equal("你认输了，失败！", Result("YouLose").tipText.text);
                Assert.Equal((EndGameEnum.Giveup, -CONST.ROOM_COST[0]), (GameSystem.Instance.endGameMsg.type, GameSystem.Instance.endGameMsg.reward));
                Assert.Equal(CONST.ROOM_WIN[0], seat.Wait<EndGameMsg>().reward);
            }
        }

        [Fact]
        public void LeavingTheRoomReturnsToTheMenuAndTheNextRoomHasItsOwnChannel()
        {
            using (var seat = Pair(RoomType.BackToBack))
            {
                // Leaving returns to the menu, leaves the channel and clears rejoinID. The seat
                // then leaves too and receives a JoinRoomMsg in reply.
                Host.Press("OnLeaveRoomButton");
                Assert.True(Host.RunUntil(() => Host.Loaded("MenuScene") && !TNetSystem.isInChannel));
                Assert.False(Host.Loaded("BackToBackScene"));
                Assert.Equal(0, GameSystem.rejoinID);
                seat.Send(CustomPacketEnum.LeaveRoomCmd, new LeaveRoomCmd());
                seat.Wait<JoinRoomMsg>();
            }
            // The same client, still logged in, starts a fresh duel whose channel must follow the
            // new room ID and whose sync must reach the new seat.
            using (var seat = Start(RoomType.BackToBack, login: false))
            {
                Assert.Equal(GameSystem.Instance.JoinRoomMsg.roomID, TNetSystem.channelID);
                Assert.True(seat.WaitRfc("SyncValue"));
            }
        }

        [Fact]
        public void TheResultShowsAndBothReadyPlayAgain()
        {
            using (var seat = Start(RoomType.BackToBack))
            {
                // A Giveup EndGameCmd from the seat makes the client win ROOM_WIN[0], and the
                // board is emptied once the result shows.
                seat.Send(CustomPacketEnum.EndGameCmd, new EndGameCmd { type = EndGameEnum.Giveup, multiple = 1 });
                Assert.Equal("对方认输，胜利！", Result("YouWin").tipText.text);
                Assert.Equal(CONST.ROOM_WIN[0], GameSystem.Instance.rewardValue);
                Assert.Empty(Slot.all);

                // Pressing ready leaves the client on ReadyDlg until the seat readies too. A new
                // 64-slot board is then dealt and play resumes.
                Host.Press("OnReadyButton");
                Assert.Equal("ReadyDlg", UIAssistant.main.GetCurrentPage());
                seat.Send(CustomPacketEnum.ReadyCmd, new ReadyCmd());
                seat.Wait<StartGameMsg>();
                Assert.True(Host.RunUntil(() => Slot.all.Count == 64 && SessionAssistant.main.isPlaying));
            }
        }

        [Fact]
        public void InvitesToAFriendRoomAreCountedUntilTheFriendComes()
        {
            Login();
            // A Friend room opens straight away in the back-to-back scene with the client alone,
            // and the invite button appears once it is set up.
            Coins(700);
            Host.Click(GameObject.Find("Friend").transform);
            Assert.True(Host.RunUntil(() => Host.Loaded("BackToBackScene") && TNetSystem.isInChannel));
            var invite = Host.Get<InviteButton>();
            Assert.True(Host.RunUntil(() => invite.gameObject.activeSelf));
            Host.Press("OnInviteButton");
            var room = GameSystem.Instance.JoinRoomMsg.roomID;
            // The logged share call carries the server's TCP port and the room ID.
            Assert.True(Host.Logged("shareUrl(0, http://match.game.example/share.html?server=127.0.0.1:" + server.Server.tcpPort + "&room=" + room));
            // A share reported as done raises the invite count shown in the tip to 1.
            FXDlg.Instance.OnWXShareOK("7");
            Host.Frames();
            Assert.Equal("你邀请了 <color=#FF0000>1</color> 位好友", invite.tipText.text);

            using (var seat = SecondSeat())
            {
                // Once the seat joins the room by its ID and enters the channel, the invite button
                // hides and the tip changes to its waiting text.
                seat.Send(CustomPacketEnum.JoinRoomCmd, new JoinRoomCmd { roomID = room, level = RoomLevel.Friend });
                seat.Wait<JoinRoomMsg>();
                seat.JoinChannel(room);
                Assert.True(Host.RunUntil(() => !invite.gameObject.activeSelf));
                Assert.Equal("等待好友开始", invite.tipText.text);
            }
        }

        [Fact]
        public void AnInviteLinkJoinsTheFriendsRoomAtLogin()
        {
            using (var seat = SecondSeat())
            {
                // The seat opens the Friend room first. The client is then started fresh with
                // join_id set before its guest login, and must land in that room as the second
                // seat.
                seat.Send(CustomPacketEnum.JoinRoomCmd, new JoinRoomCmd { roomID = 0, level = RoomLevel.Friend, type = RoomType.BackToBack });
                var room = seat.Wait<JoinRoomMsg>().roomID;
                Host.Start(Duel.Scenes, server.Lobby.port);
                PlayerPrefs.SetInt("join_id", room);
                Assert.True(Host.RunUntil(() => TNetSystem.isConnected));
                Host.Press("OnGuestLoginButton");
                Assert.True(Host.ConfirmUntil("游客账号"));
                Host.Press("OnNextTipButton");
                Assert.True(Host.RunUntil(() => Host.Loaded("BackToBackScene")));
                Assert.Equal(RoomLevel.Friend, MenuSceneSystem.Instance.selectedLevel);
                Assert.Equal(new[] { seat.userName, UserSystem.me.userName }, GameSystem.Instance.JoinRoomMsg.infos.Select(i => i.userName));
            }
        }

        [Fact]
        public void APausedDuelIsResumedFromTheSavedBoard()
        {
            using (var seat = Start(RoomType.BackToBack))
            {
                // Pausing the player loop drops the connection while rejoinID keeps the room, and
                // the client falls back to the menu. On resume it reconnects to the server,
                // re-enters the room as playing, and rebuilds the same board, shown by the
                // matching MD5 of the field.
                var room = GameSystem.Instance.JoinRoomMsg.roomID;
                var board = gf.GetMD5(MatchSystem.Instance.GetField());
                PlayerLoop.Pause(true);
                Assert.Equal(room, GameSystem.rejoinID);
                Assert.False(TNetSystem.isConnected);
                Assert.True(Host.RunUntil(() => Host.Loaded("MenuScene")));
                PlayerLoop.Pause(false);
                Assert.True(Host.RunUntil(() => Host.Loaded("BackToBackScene") && SessionAssistant.main.isPlaying && Slot.all.Count == 64));
                Assert.True(GameSystem.Instance.JoinRoomMsg.playing);
                Assert.True(Host.Logged("Reconnect to 127.0.0.1:" + server.Server.tcpPort));
                Assert.Equal(board, gf.GetMD5(MatchSystem.Instance.GetField()));
            }
        }

        [Fact]
        public void AVoiceMessageReachesTheOtherSeat()
        {
            using (var seat = Pair(RoomType.BackToBack))
            {
                // The microphone input is set to 8000 sine samples before the button is held down
                // for 15 frames.
                Microphone.input = Enumerable.Range(0, 8000).Select(i => (float)System.Math.Sin(i * 0.05)).ToArray();
                var voice = Host.Get<VoiceButton>();
                voice.GetComponent<PointerDownDispatcher>().OnPointerDown();
                Assert.True(Host.RunUntil(() => Microphone.IsRecording(null)));
                Host.Frames(15);
                voice.GetComponent<PointerUpDispatcher>().OnPointerUp();
                // The voice RFC carries the sender's player ID and compressed WAV bytes. These
                // decode to between 4000 and 8000 samples, and sample 100 matches the input to
                // three decimals.
                Assert.True(seat.WaitRfc("RFCSendVoice"));
                var args = seat.rfcs.First(r => r.rfc == "RFCSendVoice").args;
                Assert.Equal(TNetSystem.playerID, args[0]);
                var clip = WavUtility.ToAudioClip(Compression.Decompress((byte[])args[1]));
                var samples = new float[clip.samples];
                clip.GetData(samples, 0);
                Assert.InRange(clip.samples, 4000, 8000);
                Assert.Equal(Microphone.input[100], samples[100], 3);
                Assert.True(Host.RunUntil(() => Host.Logged("Play clip")));

                // Sending the same bytes back as player 99 must play a second clip on the client.
                seat.Rfc(Duel.VoiceUid, "RFCSendVoice", 99, args[1]);
                Assert.True(Host.RunUntil(() => Host.Log.Count(l => l.StartsWith("Play clip")) == 2));
            }
        }
    }
}
