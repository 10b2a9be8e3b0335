/*
 * Tests the app shell through Host, which starts the game, runs frames and presses buttons. The
 * tests cover start-up systems and the login scene, the tip dialog queue, the generic button
 * components, and quitting with the back key. Each test starts Host itself, either with
 * Host.Scenes or with a custom LoginScene.
 */
using System.Linq;
using GAME;
using uFrame.ECS;
using uFrame.Kernel;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The start, tips, navigation and quitting: the app shell around the game.</summary>
    public class ShellTests
    {
        [Fact]
        public void StartLoadsEverySystemAndTheLoginScene()
        {
            Host.Start();
            // Finds concrete GAME systems by reflection: EcsSystem subclasses in CmdSystem's
            // assembly, excluding names ending in Base. After start, each must expose a non-null
            // static Instance.
            var systems = typeof(CmdSystem).Assembly.GetTypes().Where(t => t.Namespace == "GAME" && typeof(EcsSystem).IsAssignableFrom(t) && !t.Name.EndsWith("Base")).ToList();
            Assert.Equal(27, systems.Count);
            Assert.All(systems, t => Assert.NotNull(t.GetProperty("Instance").GetValue(null)));
            Assert.True(Host.Loaded("LoginScene"));
            Assert.True(Host.Logged("Scene LoginScene loaded."));

            var loading = Host.Get<Loading>().GetComponent<VisibleComponent>();
            var connecting = Host.Get<Connecting>().GetComponent<VisibleComponent>();
            Assert.True(loading.visible);
            Assert.False(connecting.visible);
            // After 60 frames the loading view has been hidden and the connecting view shown.
            Host.Frames(60);
            Assert.False(loading.visible);
            Assert.True(connecting.visible);
        }

        [Fact]
        public void TipsQueueOnceRunTheirActionAndClose()
        {
            Host.Start(Host.Scenes);
            // Host.Scenes starts with a tip already shown, so the first OnNextTipButton press
            // closes it and reveals A.
            Assert.Contains("首次进入游戏", Host.TipShown());
            int confirmed = 0;
            TipDlg.ShowTip("A", () => confirmed++);
            // A second ShowTip with the same text is dropped. Only the first action runs, so
            // confirmed ends at 1, not 11.
            TipDlg.ShowTip("A", () => confirmed += 10);
            Host.Press("OnNextTipButton");
            Assert.Equal(1, PlayerPrefs.GetInt("show_tip"));
            Assert.Equal("A", Host.TipShown());
            Host.Press("OnNextTipButton");
            Assert.Equal(1, confirmed);
            Host.Frames(2);
            Assert.False(Host.Loaded("TipDlg"));

            // B is shown and C is queued. OnCloseTipButton unloads the dialog without running B's
            // action or showing C, so confirmed stays 1.
            TipDlg.ShowTip("B", () => confirmed = -1);
            Host.Frames(3);
            TipDlg.ShowTip("C");
            Host.Press("OnCloseTipButton");
            Assert.False(Host.Loaded("TipDlg"));
            TipDlg.ShowTip("D");
            Host.Frames(3);
            Assert.Equal("D", Host.TipShown());
            Assert.Equal(1, confirmed);
        }

        [Fact]
        public void ButtonsSwitchScenesObjectsTabsAndClickOnce()
        {
            GameObject hide = null, show = null;
            NormalTab[] tabs = null;
            Host.Start(() => Host.Scene("LoginScene", root =>
            {
                var switcher = Host.Entity<SwitchSceneButton>(root);
                switcher.closeScenes.Add("LoginScene");
                switcher.openScenes.Add("MenuScene");
                switcher.gameObject.AddComponent<PointerClickDispatcher>();
                var objects = Host.Entity<SwitchObjectButton>(root);
                hide = new GameObject("hide");
                show = new GameObject("show");
                show.SetActive(false);
                objects.hideObjects.Add(hide);
                objects.showObjects.Add(show);
                objects.gameObject.AddComponent<PointerClickDispatcher>();
                var once = Host.Entity<ClickOnceButton>(root);
                once.gameObject.AddComponent<UnityEngine.UI.Button>();
                once.gameObject.AddComponent<PointerClickDispatcher>();
                once.gameObject.AddComponent<EnableDispatcher>();
                var panes = Enumerable.Range(0, 6).Select(i => new GameObject("pane" + i)).ToArray();
                tabs = Enumerable.Range(0, 2).Select(i =>
                {
                    var tab = Host.Entity<NormalTab>(root);
                    tab.index = i;
                    tab.selected.Add(panes[0]); tab.selected.Add(panes[1]);
                    tab.unselected.Add(panes[2]); tab.unselected.Add(panes[3]);
                    tab.area.Add(panes[4]); tab.area.Add(panes[5]);
                    tab.gameObject.AddComponent<PointerClickDispatcher>();
                    return tab;
                }).ToArray();
            }));

            Host.Click(Host.Get<SwitchObjectButton>());
            Assert.False(hide.activeSelf);
            Assert.True(show.activeSelf);

            var once = Host.Get<ClickOnceButton>();
            var button = once.GetComponent<UnityEngine.UI.Button>();
            Host.Click(once);
            Assert.False(button.interactable);
            // Deactivating and reactivating the object makes the button interactable again.
            once.gameObject.SetActive(false);
            once.gameObject.SetActive(true);
            Assert.True(button.interactable);

            Host.Click(tabs[1]);
            // Each tab's lists hold the same shared panes, so only the clicked tab's index decides
            // which pane of each pair is active. Index 1 leaves pane1 and pane2 active.
            Assert.Equal(1, DlgSystem.Instance.defaultIndex);
            Assert.Equal(new[] { false, true }, tabs[1].selected.Select(p => p.activeSelf));
            Assert.Equal(new[] { true, false }, tabs[1].unselected.Select(p => p.activeSelf));

            var visible = new GameObject("visible").AddComponent<VisibleComponent>();
            visible.objects.Add(hide);
            Host.Frames();
            // Setting visible activates the listed objects, including hide, which the earlier
            // click had deactivated.
            visible.visible = true;
            Assert.True(hide.activeSelf);

            Host.Click(Host.Get<SwitchSceneButton>());
            Host.Frames(2);
            Assert.False(Host.Loaded("LoginScene"));
            Assert.True(Host.Loaded("MenuScene"));

            // The SceneLoader loads its scene while it exists and unloads it once destroyed.
            var loader = new GameObject("loader").AddComponent<SceneLoader>();
            loader.sceneName = "EarnDlg";
            Host.Frames(2);
            Assert.True(Host.Loaded("EarnDlg"));
            Object.Destroy(loader.gameObject);
            Host.Frames(2);
            Assert.False(Host.Loaded("EarnDlg"));
        }

        [Fact]
        public void TheBackKeyQuitsOnceConfirmed()
        {
            Host.Start(Host.Scenes);
            Host.Press("OnNextTipButton");
            // Escape asks for confirmation with a tip instead of quitting at once.
            Input.PressKey(KeyCode.Escape);
            Host.Frames(3);
            Assert.Equal("你确定要退出游戏吗？", Host.TipShown());
            Assert.True(Application.isPlaying);
            Host.Press("OnNextTipButton");
            // Confirming the tip stops the application.
            Assert.False(Application.isPlaying);
            PlayerLoop.Run();
        }
    }
}
