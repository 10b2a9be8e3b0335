/*
 * Drives a second game client by hand and builds the duel scenes that the tests play in. Seat
 * connects a TNet GameClient to the fixture's loopback server and logs in. It then collects each
 * custom packet and RFC it receives into lists. Wait and WaitRfc pump packets inside
 * Host.RunUntil, so the game's frames keep running while the seat waits. Duel registers scene
 * builders that wire entities, networked objects with fixed uids, pages and buttons, and FindSwap
 * searches the live board for a swap that forms a line of three.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Berry.Utils;
using GAME;
using TNet;
using uFrame.ECS;
using UnityEngine;

namespace Game.Tests
{
    /// <summary>The second player: a raw TNet client that speaks the game's protocol by hand.</summary>
    class Seat : IDisposable
    {
        public readonly GameClient client = new GameClient();
        /// <summary>
        /// Decoded packets that Wait has not taken yet. Wait removes the one it returns, so each
        /// message is consumed once.
        /// </summary>
        public readonly List<object> messages = new List<object>();
        /// <summary>
        /// Every RFC received, in arrival order. WaitRfc only reads this list and never removes
        /// entries, so a later wait for an RFC name already seen succeeds at once.
        /// </summary>
        public readonly List<(uint uid, string rfc, object[] args)> rfcs = new List<(uint, string, object[])>();
        public string userName;

        public Seat(ServerFixture server, string unionid)
        {
            // Registers a handler for every enum value numerically between CheckVersionMsg and
            // LeaderboardMsg, inclusive.
            for (var id = CustomPacketEnum.CheckVersionMsg; id <= CustomPacketEnum.LeaderboardMsg; id++)
                client.SetPacketHandler((Packet)id, (packet, reader, source) =>
                {
                    // Maps the packet id back to its enum name and loads the GAME type of that
                    // name from the Game assembly. For example, an id named LoginMsg yields
                    // GAME.LoginMsg, whose Read method then fills it from the reader.
                    var type = Type.GetType("GAME." + (CustomPacketEnum)packet + ", Game");
                    var msg = Activator.CreateInstance(type);
                    msg.Invoke("Read", reader);
                    messages.Add(msg);
                });
            client.onRFC = (uid, rfc, args) => rfcs.Add((uid, rfc, args));
            client.Connect(new IPEndPoint(IPAddress.Loopback, server.Server.tcpPort), null);
            // Runs frames and processes packets until the TCP connection is up, so the login below
            // goes over a live connection.
            Host.RunUntil(() => { client.ProcessPackets(); return client.isConnected; });
            Send(CustomPacketEnum.LoginCmd, new LoginCmd { unionid = unionid, nickname = "B", headimgurl = "", sex = 1 });
            // The server assigns the user name in its LoginMsg reply. Tests use it to find this
            // seat's User on the server.
            userName = Wait<LoginMsg>().userName;
        }

        public void Send(CustomPacketEnum id, object cmd)
        {
            // Write serialises the command into the packet that BeginSend opened for this id. The
            // packet is only sent once EndSend follows.
            cmd.Invoke("Write", client.BeginSend((Packet)id));
            client.EndSend();
        }

        /// <summary>Runs the game's frames until this seat has a message of T that fits, and takes it.</summary>
        public T Wait<T>(Func<T, bool> fits = null)
        {
            // The closure assigns found, so the match it found is still available after RunUntil
            // returns.
            T found = default(T);
            Host.RunUntil(() =>
            {
                client.ProcessPackets();
                // Searches all queued messages of type T, oldest first, so an older match wins
                // over a newer one. When fits is null, any T matches.
                found = messages.OfType<T>().FirstOrDefault(m => fits == null || fits(m));
                return found != null;
            });
            // Removes only the returned instance and leaves other matching messages queued for
            // later waits.
            messages.Remove(found);
            return found;
        }

        public bool WaitRfc(string rfc, Func<object[], bool> fits = null)
        {
            // Returns RunUntil's result. The condition becomes true once any recorded RFC has this
            // name and, if fits is given, arguments that fit.
            return Host.RunUntil(() => { client.ProcessPackets(); return rfcs.Any(r => r.rfc == rfc && (fits == null || fits(r.args))); });
        }

        /// <summary>
        /// Target.Others delivers the call to the object with this uid on the other players only,
        /// not back to this client.
        /// </summary>
        public void Rfc(uint uid, string rfc, params object[] args) { client.SendRFC(uid, rfc, Target.Others, args); }

        public void JoinChannel(int room)
        {
            client.JoinChannel(room, "", true, 2, "<channel-password>", true);
            // Waits until TNet reports the client is in a channel, so RFCs sent afterwards reach
            // the other player.
            Host.RunUntil(() => { client.ProcessPackets(); return client.isInChannel; });
        }

        public void Dispose() { client.Disconnect(); }
    }

    /// <summary>The duel scenes' entities, and the board as the player sees it.</summary>
    static class Duel
    {
        /// <summary>
        /// Fixed TNObject uids that both clients share. Player panels use ProgressUid plus the seat
        /// index, so seat 0 gets 10 and seat 1 gets 11.
        /// </summary>
        public const uint FaceToFaceUid = 1, TimeSyncUid = 2, VoiceUid = 3, ProgressUid = 10;

        /// <summary>
        /// Creates entity T under root and gives its GameObject a TNObject with the given uid, so
        /// RFCs addressed to that uid reach it.
        /// </summary>
        static T Networked<T>(GameObject root, uint uid) where T : Component
        {
            var c = Host.Entity<T>(root);
            c.gameObject.AddComponent<TNObject>().uid = uid;
            return c;
        }

        /// <summary>
        /// Returns an inactive named child of root that carries a CPanel, ready for callers to add
        /// content.
        /// </summary>
        public static GameObject Page(GameObject root, string name)
        {
            var page = new GameObject(name);
            page.transform.SetParent(root.transform);
            page.AddComponent<CPanel>();
            page.SetActive(false);
            return page;
        }

        /// <summary>
        /// Builds either duel scene. With faceToFace it adds a FaceToFace object with uid 1.
        /// Otherwise it adds BackToBack, a TimeSync with uid 2, a MultipleComponent, and a
        /// ProgressSync on each player panel.
        /// </summary>
        static void Build(GameObject root, bool faceToFace)
        {
            for (int seat = 0; seat < 2; seat++)
            {
                var panel = Networked<PlayerInfoPanel>(root, ProgressUid + (uint)seat);
                panel.seat = seat;
                panel.nameText = panel.gameObject.AddComponent<UnityEngine.UI.Text>();
                panel.headImg = panel.gameObject.AddComponent<UrlImg>();
                panel.headImg.image = panel.gameObject.AddComponent<UnityEngine.UI.Image>();
                // Only the back-to-back duel syncs progress through the player panels.
                if (!faceToFace) panel.gameObject.AddComponent<ProgressSync>().playerInfo = panel;
                panel.gameObject.AddComponent<NormalButton>().method = "OnPlayerInfoButton";
                panel.gameObject.AddComponent<PointerClickDispatcher>();
                var pet = Host.Entity<FightPet>(root);
                pet.gameObject.AddComponent<UnityJellySprite>();
                pet.gameObject.AddComponent<EnableDispatcher>();
                pet.playerSeat = seat;
                pet.petIndex = seat;
            }
            var countdown = Host.Entity<BeginningCountdown>(root);
            countdown.countdown = 1;
            countdown.countdownText = countdown.gameObject.AddComponent<UnityEngine.UI.Text>();
            countdown.gameObject.AddComponent<EnableDispatcher>();
            if (faceToFace)
            {
                var game = Networked<FaceToFace>(root, FaceToFaceUid);
                game.countdown = game.gameObject.AddComponent<ImageNumber>();
                game.clock = game.pos1 = game.pos2 = game.transform;
            }
            else
            {
                Host.Entity<BackToBack>(root);
                Networked<TimeSync>(root, TimeSyncUid);
                var multiple = Host.Entity<MultipleComponent>(root);
                multiple.multipleText = multiple.gameObject.AddComponent<UnityEngine.UI.Text>();
                multiple.image1 = multiple.image2 = multiple.image3 = multiple.gameObject.AddComponent<UnityEngine.UI.Image>();
            }
            var voice = Networked<VoiceButton>(root, VoiceUid);
            var microphone = voice.gameObject.AddComponent<VoiceComponent>();
            microphone.lengthSec = 5;
            microphone.frequency = 16000;
            voice.gameObject.AddComponent<UnityEngine.UI.Button>();
            voice.gameObject.AddComponent<PointerDownDispatcher>();
            voice.gameObject.AddComponent<PointerUpDispatcher>();
            voice.gameObject.AddComponent<PointerExitDispatcher>();
            voice.countdownText = voice.gameObject.AddComponent<UnityEngine.UI.Text>();
            voice.loudness = 1f;
            var invite = Host.Entity<InviteButton>(root);
            invite.tipText = invite.gameObject.AddComponent<UnityEngine.UI.Text>();
            invite.gameObject.AddComponent<EnableDispatcher>();
            // One button per handler name, each created by Host.Button on root.
            foreach (var method in new[] { "OnGiveupButton", "OnLeaveRoomButton", "OnInviteButton" }) Host.Button(root, method);
            // DuelTargetPanel sits under the inactive Field page, so it stays inactive in the
            // hierarchy until Field is shown.
            var field = Page(root, "Field");
            var panelObject = new GameObject("DuelTargetPanel");
            panelObject.transform.SetParent(field.transform);
            var duel = panelObject.AddComponent<DuelTargetPanel>();
            duel.playerHead = duel.aiHead = duel.progressBar = panelObject.AddComponent<UnityEngine.UI.Image>();
            foreach (var name in new[] { "ReadyDlg", "TargetIsReached", "TargetNotReached" }) Page(root, name);
            Menu.InfoCard(root);
            // Both end pages get a tip text and an OnReadyButton, so either outcome page offers
            // the ready button.
            foreach (var name in new[] { "YouWin", "YouLose" })
            {
                var page = Page(root, name);
                var tip = Host.Entity<EndGameTip>(page);
                tip.tipText = tip.gameObject.AddComponent<UnityEngine.UI.Text>();
                tip.gameObject.AddComponent<EnableDispatcher>();
                Host.Button(page, "OnReadyButton");
            }
        }

        /// <summary>The login scenes, the tip dialog, and a menu with a button for each room level.</summary>
        public static void Scenes()
        {
            Host.Scenes();
            // Reads MenuScene's existing builder before re-registering the scene, so the new
            // builder can run the old one first and then add to it.
            var menu = SceneContent("MenuScene");
            Host.Scene("MenuScene", root =>
            {
                menu(root);
                // One FightLevelButton per RoomLevel value, each named after its value.
                foreach (RoomLevel level in Enum.GetValues(typeof(RoomLevel)))
                {
                    var b = Host.Entity<FightLevelButton>(root, level.ToString());
                    b.level = level;
                    b.gameObject.AddComponent<PointerClickDispatcher>();
                }
                // The join-room button passes RoomType.FaceToFace as an int argument.
                Host.Button(root, "OnJoinRoomButton", (int)RoomType.FaceToFace);
            });
            Host.Scene("BackToBackScene", root => Build(root, false));
            Host.Scene("FaceToFaceScene", root => Build(root, true));
        }

        public static Action<GameObject> SceneContent(string name) { return uFrame.Kernel.SceneManagementService.SceneContent[name]; }

        /// <summary>The player swaps two chips into a line.</summary>
        public static void Swap()
        {
            var (from, to) = FindSwap();
            // The test fails unless SwapByPlayer accepts the swap.
            Xunit.Assert.True(SessionAssistant.main.SwapByPlayer(from, to));
        }

        /// <summary>A swap that makes a line of three, as the player would find on the board.</summary>
        public static (int2 from, int2 to) FindSwap()
        {
            // Scans slots ordered by x, then y, and pairs each slot with its +x and +y neighbour.
            // Every adjacent pair is tried once, and the first valid swap in that order is
            // returned.
            foreach (var a in Slot.all.Values.OrderBy(s => s.coord.x).ThenBy(s => s.coord.y))
                foreach (var d in new[] { new int2(1, 0), new int2(0, 1) })
                {
                    var b = Slot.GetSlot(new int2(a.coord.x + d.x, a.coord.y + d.y));
                    // Skips pairs that run past the board edge, that lack a chip, or whose chips
                    // share a name, since swapping equal chips forms nothing new.
                    if (!b || !a.chip || !b.chip || a.chip.name == b.chip.name) continue;
                    // A swap works if a's chip forms a line at b's place, or if b's chip forms one
                    // at a's place.
                    if (MakesLine(b.coord, a.chip.name, a.coord) || MakesLine(a.coord, b.chip.name, b.coord)) return (a.coord, b.coord);
                }
            // Fails the test at once when the board has no qualifying move.
            throw new InvalidOperationException("no move on the board");
        }

        /// <summary>
        /// Counts same-named chips in a straight run outward from at. The run stops at a missing
        /// slot, at a chip of another name, or at the leaving slot, whose chip moves away in the
        /// swap.
        /// </summary>
        static bool MakesLine(int2 at, string color, int2 leaving)
        {
            Func<int, int, int> run = (dx, dy) =>
            {
                int n = 0;
                for (var c = new int2(at.x + dx, at.y + dy); Slot.GetSlot(c) is Slot s && !c.Equals(leaving) && s.chip && s.chip.name == color; c = new int2(c.x + dx, c.y + dy)) n++;
                return n;
            };
            // Axes are counted separately. For example, run(-1,0)=2 and run(1,0)=0 give 2, and the
            // moved chip makes a line of three.
            return run(1, 0) + run(-1, 0) >= 2 || run(0, 1) + run(0, -1) >= 2;
        }
    }
}
