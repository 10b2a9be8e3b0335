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
        public static readonly List<string> Log = new List<string>();

        static Host()
        {
            Application.logMessageReceived += (message, trace, type) => { lock (Log) Log.Add(message); };
        }

        /// <summary>A fresh run of the example's kernel scene; scenes registers the scenes' content first.</summary>
        public static void Start(Action scenes = null, int lobbyPort = 1)
        {
            TNet.TNManager.Disconnect();
            PlayerLoop.Reset();
            PlayerPrefs.DeleteAll();
            SceneManagementService.SceneContent.Clear();
            lock (Log) Log.Clear();
            scenes?.Invoke();
            KernelScene.Build("127.0.0.1", lobbyPort);
            RunUntil(() => Loaded("LoginScene"));
        }

        /// <summary>The tip dialog, and the login and menu scenes with their buttons.</summary>
        public static void Scenes()
        {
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
            Click(UnityEngine.Object.FindObjectsOfType<NormalButton>().First(b => b.method == method));
        }

        public static string TipShown() { return Get<TipText>()?.GetComponent<UnityEngine.UI.Text>().text; }

        /// <summary>Confirms the shown tips until one containing part is shown; false when none is.</summary>
        public static bool ConfirmUntil(string part)
        {
            for (int i = 0; i < 5; i++)
            {
                if (!RunUntil(() => TipShown() != null, 2)) return false;
                if (TipShown().Contains(part)) return true;
                Press("OnNextTipButton");
            }
            return false;
        }

        public static bool Logged(string part) { lock (Log) return Log.Any(l => l != null && l.Contains(part)); }

        public static void Frames(int n = 1)
        {
            for (int i = 0; i < n; i++) PlayerLoop.RunFrame(0.02f);
        }

        /// <summary>Runs frames until the condition holds or seconds of real time have passed.</summary>
        public static bool RunUntil(Func<bool> condition, double seconds = 10)
        {
            var clock = Stopwatch.StartNew();
            while (!condition())
            {
                if (clock.Elapsed.TotalSeconds > seconds) return false;
                PlayerLoop.RunFrame(0.02f);
                System.Threading.Thread.Sleep(1);
            }
            return true;
        }

        public static void Scene(string name, Action<GameObject> content) { SceneManagementService.SceneContent[name] = content; }

        public static bool Loaded(string scene)
        {
            return uFrameKernel.Instance.GetComponent<SceneManagementService>().LoadedScenes.Any(s => s.Name == scene);
        }

        public static T Entity<T>(GameObject parent, string name = null) where T : Component
        {
            var go = new GameObject(name ?? typeof(T).Name);
            go.transform.SetParent(parent.transform);
            return go.AddComponent<T>();
        }

        /// <summary>An entity with a button and a NormalButton that calls method on the systems.</summary>
        public static NormalButton Button(GameObject parent, string method, params int[] ints)
        {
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
            Frames();
            entity.GetComponent<PointerClickDispatcher>().OnPointerClick();
            Frames();
        }

        public static T Get<T>() where T : IEcsComponent
        {
            return EcsComponentService.Instance.RegisterComponent<T>(0).Components.FirstOrDefault();
        }
    }
}
