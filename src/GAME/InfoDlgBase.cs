/*
 * Registers about two dozen UI component types with the ECS component system and routes
 * EnableDispatcher events for PopupInfoPanel components to an overridable handler. InfoDlgLoader
 * adds the GAME.InfoDlg system, and InfoDlgBase's Setup fills one manager per component type
 * before subscribing to events. The event path is subscription, then filter, then handler. The
 * filter resolves the entity's PopupInfoPanel through the manager stored during Setup and drops
 * events that have no matching or no enabled component. Setup must therefore run before any event
 * reaches the filter, because the filter depends on PopupInfoPanelManager.
 */
using System;
using UniRx;
using uFrame.IOC;
using uFrame.Kernel;
using uFrame.MVVM;
using uFrame.MVVM.Services;
using uFrame.Attributes;
using uFrame.Serialization;
using uFrame.Serialization.Surrogates;
using uFrame.Logging;
using uFrame.Unity.MVVM;
using uFrame.ECS;
using uFrame.Multiplayer;

namespace GAME
{
    /// <summary>
    /// The identifier attribute carries a fixed GUID string for the loader; keep it unchanged
    /// unless every reference to it is updated too.
    /// </summary>
    [uFrameIdentifier("56a6aaad-2e07-4adc-a57d-857ba73b70ea")]
    public class InfoDlgLoader : SystemLoader
    {
        /// <summary>
        /// When the framework calls Load, this loader adds one system, GAME.InfoDlg, and does
        /// nothing else.
        /// </summary>
        public override void Load()
        {
            // Adds the InfoDlg system by type, so its Setup (inherited from or built on
            // InfoDlgBase) runs as part of that system's startup.
            this.AddSystem<global::GAME.InfoDlg>();
        }
    }

    /// <summary>
    /// ECS system base that holds one component manager per registered type and forwards filtered
    /// events to empty virtual handlers. A subclass puts its behaviour in the overrides, so the
    /// lookup and Enabled checks stay here.
    /// </summary>
    public class InfoDlgBase : EcsSystem
    {
        /// <summary>
        /// Each manager field starts as null and is assigned only in Setup, so reading a manager
        /// before Setup has run yields null.
        /// </summary>
        private global::uFrame.ECS.IEcsComponentManagerOf<YYYCoinLabel> _YYYCoinLabelManager;
         
        private global::uFrame.ECS.IEcsComponentManagerOf<ContinuousDays> _ContinuousDaysManager;
         
        /// <summary>
        /// Holds the manager returned by RegisterGroup rather than RegisterComponent, so
        /// PayYYYButton entries come from the PayYYYButtonGroup registration.
        /// </summary>
        private global::uFrame.ECS.IEcsComponentManagerOf<PayYYYButton> _PayYYYButtonManager;
         
        private global::uFrame.ECS.IEcsComponentManagerOf<WeightShow> _WeightShowManager;
         
        private global::uFrame.ECS.IEcsComponentManagerOf<TipText> _TipTextManager;
         
        private global::uFrame.ECS.IEcsComponentManagerOf<LeftTimes> _LeftTimesManager;
         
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
        /// The only manager that this class reads itself: InfoDlgPopupInfoPanelOnEnableFilter
        /// indexes it by entity id on every EnableDispatcher event.
        /// </summary>
        private global::uFrame.ECS.IEcsComponentManagerOf<PopupInfoPanel> _PopupInfoPanelManager;
         
        private global::uFrame.ECS.IEcsComponentManagerOf<VideoAdButton> _VideoAdButtonManager;
         
        private global::uFrame.ECS.IEcsComponentManagerOf<GetRewardButton> _GetRewardButtonManager;
         
        private global::uFrame.ECS.IEcsComponentManagerOf<NormalTab> _NormalTabManager;
         
        private global::uFrame.ECS.IEcsComponentManagerOf<VipTip> _VipTipManager;
         
        private global::uFrame.ECS.IEcsComponentManagerOf<TestMixButton> _TestMixButtonManager;
         
        private global::uFrame.ECS.IEcsComponentManagerOf<BuyPetButton> _BuyPetButtonManager;
         
        private global::uFrame.ECS.IEcsComponentManagerOf<NormalButton> _NormalButtonManager;
         
        private global::uFrame.ECS.IEcsComponentManagerOf<FeedPetButton> _FeedPetButtonManager;
         
        private global::uFrame.ECS.IEcsComponentManagerOf<RewardShow> _RewardShowManager;
         
        /// <summary>
        /// PayYYYButtonComponent has its own manager separate from the PayYYYButton group manager
        /// above, and it is registered as an ordinary component.
        /// </summary>
        private global::uFrame.ECS.IEcsComponentManagerOf<PayYYYButtonComponent> _PayYYYButtonComponentManager;

         
        /// <summary>
        /// Every manager property is a plain get/set over its backing field with no checks, and
        /// Setup assigns them all through these setters.
        /// </summary>
        public global::uFrame.ECS.IEcsComponentManagerOf<YYYCoinLabel> YYYCoinLabelManager
        {
            get
            {
                return _YYYCoinLabelManager;
            }
            // Assigning through this setter after Setup replaces the manager that Setup
            // registered; no other code here guards against that.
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
        /// The filter reaches the PopupInfoPanel manager through this property. Setting it to
        /// another manager changes which components the enable events resolve to, and setting it to
        /// null makes the filter's indexer call fail.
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
        /// Setup registers the components first and subscribes second, so the filter never runs
        /// before PopupInfoPanelManager is assigned.
        /// </summary>
        public override void Setup()
        {
            // Runs the EcsSystem base setup before this.ComponentSystem is used for registration.
            base.Setup();

            // Register all components 
            YYYCoinLabelManager = this.ComponentSystem.RegisterComponent<YYYCoinLabel>(28);
            ContinuousDaysManager = this.ComponentSystem.RegisterComponent<ContinuousDays>(41);
            // The one group registration in the list; it takes the group type and the component
            // type together, plus a numeric argument of 0.
            PayYYYButtonManager = this.ComponentSystem.RegisterGroup<global::PayYYYButtonGroup, PayYYYButton>(0);
            // Each RegisterComponent call passes a number with the type. IntroductionDlgBase.Setup
            // repeats the same type-to-number pairs, and several numbers appear for more than one
            // type.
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
            // Registers PopupInfoPanel and keeps its manager; the event filter below depends on
            // this particular assignment.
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
            // The last registration. After it, every manager property is non-null if the
            // registrations return managers, and the subscription that follows ties its lifetime
            // to this system through DisposeWith(this).
            PayYYYButtonComponentManager = this.ComponentSystem.RegisterComponent<PayYYYButtonComponent>(33);

            // Register all events & commands
            this.OnEvent<global::EnableDispatcher>().Subscribe(_=>InfoDlgPopupInfoPanelOnEnableFilter(_)).DisposeWith(this);
        }

        /// <summary>
        /// Empty hook that runs for each EnableDispatcher event whose entity has an enabled
        /// PopupInfoPanel. A subclass overrides it and receives both the raw event and the resolved
        /// component.
        /// </summary>
        protected virtual void InfoDlgPopupInfoPanelOnEnableHandler(global::EnableDispatcher data, PopupInfoPanel source)
        {
        }
        
        /// <summary>
        /// Gate between the EnableDispatcher subscription and the handler. The handler runs only
        /// when the event's entity has a PopupInfoPanel and that component's Enabled flag is true.
        /// </summary>
        protected void InfoDlgPopupInfoPanelOnEnableFilter(global::EnableDispatcher data)
        {
            // Looks the component up by the event's EntityId. For an entity without a
            // PopupInfoPanel the lookup yields null, and the event is dropped below.
            var source = PopupInfoPanelManager[data.EntityId];
            // Most enable events come from entities without this component, so this null check is
            // the usual early exit.
            if (source == null)
            {
                return;
            }
            // A PopupInfoPanel that exists but has Enabled false is also skipped, so the handler
            // never sees disabled components.
            if (!source.Enabled)
            {
                return;
            }
            // Passes the original event and the resolved component along, so the handler does not
            // repeat the lookup.
            this.InfoDlgPopupInfoPanelOnEnableHandler(data, source);
        }
    }
}
