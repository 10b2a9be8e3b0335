/*
 * Seeds Unity's random generator at kernel load and turns the framework's scene loader events into
 * game-level loading, loaded and unloaded events. It also republishes application pause as an
 * event and calls ExecPublish once per frame in LateUpdate. The most recently constructed instance
 * is exposed through a static property.
 */
using System;
using uFrame.IOC;
using uFrame.Attributes;
using uFrame.Systems;
using uFrame.ECS;
using UnityEngine;
using uFrame.Kernel;
using uFrame.Kernel.Serialization;
using UniRx;
using UnityEngine;

namespace GAME
{
    [uFrameIdentifier("cff6de6c-d6b3-4ba1-872a-deb3a5efef5a")]
    public partial class CommonSystem : CommonSystemBase
    {
        
        public override void KernelLoaded()
        {
            base.KernelLoaded();
            
            // For further information on how to use an Observable here check out the UniRx wiki (https://github.com/neuecc/UniRx)
            this.OnEvent<SceneLoaderEvent>().Subscribe(evt =>
            {
                // Loaded and Unloaded read the name from SceneRoot, while Loading uses the event's
                // own Name. Any other state is ignored.
                switch (evt.State)
                {
                    case SceneState.Loaded:
                        Debug.LogFormat("Scene {0} loaded.", evt.SceneRoot.Name);
                        this.Publish(new SceneLoadedEvent() {sceneName = evt.SceneRoot.Name});
                        break;
                    case SceneState.Unloaded:
                        Debug.LogFormat("Scene {0} unloaded.", evt.SceneRoot.Name);
                        this.Publish(new SceneUnloadedEvent() {sceneName = evt.SceneRoot.Name});
                        break;
                    case SceneState.Loading:
                        this.Publish(new SceneLoadingEvent() { sceneName = evt.Name });
                        break;
                }
            });
            // Seeding from the tick count makes the random sequence differ between runs.
            UnityEngine.Random.InitState(Environment.TickCount);
        }

        private static CommonSystem _Instance;

        private void LateUpdate()
        {
            // LateUpdate runs after every Update of the frame, so this call follows all of that
            // frame's Update work.
            this.ExecPublish();
        }

        private void OnApplicationPause(bool paused)
        {
            this.Publish(new ApplicationPauseEvent(){paused = paused});
        }

        public CommonSystem()
        {
            // Each construction overwrites the static instance, so the last one created wins.
            Instance = this;
        }

        public static CommonSystem Instance
        {
            get { return _Instance; }
            set { _Instance = value; }
        }
    }
}
