/*
 * Plays Unity's part for the game under test, through static helpers that every test calls. Start
 * resets the network, player loop, prefs, registered scene content and the log, then builds the
 * kernel scene and runs frames until LoginScene is loaded. Tests then act with Press and Click,
 * which run a frame on each side of a pointer click, and wait with RunUntil, which runs 0.02 s
 * frames until a condition holds or a wall-clock limit passes. Every Unity log message goes into
 * Log, so Logged and Sent can check what the game printed or sent. Login chains these steps:
 * Start, a fresh guest id, the guest button, the confirmations and optionally a pet.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using GAME;
using uFrame.ECS;
using uFrame.Kernel;
using UnityEngine;

namespace Game.Tests
{
    /// <summary>
    /// Plays Unity's part for a test: the example's kernel scene, frames, scene content and the
    /// player's clicks.
    /// </summary>
    static class Host
    {
        /// <summary>
        /// Written by the log handler and read by Logged and Sent, always under a lock on the list
        /// itself.
        /// </summary>
        public static readonly List<string> Log = new List<string>();

        /// <summary>
        /// The static constructor runs once per process, so the handler is added only once. Adding
        /// it in Start instead would add one more handler per test, and each message would be
        /// logged several times, which would throw off the counts that Sent returns.
        /// </summary>
        static Host()
        {
            Application.logMessageReceived += (message, trace, type) => { lock (Log) Log.Add(message); };
        }

        /// <summary>A fresh run of the example's kernel scene; scenes registers the scenes' content first.</summary>
        public static void Start(Action scenes = null, int lobbyPort = 1)
        {
            // Prefs are deleted so that a guest_id or unionid from an earlier test cannot log in
            // by itself. The scenes callback runs after that, so prefs it sets are kept, as
            // SavedCredentialsLogInOnConnect needs. Its scene registrations are in place before
            // the kernel is built.
            TNet.TNManager.Disconnect();
            PlayerLoop.Reset();
            PlayerPrefs.DeleteAll();
            SceneManagementService.SceneContent.Clear();
            lock (Log) Log.Clear();
            scenes?.Invoke();
            KernelScene.Build("127.0.0.1", lobbyPort);
            // The result is not checked, so Start returns after 20 s even if LoginScene never
            // loads.
            RunUntil(() => Loaded("LoginScene"));
        }

        /// <summary>The tip dialog, and the login and menu scenes with their buttons.</summary>
        public static void Scenes()
        {
            // TipText gets a Text, because TipShown reads the tip from it.
            Scene("TipDlg", root =>
            {
                Entity<TipText>(root).gameObject.AddComponent<UnityEngine.UI.Text>();
                Button(root, "OnNextTipButton");
                Button(root, "OnCloseTipButton");
            });
            Scene("LoginScene", root =>
            {
                Entity<LoginButtonComponent>(root);
                Button(root, "OnGuestLoginButton");
                Button(root, "OnLoginButton");
            });
            Scene("MenuScene", root =>
            {
                Entity<MenuSceneComponent>(root);
                Button(root, "OnLogoutButton");
            });
        }

        public static void Press(string method)
        {
            // First throws if no NormalButton has that method, which fails the calling test.
            Click(UnityEngine.Object.FindObjectsOfType<NormalButton>().First(b => b.method == method));
        }

        /// <summary>
        /// Null when no TipText component is registered, which ConfirmUntil reads as no tip being
        /// shown.
        /// </summary>
        public static string TipShown() { return Get<TipText>()?.GetComponent<UnityEngine.UI.Text>().text; }

        /// <summary>Confirms the shown tips until one containing part is shown; false when none is.</summary>
        public static bool ConfirmUntil(string part)
        {
            // Looks at five tips at most, and waits up to 2 s for each. A tip without part is
            // confirmed with the next button and the loop checks the tip that follows it.
            for (int i = 0; i < 5; i++)
            {
                if (!RunUntil(() => TipShown() != null, 2)) return false;
                if (TipShown().Contains(part)) return true;
                Press("OnNextTipButton");
            }
            return false;
        }

        /// <summary>
        /// Never reset, so each Login in the process uses a new guest id, such as guest-1, then
        /// guest-2, against the shared server.
        /// </summary>
        public static int players;

        /// <summary>Logs in as a new guest, with the pet of this index fighting (none for -1), as the shop and the pet page would give it.</summary>
        public static void Login(ServerFixture server, Action scenes, bool withPet = true)
        {
            Start(scenes, server.Lobby.port);
            // Set after Start, because Start deletes all prefs.
            PlayerPrefs.SetString("guest_id", "guest-" + ++players);
            Xunit.Assert.True(RunUntil(() => TNetSystem.isConnected));
            Press("OnGuestLoginButton");
            Xunit.Assert.True(ConfirmUntil("游客账号"));
            Press("OnNextTipButton");
            Xunit.Assert.True(RunUntil(() => Loaded("MenuScene")));
            if (withPet) GivePet(0);
        }

        public static void GivePet(int index)
        {
            // The new pet is expected at index count. Its id is then sent in an fp update, and the
            // method waits until it is the fighting pet.
            int count = UserSystem.me.pets.Count;
            CmdSystem.SendCmd(CustomPacketEnum.GetRewardCmd, () => new GetRewardCmd { type = RewardType.GetPet, param = index });
            Xunit.Assert.True(RunUntil(() => UserSystem.me.pets.Count == count + 1));
            var id = UserSystem.me.pets[count].id;
            CmdSystem.SendCmd(CustomPacketEnum.UpdateCmd, () => new UpdateCmd { customData = "{\"fp\":" + id + "}" });
            Xunit.Assert.True(RunUntil(() => UserSystem.Instance.GetFightPet()?.id == id));
        }

        /// <summary>The server sets the player's coins, as it does after a duel.</summary>
        public static void Coins(ServerFixture server, int s)
        {
            // Changes the server's record first and then pushes the same value, so that server and
            // client agree. The method returns once the client shows it.
            var user = server.User(UserSystem.me.userName);
            user.data["s"] = s;
            Server.GameHandler.Send(user.player, CustomPacketEnum.UpdateMsg, new UpdateMsg { customData = "{\"s\":" + s + "}" });
            Xunit.Assert.True(RunUntil(() => UserSystem.me.customData.QueryInt("s", 0) == s));
        }

        /// <summary>
        /// Substring match over every message, skipping null entries.
        /// </summary>
        public static bool Logged(string part) { lock (Log) return Log.Any(l => l != null && l.Contains(part)); }

        public static void Frames(int n = 1)
        {
            // Each frame advances 0.02 s of game time, so Frames(60) is 1.2 s.
            for (int i = 0; i < n; i++) PlayerLoop.RunFrame(0.02f);
        }

        /// <summary>Runs frames until the condition holds or seconds of real time have passed.</summary>
        public static bool RunUntil(Func<bool> condition, double seconds = 20)
        {
            // The limit is real time, not game time. The condition is checked before any frame is
            // run, so a condition that already holds returns true at once.
            var clock = Stopwatch.StartNew();
            while (!condition())
            {
                if (clock.Elapsed.TotalSeconds > seconds) return false;
                PlayerLoop.RunFrame(0.02f);
                System.Threading.Thread.Sleep(1);
            }
            return true;
        }

        /// <summary>
        /// A later registration for the same name replaces the earlier one. Menu.Scenes relies on
        /// this to wrap MenuScene.
        /// </summary>
        public static void Scene(string name, Action<GameObject> content) { SceneManagementService.SceneContent[name] = content; }

        public static bool Loaded(string scene)
        {
            // True only once SceneManagementService has moved the scene into LoadedScenes. That
            // happens in the frame after its objects are made, so a scene that is still loading
            // counts as not loaded.
            return uFrameKernel.Instance.GetComponent<SceneManagementService>().LoadedScenes.Any(s => s.Name == scene);
        }

        public static T Entity<T>(GameObject parent, string name = null) where T : Component
        {
            // Without a name the object takes the type's name, so Entity<TipText>(root) is named
            // TipText. Menu.Get finds objects by these names.
            var go = new GameObject(name ?? typeof(T).Name);
            go.transform.SetParent(parent.transform);
            return go.AddComponent<T>();
        }

        /// <summary>An entity with a button and a NormalButton that calls method on the systems.</summary>
        public static NormalButton Button(GameObject parent, string method, params int[] ints)
        {
            // The object is named after the method, so tests can also find it by name. ints are
            // appended in the order given.
            var b = Entity<NormalButton>(parent, method);
            b.method = method;
            foreach (var i in ints) b.ints.Add(i);
            b.gameObject.AddComponent<UnityEngine.UI.Button>();
            b.gameObject.AddComponent<PointerClickDispatcher>();
            b.objs.Add(b.gameObject);
            return b;
        }

        public static void Click(Component entity)
        {
            // Runs one frame before the click and one after it.
            Frames();
            entity.GetComponent<PointerClickDispatcher>().OnPointerClick();
            Frames();
        }

        public static T Get<T>(Func<T, bool> fits = null) where T : IEcsComponent
        {
            // Fetches T's component list through RegisterComponent with 0 and returns the first
            // component that fits, or null when none does. A null fits accepts any component.
            return EcsComponentService.Instance.RegisterComponent<T>(0).Components.FirstOrDefault(c => fits == null || fits(c));
        }

        /// <summary>
        /// Counts exact messages only. For example, Sent("UpdateCmd") matches "[Send] UpdateCmd"
        /// and nothing longer.
        /// </summary>
        public static int Sent(string cmd) { lock (Log) return Log.Count(l => l == "[Send] " + cmd); }
    }
}
