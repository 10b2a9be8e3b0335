/*
 * Registers the same set of component managers as the other dialog base and wires five event
 * streams plus one property-change stream to overridable handlers. IntroductionDlgLoader adds the
 * GAME.IntroductionDlg system, and IntroductionDlgBase.Setup fills the managers before it
 * subscribes. Each component-bound event goes through a filter that resolves the entity's
 * component through a manager, drops the event if the component is missing or disabled, and then
 * calls an empty virtual handler. SceneLoadedEvent is the exception: its filter forwards every
 * event without a lookup. Subscriptions are tied to the system's lifetime, and the filters depend
 * on TestFieldManager, TestMixButtonManager and BombSelectorManager being assigned first.
 */
using UnityEngine;
using System;
#region Namespaces

using UniRx;
using uFrame.Kernel;
using uFrame.Attributes;
using uFrame.IOC;
using uFrame.ECS;
using uFrame.Multiplayer;

#endregion

namespace GAME
{
    /// <summary>
    /// Loader marked with a fixed GUID identifier; its only job is to add the IntroductionDlg
    /// system.
    /// </summary>
    [uFrameIdentifier("aef9cda7-e074-470a-a052-ed3bde83bcc4")]
    public class IntroductionDlgLoader : SystemLoader
    {
        /// <summary>
        /// Adds GAME.IntroductionDlg by type when the framework loads this loader.
        /// </summary>
        public override void Load()
        {
            this.AddSystem<global::GAME.IntroductionDlg>();
        }
    }

    /// <summary>
    /// Base for the IntroductionDlg system. It stores component managers, filters events by
    /// component presence and Enabled state, and leaves the behaviour to overrides of the empty
    /// handlers.
    /// </summary>
    public class IntroductionDlgBase : EcsSystem
    {
        /// <summary>
        /// All manager fields stay null until Setup assigns them, and each is reached through a
        /// matching get/set property.
        /// </summary>
        private global::uFrame.ECS.IEcsComponentManagerOf<YYYCoinLabel> _YYYCoinLabelManager;
        private global::uFrame.ECS.IEcsComponentManagerOf<ContinuousDays> _ContinuousDaysManager;
        /// <summary>
        /// Filled by the group registration in Setup instead of a plain component registration.
        /// </summary>
        private global::uFrame.ECS.IEcsComponentManagerOf<PayYYYButton> _PayYYYButtonManager;
        private global::uFrame.ECS.IEcsComponentManagerOf<WeightShow> _WeightShowManager;
        private global::uFrame.ECS.IEcsComponentManagerOf<TipText> _TipTextManager;
        private global::uFrame.ECS.IEcsComponentManagerOf<LeftTimes> _LeftTimesManager;
        /// <summary>
        /// Read by both TestField filters, the enable one and the disable one.
        /// </summary>
        private global::uFrame.ECS.IEcsComponentManagerOf<TestField> _TestFieldManager;
        private global::uFrame.ECS.IEcsComponentManagerOf<BuyButton> _BuyButtonManager;
        private global::uFrame.ECS.IEcsComponentManagerOf<FightPetIcon> _FightPetIconManager;
        private global::uFrame.ECS.IEcsComponentManagerOf<RankCell> _RankCellManager;
        private global::uFrame.ECS.IEcsComponentManagerOf<ClickOnceButton> _ClickOnceButtonManager;
        private global::uFrame.ECS.IEcsComponentManagerOf<Tree> _TreeManager;
        private global::uFrame.ECS.IEcsComponentManagerOf<PetInfo> _PetInfoManager;
        private global::uFrame.ECS.IEcsComponentManagerOf<FightPetInfo> _FightPetInfoManager;
        private global::uFrame.ECS.IEcsComponentManagerOf<BombSelector> _BombSelectorManager;
        /// <summary>
        /// Not read by any filter in this class. It is registered only so that the full component
        /// set matches the other dialog system.
        /// </summary>
        private global::uFrame.ECS.IEcsComponentManagerOf<PopupInfoPanel> _PopupInfoPanelManager;
        private global::uFrame.ECS.IEcsComponentManagerOf<VideoAdButton> _VideoAdButtonManager;
        private global::uFrame.ECS.IEcsComponentManagerOf<GetRewardButton> _GetRewardButtonManager;
        private global::uFrame.ECS.IEcsComponentManagerOf<NormalTab> _NormalTabManager;
        private global::uFrame.ECS.IEcsComponentManagerOf<VipTip> _VipTipManager;
        /// <summary>
        /// Read by the pointer-click filter for TestMixButton.
        /// </summary>
        private global::uFrame.ECS.IEcsComponentManagerOf<TestMixButton> _TestMixButtonManager;
        private global::uFrame.ECS.IEcsComponentManagerOf<BuyPetButton> _BuyPetButtonManager;
        private global::uFrame.ECS.IEcsComponentManagerOf<NormalButton> _NormalButtonManager;
        private global::uFrame.ECS.IEcsComponentManagerOf<FeedPetButton> _FeedPetButtonManager;
        private global::uFrame.ECS.IEcsComponentManagerOf<RewardShow> _RewardShowManager;
        private global::uFrame.ECS.IEcsComponentManagerOf<PayYYYButtonComponent> _PayYYYButtonComponentManager;

        
        /// <summary>
        /// The manager properties are plain accessors with no validation; replacing one after Setup
        /// changes what the filters resolve.
        /// </summary>
        public global::uFrame.ECS.IEcsComponentManagerOf<YYYCoinLabel> YYYCoinLabelManager
        {
            get
            {
                return _YYYCoinLabelManager;
            }
            set
            {
                _YYYCoinLabelManager = value;
            }
        }

        
        public global::uFrame.ECS.IEcsComponentManagerOf<ContinuousDays> ContinuousDaysManager
        {
            get
            {
                return _ContinuousDaysManager;
            }
            set
            {
                _ContinuousDaysManager = value;
            }
        }

        
        public global::uFrame.ECS.IEcsComponentManagerOf<PayYYYButton> PayYYYButtonManager
        {
            get
            {
                return _PayYYYButtonManager;
            }
            set
            {
                _PayYYYButtonManager = value;
            }
        }

        
        public global::uFrame.ECS.IEcsComponentManagerOf<WeightShow> WeightShowManager
        {
            get
            {
                return _WeightShowManager;
            }
            set
            {
                _WeightShowManager = value;
            }
        }

        
        public global::uFrame.ECS.IEcsComponentManagerOf<TipText> TipTextManager
        {
            get
            {
                return _TipTextManager;
            }
            set
            {
                _TipTextManager = value;
            }
        }

        
        public global::uFrame.ECS.IEcsComponentManagerOf<LeftTimes> LeftTimesManager
        {
            get
            {
                return _LeftTimesManager;
            }
            set
            {
                _LeftTimesManager = value;
            }
        }

        
        public global::uFrame.ECS.IEcsComponentManagerOf<TestField> TestFieldManager
        {
            get
            {
                return _TestFieldManager;
            }
            set
            {
                _TestFieldManager = value;
            }
        }

        
        public global::uFrame.ECS.IEcsComponentManagerOf<BuyButton> BuyButtonManager
        {
            get
            {
                return _BuyButtonManager;
            }
            set
            {
                _BuyButtonManager = value;
            }
        }

        
        public global::uFrame.ECS.IEcsComponentManagerOf<FightPetIcon> FightPetIconManager
        {
            get
            {
                return _FightPetIconManager;
            }
            set
            {
                _FightPetIconManager = value;
            }
        }

        
        public global::uFrame.ECS.IEcsComponentManagerOf<RankCell> RankCellManager
        {
            get
            {
                return _RankCellManager;
            }
            set
            {
                _RankCellManager = value;
            }
        }

        
        public global::uFrame.ECS.IEcsComponentManagerOf<ClickOnceButton> ClickOnceButtonManager
        {
            get
            {
                return _ClickOnceButtonManager;
            }
            set
            {
                _ClickOnceButtonManager = value;
            }
        }

        
        public global::uFrame.ECS.IEcsComponentManagerOf<Tree> TreeManager
        {
            get
            {
                return _TreeManager;
            }
            set
            {
                _TreeManager = value;
            }
        }

        
        public global::uFrame.ECS.IEcsComponentManagerOf<PetInfo> PetInfoManager
        {
            get
            {
                return _PetInfoManager;
            }
            set
            {
                _PetInfoManager = value;
            }
        }

        
        public global::uFrame.ECS.IEcsComponentManagerOf<FightPetInfo> FightPetInfoManager
        {
            get
            {
                return _FightPetInfoManager;
            }
            set
            {
                _FightPetInfoManager = value;
            }
        }

        
        public global::uFrame.ECS.IEcsComponentManagerOf<BombSelector> BombSelectorManager
        {
            get
            {
                return _BombSelectorManager;
            }
            set
            {
                _BombSelectorManager = value;
            }
        }

        
        /// <summary>
        /// PopupInfoPanelManager is exposed but not used by any event routing in this class.
        /// </summary>
        public global::uFrame.ECS.IEcsComponentManagerOf<PopupInfoPanel> PopupInfoPanelManager
        {
            get
            {
                return _PopupInfoPanelManager;
            }
            set
            {
                _PopupInfoPanelManager = value;
            }
        }

        
        public global::uFrame.ECS.IEcsComponentManagerOf<VideoAdButton> VideoAdButtonManager
        {
            get
            {
                return _VideoAdButtonManager;
            }
            set
            {
                _VideoAdButtonManager = value;
            }
        }

        
        public global::uFrame.ECS.IEcsComponentManagerOf<GetRewardButton> GetRewardButtonManager
        {
            get
            {
                return _GetRewardButtonManager;
            }
            set
            {
                _GetRewardButtonManager = value;
            }
        }

        
        public global::uFrame.ECS.IEcsComponentManagerOf<NormalTab> NormalTabManager
        {
            get
            {
                return _NormalTabManager;
            }
            set
            {
                _NormalTabManager = value;
            }
        }

        
        public global::uFrame.ECS.IEcsComponentManagerOf<VipTip> VipTipManager
        {
            get
            {
                return _VipTipManager;
            }
            set
            {
                _VipTipManager = value;
            }
        }

        
        public global::uFrame.ECS.IEcsComponentManagerOf<TestMixButton> TestMixButtonManager
        {
            get
            {
                return _TestMixButtonManager;
            }
            set
            {
                _TestMixButtonManager = value;
            }
        }

        
        public global::uFrame.ECS.IEcsComponentManagerOf<BuyPetButton> BuyPetButtonManager
        {
            get
            {
                return _BuyPetButtonManager;
            }
            set
            {
                _BuyPetButtonManager = value;
            }
        }

        
        public global::uFrame.ECS.IEcsComponentManagerOf<NormalButton> NormalButtonManager
        {
            get
            {
                return _NormalButtonManager;
            }
            set
            {
                _NormalButtonManager = value;
            }
        }

        
        public global::uFrame.ECS.IEcsComponentManagerOf<FeedPetButton> FeedPetButtonManager
        {
            get
            {
                return _FeedPetButtonManager;
            }
            set
            {
                _FeedPetButtonManager = value;
            }
        }

        
        public global::uFrame.ECS.IEcsComponentManagerOf<RewardShow> RewardShowManager
        {
            get
            {
                return _RewardShowManager;
            }
            set
            {
                _RewardShowManager = value;
            }
        }

        
        public global::uFrame.ECS.IEcsComponentManagerOf<PayYYYButtonComponent> PayYYYButtonComponentManager
        {
            get
            {
                return _PayYYYButtonComponentManager;
            }
            set
            {
                _PayYYYButtonComponentManager = value;
            }
        }

        /// <summary>
        /// Registration must come before the event wiring. Every filter except the SceneLoadedEvent
        /// one indexes a manager, and an unassigned manager would be null at that point.
        /// </summary>
        public override void Setup()
        {
            // Runs the base EcsSystem setup before this.ComponentSystem is used.
            base.Setup();

            // Register all components 
            YYYCoinLabelManager = this.ComponentSystem.RegisterComponent<YYYCoinLabel>(28);
            ContinuousDaysManager = this.ComponentSystem.RegisterComponent<ContinuousDays>(41);
            // The only group registration: PayYYYButtonGroup paired with PayYYYButton, with
            // argument 0.
            PayYYYButtonManager = this.ComponentSystem.RegisterGroup<global::PayYYYButtonGroup, PayYYYButton>(0);
            WeightShowManager = this.ComponentSystem.RegisterComponent<WeightShow>(41);
            TipTextManager = this.ComponentSystem.RegisterComponent<TipText>(26);
            LeftTimesManager = this.ComponentSystem.RegisterComponent<LeftTimes>(42);
            TestFieldManager = this.ComponentSystem.RegisterComponent<TestField>(64);
            BuyButtonManager = this.ComponentSystem.RegisterComponent<BuyButton>(36);
            FightPetIconManager = this.ComponentSystem.RegisterComponent<FightPetIcon>(66);
            RankCellManager = this.ComponentSystem.RegisterComponent<RankCell>(54);
            ClickOnceButtonManager = this.ComponentSystem.RegisterComponent<ClickOnceButton>(49);
            TreeManager = this.ComponentSystem.RegisterComponent<Tree>(40);
            PetInfoManager = this.ComponentSystem.RegisterComponent<PetInfo>(37);
            FightPetInfoManager = this.ComponentSystem.RegisterComponent<FightPetInfo>(40);
            BombSelectorManager = this.ComponentSystem.RegisterComponent<BombSelector>(62);
            // The type-to-number pairs in this list match InfoDlgBase.Setup one for one, so a
            // change in one list leaves the two systems registering differently.
            PopupInfoPanelManager = this.ComponentSystem.RegisterComponent<PopupInfoPanel>(42);
            VideoAdButtonManager = this.ComponentSystem.RegisterComponent<VideoAdButton>(67);
            GetRewardButtonManager = this.ComponentSystem.RegisterComponent<GetRewardButton>(30);
            NormalTabManager = this.ComponentSystem.RegisterComponent<NormalTab>(61);
            VipTipManager = this.ComponentSystem.RegisterComponent<VipTip>(57);
            TestMixButtonManager = this.ComponentSystem.RegisterComponent<TestMixButton>(63);
            BuyPetButtonManager = this.ComponentSystem.RegisterComponent<BuyPetButton>(38);
            NormalButtonManager = this.ComponentSystem.RegisterComponent<NormalButton>(11);
            FeedPetButtonManager = this.ComponentSystem.RegisterComponent<FeedPetButton>(39);
            RewardShowManager = this.ComponentSystem.RegisterComponent<RewardShow>(43);
            PayYYYButtonComponentManager = this.ComponentSystem.RegisterComponent<PayYYYButtonComponent>(33);

            // Register all events & commands
            this.PropertyChangedEvent<BombSelector, global::System.Boolean>(Group => Group.selectedObservable, IntroductionDlgBombSelectorSelectedChangedFilter, source => source.selected, true);
            // Before this line, a property-change subscription watches each BombSelector's
            // selectedObservable and reads source.selected; changes go to the selected-changed
            // filter. This line routes DisableDispatcher events to the TestField disable filter,
            // and DisposeWith(this) ends the subscription together with the system.
            this.OnEvent<global::DisableDispatcher>().Subscribe(_=>IntroductionDlgTestFieldOnDisableFilter(_)).DisposeWith(this);
            // Pointer clicks are subscribed twice, once for TestMixButton and once on the next
            // line for BombSelector. Each click event reaches both filters, and an entity carrying
            // both components would reach both handlers.
            this.OnEvent<global::uFrame.ECS.PointerClickDispatcher>().Subscribe(_=>IntroductionDlgTestMixButtonPointerClickFilter(_)).DisposeWith(this);
            // Second subscriber on the same PointerClickDispatcher stream; its filter resolves the
            // entity through BombSelectorManager instead.
            this.OnEvent<global::uFrame.ECS.PointerClickDispatcher>().Subscribe(_=>IntroductionDlgBombSelectorPointerClickFilter(_)).DisposeWith(this);
            // SceneLoadedEvent has no entity filtering, so every such event reaches its handler.
            this.OnEvent<SceneLoadedEvent>().Subscribe(_=>IntroductionDlgSceneLoadedEventFilter(_)).DisposeWith(this);
            // Enable events for TestField are subscribed last; the disable path above uses the
            // same manager and the same checks.
            this.OnEvent<global::EnableDispatcher>().Subscribe(_=>IntroductionDlgTestFieldOnEnableFilter(_)).DisposeWith(this);
        }

        /// <summary>
        /// Empty hook for a change of a BombSelector's selected value. data is the component that
        /// raised the change, group is the manager's component for the same entity, and value
        /// carries the change event.
        /// </summary>
        protected virtual void IntroductionDlgBombSelectorSelectedChanged(BombSelector data, BombSelector group, global::uFrame.ECS.PropertyChangedEvent<global::System.Boolean> value)
        {
        }
        
        /// <summary>
        /// Filter for the property-change stream. It resolves the entity's BombSelector through the
        /// manager and skips entities where that lookup is null or the component is disabled.
        /// </summary>
        protected void IntroductionDlgBombSelectorSelectedChangedFilter(BombSelector data, global::uFrame.ECS.PropertyChangedEvent<global::System.Boolean> value)
        {
            // Looks up by data.EntityId rather than using data directly, so the change is dropped
            // if the manager holds no BombSelector for that entity.
            var source = BombSelectorManager[data.EntityId];
            if (source == null)
            {
                return;
            }
            // A disabled selector produces no handler call even when its selected value changes.
            if (!source.Enabled)
            {
                return;
            }
            // Passes both the emitting component and the resolved one, followed by the change
            // event.
            this.IntroductionDlgBombSelectorSelectedChanged(data, source, value);
        }

        /// <summary>
        /// Empty hook for DisableDispatcher events on entities with an enabled TestField.
        /// </summary>
        protected virtual void IntroductionDlgTestFieldOnDisableHandler(global::DisableDispatcher data, TestField source)
        {
        }
        
        /// <summary>
        /// The disable handler runs only if the entity has a TestField and that component still has
        /// Enabled true when the event is filtered.
        /// </summary>
        protected void IntroductionDlgTestFieldOnDisableFilter(global::DisableDispatcher data)
        {
            var source = TestFieldManager[data.EntityId];
            if (source == null)
            {
                return;
            }
            // Because of this check, a TestField whose Enabled flag is already false when the
            // disable event arrives does not reach the handler.
            if (!source.Enabled)
            {
                return;
            }
            this.IntroductionDlgTestFieldOnDisableHandler(data, source);
        }

        /// <summary>
        /// Empty hook for clicks on entities that have an enabled TestMixButton.
        /// </summary>
        protected virtual void IntroductionDlgTestMixButtonPointerClickHandler(global::uFrame.ECS.PointerClickDispatcher data, TestMixButton source)
        {
        }
        
        /// <summary>
        /// Resolves the clicked entity's TestMixButton by EntityId. Clicks on entities without one,
        /// or with a disabled one, stop here.
        /// </summary>
        protected void IntroductionDlgTestMixButtonPointerClickFilter(global::uFrame.ECS.PointerClickDispatcher data)
        {
            var source = TestMixButtonManager[data.EntityId];
            if (source == null)
            {
                return;
            }
            if (!source.Enabled)
            {
                return;
            }
            this.IntroductionDlgTestMixButtonPointerClickHandler(data, source);
        }

        /// <summary>
        /// Empty hook for clicks on entities that have an enabled BombSelector.
        /// </summary>
        protected virtual void IntroductionDlgBombSelectorPointerClickHandler(global::uFrame.ECS.PointerClickDispatcher data, BombSelector source)
        {
        }
        
        /// <summary>
        /// Same lookup-and-Enabled gate as the TestMixButton click filter, but through
        /// BombSelectorManager. A click on an entity lacking a BombSelector is dropped here even if
        /// the other click filter handles it.
        /// </summary>
        protected void IntroductionDlgBombSelectorPointerClickFilter(global::uFrame.ECS.PointerClickDispatcher data)
        {
            var source = BombSelectorManager[data.EntityId];
            if (source == null)
            {
                return;
            }
            if (!source.Enabled)
            {
                return;
            }
            this.IntroductionDlgBombSelectorPointerClickHandler(data, source);
        }

        /// <summary>
        /// Empty hook called for every SceneLoadedEvent, with no component attached.
        /// </summary>
        protected virtual void IntroductionDlgSceneLoadedEventHandler(SceneLoadedEvent data)
        {
        }
        
        /// <summary>
        /// Forwards unconditionally; there is no entity, component or Enabled check on this path.
        /// </summary>
        protected void IntroductionDlgSceneLoadedEventFilter(SceneLoadedEvent data)
        {
            this.IntroductionDlgSceneLoadedEventHandler(data);
        }

        /// <summary>
        /// Empty hook for EnableDispatcher events on entities with an enabled TestField.
        /// </summary>
        protected virtual void IntroductionDlgTestFieldOnEnableHandler(global::EnableDispatcher data, TestField source)
        {
        }
        
        /// <summary>
        /// Mirror of the disable filter. It looks up the TestField by EntityId, returns early on
        /// null, and then checks Enabled.
        /// </summary>
        protected void IntroductionDlgTestFieldOnEnableFilter(global::EnableDispatcher data)
        {
            var source = TestFieldManager[data.EntityId];
            if (source == null)
            {
                return;
            }
            // The handler runs only if Enabled is already true at the time the enable event is
            // filtered; otherwise the event is dropped.
            if (!source.Enabled)
            {
                return;
            }
            this.IntroductionDlgTestFieldOnEnableHandler(data, source);
        }
    }
}
