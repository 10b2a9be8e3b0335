/*
 * Routes game events to per-component handlers for a back-to-back game mode. Setup registers nine
 * component types with the component system and keeps the returned managers. It then subscribes
 * one filter per event stream. Broadcast events, such as game start, game over, pause, disconnect,
 * swap, scene loaded, progress, match and bomb, are fanned out to every enabled BackToBack or
 * FightPet component. EnableDispatcher events are matched by entity id to a single ProgressSync or
 * EndGameTip component. Each filter ends in an empty virtual handler, so the behaviour belongs to
 * the subclass that the loader adds.
 */
namespace GAME
{
    using UniRx;
    using uFrame.ECS;
    using uFrame.Kernel;
    using uFrame.Unity;
    using System;
    using System.Linq;
    using UnityEngine;
    using uFrame;
    using uFrame.Attributes;
    using uFrame.Serialization;
    
    
    /// <summary>
    /// Holds the component managers and the event plumbing. It does no game logic itself: every
    /// handler is an empty virtual method for a subclass to override, and every filter decides
    /// which components a handler sees.
    /// </summary>
    public class BackToBackSystemBase : uFrame.ECS.EcsSystem
    {
        
        /// <summary>
        /// Backing fields for the managers. They stay null until Setup assigns them, so Setup must
        /// run before any filter fires, because the filters read these managers on every event.
        /// </summary>
        private uFrame.ECS.IEcsComponentManagerOf<TargetJam> _TargetJamManager;
        
        private uFrame.ECS.IEcsComponentManagerOf<FightPet> _FightPetManager;
        
        private uFrame.ECS.IEcsComponentManagerOf<FaceToFace> _FaceToFaceManager;
        
        private uFrame.ECS.IEcsComponentManagerOf<BackToBack> _BackToBackManager;
        
        private uFrame.ECS.IEcsComponentManagerOf<EndGameTip> _EndGameTipManager;
        
        private uFrame.ECS.IEcsComponentManagerOf<BeginningCountdown> _BeginningCountdownManager;
        
        private uFrame.ECS.IEcsComponentManagerOf<ProgressSync> _ProgressSyncManager;
        
        private uFrame.ECS.IEcsComponentManagerOf<MultipleComponent> _MultipleComponentManager;
        
        private uFrame.ECS.IEcsComponentManagerOf<TimeSync> _TimeSyncManager;
        
        /// <summary>
        /// The setter lets a caller swap the manager after Setup. Filters read the property on each
        /// event, so a replacement takes effect from the next event on.
        /// </summary>
        public uFrame.ECS.IEcsComponentManagerOf<TargetJam> TargetJamManager
        {
            get
            {
                return this._TargetJamManager;
            }
            set
            {
                this._TargetJamManager = value;
            }
        }
        
        public uFrame.ECS.IEcsComponentManagerOf<FightPet> FightPetManager
        {
            get
            {
                return this._FightPetManager;
            }
            set
            {
                this._FightPetManager = value;
            }
        }
        
        public uFrame.ECS.IEcsComponentManagerOf<FaceToFace> FaceToFaceManager
        {
            get
            {
                return this._FaceToFaceManager;
            }
            set
            {
                this._FaceToFaceManager = value;
            }
        }
        
        public uFrame.ECS.IEcsComponentManagerOf<BackToBack> BackToBackManager
        {
            get
            {
                return this._BackToBackManager;
            }
            set
            {
                this._BackToBackManager = value;
            }
        }
        
        public uFrame.ECS.IEcsComponentManagerOf<EndGameTip> EndGameTipManager
        {
            get
            {
                return this._EndGameTipManager;
            }
            set
            {
                this._EndGameTipManager = value;
            }
        }
        
        public uFrame.ECS.IEcsComponentManagerOf<BeginningCountdown> BeginningCountdownManager
        {
            get
            {
                return this._BeginningCountdownManager;
            }
            set
            {
                this._BeginningCountdownManager = value;
            }
        }
        
        public uFrame.ECS.IEcsComponentManagerOf<ProgressSync> ProgressSyncManager
        {
            get
            {
                return this._ProgressSyncManager;
            }
            set
            {
                this._ProgressSyncManager = value;
            }
        }
        
        public uFrame.ECS.IEcsComponentManagerOf<MultipleComponent> MultipleComponentManager
        {
            get
            {
                return this._MultipleComponentManager;
            }
            set
            {
                this._MultipleComponentManager = value;
            }
        }
        
        public uFrame.ECS.IEcsComponentManagerOf<TimeSync> TimeSyncManager
        {
            get
            {
                return this._TimeSyncManager;
            }
            set
            {
                this._TimeSyncManager = value;
            }
        }
        
        /// <summary>
        /// Registration runs before the event subscriptions, so the managers the filters read are
        /// already in place when the first event can arrive.
        /// </summary>
        public override void Setup()
        {
            base.Setup();
            // RegisterComponent returns the manager for the given component type. The integer
            // argument is passed through as given.
            this.TargetJamManager = base.ComponentSystem.RegisterComponent<TargetJam>(58);
            // Only the FightPet, BackToBack, ProgressSync and EndGameTip managers are read by
            // filters in this class. The other five are registered here and exposed through
            // properties for use elsewhere.
            this.FightPetManager = base.ComponentSystem.RegisterComponent<FightPet>(65);
            this.FaceToFaceManager = base.ComponentSystem.RegisterComponent<FaceToFace>(18);
            this.BackToBackManager = base.ComponentSystem.RegisterComponent<BackToBack>(23);
            this.EndGameTipManager = base.ComponentSystem.RegisterComponent<EndGameTip>(57);
            this.BeginningCountdownManager = base.ComponentSystem.RegisterComponent<BeginningCountdown>(55);
            this.ProgressSyncManager = base.ComponentSystem.RegisterComponent<ProgressSync>(44);
            this.MultipleComponentManager = base.ComponentSystem.RegisterComponent<MultipleComponent>(60);
            this.TimeSyncManager = base.ComponentSystem.RegisterComponent<TimeSync>(53);
            // DisposeWith(this) ties each subscription to this system's lifetime, so disposing the
            // system stops every filter below.
            this.OnEvent<NetworkDisconnectEvent>().Subscribe(p1 => { this.BackToBackSystemBackToBackNetworkDisconnectEventFilter(p1); }).DisposeWith(this);
            this.OnEvent<GameOverEvent>().Subscribe(p2 => { this.BackToBackSystemBackToBackGameOverEventFilter(p2); }).DisposeWith(this);
            this.OnEvent<ApplicationPauseEvent>().Subscribe(p3 => { this.BackToBackSystemBackToBackApplicationPauseEventFilter(p3); }).DisposeWith(this);
            // ProgressEvent, GameStartEvent (second subscription), MatchSolutionEvent and
            // BombEvent go to FightPet components. The other broadcast events go to BackToBack
            // components.
            this.OnEvent<ProgressEvent>().Subscribe(p4 => { this.BackToBackSystemFightPetProgressEventFilter(p4); }).DisposeWith(this);
            // GameStartEvent has two subscriptions, this one for BackToBack components and a later
            // one for FightPet components. One start event therefore reaches both handler sets.
            this.OnEvent<GameStartEvent>().Subscribe(p8 => { this.BackToBackSystemBackToBackGameStartEventFilter(p8); }).DisposeWith(this);
            // EnableDispatcher also has two subscriptions. Each enable event is checked against
            // both the ProgressSync and the EndGameTip manager, so an entity carrying both
            // components gets both handlers.
            this.OnEvent<EnableDispatcher>().Subscribe(p9 => { this.BackToBackSystemProgressSyncOnEnableFilter(p9); }).DisposeWith(this);
            this.OnEvent<EnableDispatcher>().Subscribe(p10 => { this.BackToBackSystemEndGameTipOnEnableFilter(p10); }).DisposeWith(this);
            this.OnEvent<GameStartEvent>().Subscribe(p13 => { this.BackToBackSystemFightPetGameStartEventFilter(p13); }).DisposeWith(this);
            this.OnEvent<SwapChipEvent>().Subscribe(p11 => { this.BackToBackSystemBackToBackSwapChipEventFilter(p11); }).DisposeWith(this);
            this.OnEvent<SceneLoadedEvent>().Subscribe(p12 => { this.BackToBackSystemBackToBackSceneLoadedEventFilter(p12); }).DisposeWith(this);
            this.OnEvent<MatchSolutionEvent>().Subscribe(p14 => { this.BackToBackSystemFightPetMatchSolutionEventFilter(p14); }).DisposeWith(this);
            this.OnEvent<BombEvent>().Subscribe(p15 => { this.BackToBackSystemFightPetBombEventFilter(p15); }).DisposeWith(this);
        }
        
        /// <summary>
        /// Empty by default. It is called once per enabled BackToBack component for each
        /// NetworkDisconnectEvent.
        /// </summary>
        protected virtual void BackToBackSystemBackToBackNetworkDisconnectEventHandler(NetworkDisconnectEvent data, BackToBack group)
        {
        }
        
        /// <summary>
        /// Every filter of this list-scanning shape walks the manager's whole component list rather
        /// than looking up an entity, because the event is a broadcast with no target entity.
        /// </summary>
        protected void BackToBackSystemBackToBackNetworkDisconnectEventFilter(NetworkDisconnectEvent data)
        {
            var components = this.BackToBackManager.Components;
            // Count is read again on every pass. If a handler changes the list during the loop,
            // that change affects which components are visited.
            for (int i = 0; (i < components.Count); i = (i + 1))
            {
                // Disabled components are skipped. For example, with three BackToBack components
                // where only the second is disabled, the handler runs twice, for the first and the
                // third, in list order.
                if (components[i].Enabled)
                {
                    this.BackToBackSystemBackToBackNetworkDisconnectEventHandler(data, components[i]);
                }
            }
        }
        
        /// <summary>
        /// Called once per enabled BackToBack component for each GameOverEvent.
        /// </summary>
        protected virtual void BackToBackSystemBackToBackGameOverEventHandler(GameOverEvent data, BackToBack group)
        {
        }
        
        /// <summary>
        /// Same scan as the disconnect filter, over the BackToBack list.
        /// </summary>
        protected void BackToBackSystemBackToBackGameOverEventFilter(GameOverEvent data)
        {
            var components = this.BackToBackManager.Components;
            for (int i = 0; (i < components.Count); i = (i + 1))
            {
                if (components[i].Enabled)
                {
                    this.BackToBackSystemBackToBackGameOverEventHandler(data, components[i]);
                }
            }
        }
        
        /// <summary>
        /// Called once per enabled BackToBack component for each ApplicationPauseEvent.
        /// </summary>
        protected virtual void BackToBackSystemBackToBackApplicationPauseEventHandler(ApplicationPauseEvent data, BackToBack group)
        {
        }
        
        protected void BackToBackSystemBackToBackApplicationPauseEventFilter(ApplicationPauseEvent data)
        {
            var components = this.BackToBackManager.Components;
            for (int i = 0; (i < components.Count); i = (i + 1))
            {
                if (components[i].Enabled)
                {
                    this.BackToBackSystemBackToBackApplicationPauseEventHandler(data, components[i]);
                }
            }
        }
        
        /// <summary>
        /// Receives each enabled FightPet component for every ProgressEvent.
        /// </summary>
        protected virtual void BackToBackSystemFightPetProgressEventHandler(ProgressEvent data, FightPet group)
        {
        }
        
        /// <summary>
        /// Scans the FightPet list instead of the BackToBack list. An empty list means the handler
        /// is never called.
        /// </summary>
        protected void BackToBackSystemFightPetProgressEventFilter(ProgressEvent data)
        {
            var components = this.FightPetManager.Components;
            for (int i = 0; (i < components.Count); i = (i + 1))
            {
                if (components[i].Enabled)
                {
                    this.BackToBackSystemFightPetProgressEventHandler(data, components[i]);
                }
            }
        }
        
        /// <summary>
        /// Runs for BackToBack components on game start, before the FightPet start handler's
        /// subscription is reached.
        /// </summary>
        protected virtual void BackToBackSystemBackToBackGameStartEventHandler(GameStartEvent data, BackToBack group)
        {
        }
        
        protected void BackToBackSystemBackToBackGameStartEventFilter(GameStartEvent data)
        {
            var components = this.BackToBackManager.Components;
            for (int i = 0; (i < components.Count); i = (i + 1))
            {
                if (components[i].Enabled)
                {
                    this.BackToBackSystemBackToBackGameStartEventHandler(data, components[i]);
                }
            }
        }
        
        /// <summary>
        /// Called only for the entity that raised the enable event, and only if that entity has an
        /// enabled ProgressSync.
        /// </summary>
        protected virtual void BackToBackSystemProgressSyncOnEnableHandler(EnableDispatcher data, ProgressSync source)
        {
        }
        
        /// <summary>
        /// Targeted rather than broadcast: the event's EntityId selects at most one component.
        /// </summary>
        protected void BackToBackSystemProgressSyncOnEnableFilter(EnableDispatcher data)
        {
            ProgressSync source;
            // The manager indexer looks up by entity id. A null result means the entity has no
            // ProgressSync.
            source = this.ProgressSyncManager[data.EntityId];
            // Entities without a ProgressSync are ignored, since the same enable events also serve
            // other component types.
            if ((source == null))
            {
                return;
            }
            // A present but disabled component is also skipped, matching the Enabled rule of the
            // list-scanning filters.
            if ((source.Enabled == false))
            {
                return;
            }
            this.BackToBackSystemProgressSyncOnEnableHandler(data, source);
        }
        
        /// <summary>
        /// Called only when the enabled entity has an enabled EndGameTip.
        /// </summary>
        protected virtual void BackToBackSystemEndGameTipOnEnableHandler(EnableDispatcher data, EndGameTip source)
        {
        }
        
        /// <summary>
        /// Same lookup-and-guard sequence as the ProgressSync filter, against the EndGameTip
        /// manager.
        /// </summary>
        protected void BackToBackSystemEndGameTipOnEnableFilter(EnableDispatcher data)
        {
            EndGameTip source;
            source = this.EndGameTipManager[data.EntityId];
            if ((source == null))
            {
                return;
            }
            if ((source.Enabled == false))
            {
                return;
            }
            this.BackToBackSystemEndGameTipOnEnableHandler(data, source);
        }
        
        /// <summary>
        /// FightPet counterpart of the BackToBack game-start handler, called once per enabled
        /// FightPet.
        /// </summary>
        protected virtual void BackToBackSystemFightPetGameStartEventHandler(GameStartEvent data, FightPet group)
        {
        }
        
        protected void BackToBackSystemFightPetGameStartEventFilter(GameStartEvent data)
        {
            var components = this.FightPetManager.Components;
            for (int i = 0; (i < components.Count); i = (i + 1))
            {
                if (components[i].Enabled)
                {
                    this.BackToBackSystemFightPetGameStartEventHandler(data, components[i]);
                }
            }
        }
        
        /// <summary>
        /// Called once per enabled BackToBack component for each SwapChipEvent.
        /// </summary>
        protected virtual void BackToBackSystemBackToBackSwapChipEventHandler(SwapChipEvent data, BackToBack group)
        {
        }
        
        protected void BackToBackSystemBackToBackSwapChipEventFilter(SwapChipEvent data)
        {
            var components = this.BackToBackManager.Components;
            for (int i = 0; (i < components.Count); i = (i + 1))
            {
                if (components[i].Enabled)
                {
                    this.BackToBackSystemBackToBackSwapChipEventHandler(data, components[i]);
                }
            }
        }
        
        /// <summary>
        /// Called once per enabled BackToBack component for each SceneLoadedEvent.
        /// </summary>
        protected virtual void BackToBackSystemBackToBackSceneLoadedEventHandler(SceneLoadedEvent data, BackToBack group)
        {
        }
        
        protected void BackToBackSystemBackToBackSceneLoadedEventFilter(SceneLoadedEvent data)
        {
            var components = this.BackToBackManager.Components;
            for (int i = 0; (i < components.Count); i = (i + 1))
            {
                if (components[i].Enabled)
                {
                    this.BackToBackSystemBackToBackSceneLoadedEventHandler(data, components[i]);
                }
            }
        }
        
        /// <summary>
        /// Called once per enabled FightPet component for each MatchSolutionEvent.
        /// </summary>
        protected virtual void BackToBackSystemFightPetMatchSolutionEventHandler(MatchSolutionEvent data, FightPet group)
        {
        }
        
        protected void BackToBackSystemFightPetMatchSolutionEventFilter(MatchSolutionEvent data)
        {
            var components = this.FightPetManager.Components;
            for (int i = 0; (i < components.Count); i = (i + 1))
            {
                if (components[i].Enabled)
                {
                    this.BackToBackSystemFightPetMatchSolutionEventHandler(data, components[i]);
                }
            }
        }
        
        /// <summary>
        /// Called once per enabled FightPet component for each BombEvent.
        /// </summary>
        protected virtual void BackToBackSystemFightPetBombEventHandler(BombEvent data, FightPet group)
        {
        }
        
        /// <summary>
        /// Same scan as the other FightPet filters. Each bomb event visits the whole FightPet list.
        /// </summary>
        protected void BackToBackSystemFightPetBombEventFilter(BombEvent data)
        {
            var components = this.FightPetManager.Components;
            for (int i = 0; (i < components.Count); i = (i + 1))
            {
                if (components[i].Enabled)
                {
                    this.BackToBackSystemFightPetBombEventHandler(data, components[i]);
                }
            }
        }
    }
    
    /// <summary>
    /// This object was automatically generated and should not be modified.
    /// </summary>
    [uFrame.Attributes.uFrameIdentifier("5e5a9370-b579-4c3a-8db2-134bad5d4846")]
    public class BackToBackSystemLoader : uFrame.Kernel.SystemLoader
    {
        
        public override void Load()
        {
            // Adds BackToBackSystem, not this base class, so the overridden handlers are the ones
            // that run.
            this.AddSystem<BackToBackSystem>();
        }
    }
}
