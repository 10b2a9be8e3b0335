/*
 * Declares an ECS system that, during setup, registers twenty-six component types with the shared
 * component system and keeps a manager for each, then subscribes to two event streams. Enable
 * events pass through a filter that looks up the entity's RankCell and forwards only when one
 * exists and is enabled. Leaderboard messages are forwarded to their handler with no check. Both
 * handlers are empty virtual methods, so nothing happens on either event until they are
 * overridden. A loader at the end adds the RankDlg system type.
 */
namespace GAME
{
	using System;
	using UnityEngine;
	using UniRx;
	using uFrame.ECS;
	using uFrame.ECS.Implementations;
	using uFrame.Kernel;
	using uFrame.IOC;
	using uFrame.Components;
	using uFrame.Components.Events;
    using uFrame.Logic;



    
    /// <summary>
    /// Base system whose Setup must run before either filter can fire, because the RankCell filter
    /// indexes a manager that stays null until Setup assigns it.
    /// </summary>
    public class RankDlgBase : EcsSystem
    {
        
        /// <summary>
        /// Each manager field starts null and is filled once in Setup from the value returned by
        /// the component system's registration call.
        /// </summary>
        private IEcsComponentManagerOf<YYYCoinLabel> _YYYCoinLabelManager;
        
        private IEcsComponentManagerOf<ContinuousDays> _ContinuousDaysManager;
        
        private IEcsComponentManagerOf<PayYYYButton> _PayYYYButtonManager;
        
        private IEcsComponentManagerOf<WeightShow> _WeightShowManager;
        
        private IEcsComponentManagerOf<TipText> _TipTextManager;
        
        private IEcsComponentManagerOf<LeftTimes> _LeftTimesManager;
        
        private IEcsComponentManagerOf<TestField> _TestFieldManager;
        
        private IEcsComponentManagerOf<BuyButton> _BuyButtonManager;
        
        private IEcsComponentManagerOf<FightPetIcon> _FightPetIconManager;
        
        /// <summary>
        /// Backing store for the lookup the enable filter performs on every EnableDispatcher event;
        /// if it is still null when an event arrives, indexing it throws.
        /// </summary>
        private IEcsComponentManagerOf<RankCell> _RankCellManager;
        
        private IEcsComponentManagerOf<ClickOnceButton> _ClickOnceButtonManager;
        
        private IEcsComponentManagerOf<Tree> _TreeManager;
        
        private IEcsComponentManagerOf<PetInfo> _PetInfoManager;
        
        private IEcsComponentManagerOf<FightPetInfo> _FightPetInfoManager;
        
        private IEcsComponentManagerOf<BombSelector> _BombSelectorManager;
        
        private IEcsComponentManagerOf<PopupInfoPanel> _PopupInfoPanelManager;
        
        private IEcsComponentManagerOf<VideoAdButton> _VideoAdButtonManager;
        
        private IEcsComponentManagerOf<GetRewardButton> _GetRewardButtonManager;
        
        private IEcsComponentManagerOf<NormalTab> _NormalTabManager;
        
        private IEcsComponentManagerOf<VipTip> _VipTipManager;
        
        private IEcsComponentManagerOf<TestMixButton> _TestMixButtonManager;
        
        private IEcsComponentManagerOf<BuyPetButton> _BuyPetButtonManager;
        
        private IEcsComponentManagerOf<NormalButton> _NormalButtonManager;
        
        private IEcsComponentManagerOf<FeedPetButton> _FeedPetButtonManager;
        
        private IEcsComponentManagerOf<RewardShow> _RewardShowManager;
        
        /// <summary>
        /// This type is registered as an ordinary component in Setup, separately from the
        /// PayYYYButton group registration above.
        /// </summary>
        private IEcsComponentManagerOf<PayYYYButtonComponent> _PayYYYButtonComponentManager;
        
        /// <summary>
        /// Every manager property is a plain get/set over its field; any value assigned from
        /// outside is overwritten the next time Setup runs.
        /// </summary>
        public IEcsComponentManagerOf<YYYCoinLabel> YYYCoinLabelManager
        {
            get
            {
                return this._YYYCoinLabelManager;
            }
            set
            {
                this._YYYCoinLabelManager = value;
            }
        }
        
        public IEcsComponentManagerOf<ContinuousDays> ContinuousDaysManager
        {
            get
            {
                return this._ContinuousDaysManager;
            }
            set
            {
                this._ContinuousDaysManager = value;
            }
        }
        
        public IEcsComponentManagerOf<PayYYYButton> PayYYYButtonManager
        {
            get
            {
                return this._PayYYYButtonManager;
            }
            set
            {
                this._PayYYYButtonManager = value;
            }
        }
        
        public IEcsComponentManagerOf<WeightShow> WeightShowManager
        {
            get
            {
                return this._WeightShowManager;
            }
            set
            {
                this._WeightShowManager = value;
            }
        }
        
        public IEcsComponentManagerOf<TipText> TipTextManager
        {
            get
            {
                return this._TipTextManager;
            }
            set
            {
                this._TipTextManager = value;
            }
        }
        
        public IEcsComponentManagerOf<LeftTimes> LeftTimesManager
        {
            get
            {
                return this._LeftTimesManager;
            }
            set
            {
                this._LeftTimesManager = value;
            }
        }
        
        public IEcsComponentManagerOf<TestField> TestFieldManager
        {
            get
            {
                return this._TestFieldManager;
            }
            set
            {
                this._TestFieldManager = value;
            }
        }
        
        public IEcsComponentManagerOf<BuyButton> BuyButtonManager
        {
            get
            {
                return this._BuyButtonManager;
            }
            set
            {
                this._BuyButtonManager = value;
            }
        }
        
        public IEcsComponentManagerOf<FightPetIcon> FightPetIconManager
        {
            get
            {
                return this._FightPetIconManager;
            }
            set
            {
                this._FightPetIconManager = value;
            }
        }
        
        /// <summary>
        /// Read by RankDlgRankCellOnEnableFilter to decide whether an enable event belongs to an
        /// entity carrying a RankCell.
        /// </summary>
        public IEcsComponentManagerOf<RankCell> RankCellManager
        {
            get
            {
                return this._RankCellManager;
            }
            set
            {
                this._RankCellManager = value;
            }
        }
        
        public IEcsComponentManagerOf<ClickOnceButton> ClickOnceButtonManager
        {
            get
            {
                return this._ClickOnceButtonManager;
            }
            set
            {
                this._ClickOnceButtonManager = value;
            }
        }
        
        public IEcsComponentManagerOf<Tree> TreeManager
        {
            get
            {
                return this._TreeManager;
            }
            set
            {
                this._TreeManager = value;
            }
        }
        
        public IEcsComponentManagerOf<PetInfo> PetInfoManager
        {
            get
            {
                return this._PetInfoManager;
            }
            set
            {
                this._PetInfoManager = value;
            }
        }
        
        public IEcsComponentManagerOf<FightPetInfo> FightPetInfoManager
        {
            get
            {
                return this._FightPetInfoManager;
            }
            set
            {
                this._FightPetInfoManager = value;
            }
        }
        
        public IEcsComponentManagerOf<BombSelector> BombSelectorManager
        {
            get
            {
                return this._BombSelectorManager;
            }
            set
            {
                this._BombSelectorManager = value;
            }
        }
        
        public IEcsComponentManagerOf<PopupInfoPanel> PopupInfoPanelManager
        {
            get
            {
                return this._PopupInfoPanelManager;
            }
            set
            {
                this._PopupInfoPanelManager = value;
            }
        }
        
        public IEcsComponentManagerOf<VideoAdButton> VideoAdButtonManager
        {
            get
            {
                return this._VideoAdButtonManager;
            }
            set
            {
                this._VideoAdButtonManager = value;
            }
        }
        
        public IEcsComponentManagerOf<GetRewardButton> GetRewardButtonManager
        {
            get
            {
                return this._GetRewardButtonManager;
            }
            set
            {
                this._GetRewardButtonManager = value;
            }
        }
        
        public IEcsComponentManagerOf<NormalTab> NormalTabManager
        {
            get
            {
                return this._NormalTabManager;
            }
            set
            {
                this._NormalTabManager = value;
            }
        }
        
        public IEcsComponentManagerOf<VipTip> VipTipManager
        {
            get
            {
                return this._VipTipManager;
            }
            set
            {
                this._VipTipManager = value;
            }
        }
        
        public IEcsComponentManagerOf<TestMixButton> TestMixButtonManager
        {
            get
            {
                return this._TestMixButtonManager;
            }
            set
            {
                this._TestMixButtonManager = value;
            }
        }
        
        public IEcsComponentManagerOf<BuyPetButton> BuyPetButtonManager
        {
            get
            {
                return this._BuyPetButtonManager;
            }
            set
            {
                this._BuyPetButtonManager = value;
            }
        }
        
        public IEcsComponentManagerOf<NormalButton> NormalButtonManager
        {
            get
            {
                return this._NormalButtonManager;
            }
            set
            {
                this._NormalButtonManager = value;
            }
        }
        
        public IEcsComponentManagerOf<FeedPetButton> FeedPetButtonManager
        {
            get
            {
                return this._FeedPetButtonManager;
            }
            set
            {
                this._FeedPetButtonManager = value;
            }
        }
        
        public IEcsComponentManagerOf<RewardShow> RewardShowManager
        {
            get
            {
                return this._RewardShowManager;
            }
            set
            {
                this._RewardShowManager = value;
            }
        }
        
        public IEcsComponentManagerOf<PayYYYButtonComponent> PayYYYButtonComponentManager
        {
            get
            {
                return this._PayYYYButtonComponentManager;
            }
            set
            {
                this._PayYYYButtonComponentManager = value;
            }
        }
        
        /// <summary>
        /// Registers all component managers first and subscribes to events last, so the RankCell
        /// manager already exists by the time an enable event can reach the filter.
        /// </summary>
        public override void Setup()
        {
            // Runs the base setup before this class touches ComponentSystem or subscribes through
            // OnEvent.
            base.Setup();
            // Each registration passes an integer to the component system and stores the returned
            // manager in the matching property; the integers are kept exactly as written.
            this.YYYCoinLabelManager = this.ComponentSystem.RegisterComponent<YYYCoinLabel>(28);
            this.ContinuousDaysManager = this.ComponentSystem.RegisterComponent<ContinuousDays>(41);
            // Unlike the other calls, this one registers a group type together with its component
            // type, and its manager is typed by the component.
            this.PayYYYButtonManager = this.ComponentSystem.RegisterGroup<PayYYYButtonGroup, PayYYYButton>(0);
            this.WeightShowManager = this.ComponentSystem.RegisterComponent<WeightShow>(41);
            this.TipTextManager = this.ComponentSystem.RegisterComponent<TipText>(26);
            this.LeftTimesManager = this.ComponentSystem.RegisterComponent<LeftTimes>(42);
            this.TestFieldManager = this.ComponentSystem.RegisterComponent<TestField>(64);
            this.BuyButtonManager = this.ComponentSystem.RegisterComponent<BuyButton>(36);
            this.FightPetIconManager = this.ComponentSystem.RegisterComponent<FightPetIcon>(66);
            // This is the manager the enable filter queries by entity id.
            this.RankCellManager = this.ComponentSystem.RegisterComponent<RankCell>(54);
            this.ClickOnceButtonManager = this.ComponentSystem.RegisterComponent<ClickOnceButton>(49);
            this.TreeManager = this.ComponentSystem.RegisterComponent<Tree>(40);
            this.PetInfoManager = this.ComponentSystem.RegisterComponent<PetInfo>(37);
            this.FightPetInfoManager = this.ComponentSystem.RegisterComponent<FightPetInfo>(40);
            this.BombSelectorManager = this.ComponentSystem.RegisterComponent<BombSelector>(62);
            this.PopupInfoPanelManager = this.ComponentSystem.RegisterComponent<PopupInfoPanel>(42);
            this.VideoAdButtonManager = this.ComponentSystem.RegisterComponent<VideoAdButton>(67);
            this.GetRewardButtonManager = this.ComponentSystem.RegisterComponent<GetRewardButton>(30);
            this.NormalTabManager = this.ComponentSystem.RegisterComponent<NormalTab>(61);
            this.VipTipManager = this.ComponentSystem.RegisterComponent<VipTip>(57);
            this.TestMixButtonManager = this.ComponentSystem.RegisterComponent<TestMixButton>(63);
            this.BuyPetButtonManager = this.ComponentSystem.RegisterComponent<BuyPetButton>(38);
            this.NormalButtonManager = this.ComponentSystem.RegisterComponent<NormalButton>(11);
            this.FeedPetButtonManager = this.ComponentSystem.RegisterComponent<FeedPetButton>(39);
            this.RewardShowManager = this.ComponentSystem.RegisterComponent<RewardShow>(43);
            // Last registration; after this, all twenty-six manager properties hold the values
            // returned by the component system.
            this.PayYYYButtonComponentManager = this.ComponentSystem.RegisterComponent<PayYYYButtonComponent>(33);
            // Each EnableDispatcher event is routed into the RankCell filter; DisposeWith ties the
            // subscription to this system so it is released together with the system.
            ObservableExtensions.Subscribe<EnableDispatcher>(OnEvent<EnableDispatcher>(), this.RankDlgRankCellOnEnableFilter).DisposeWith(this);
            // Each LeaderboardMsg event is routed into its filter, whose subscription is tied to
            // this system in the same way as the enable subscription.
            ObservableExtensions.Subscribe<LeaderboardMsg>(OnEvent<LeaderboardMsg>(), this.RankDlgLeaderboardMsgFilter).DisposeWith(this);
        }
        
        /// <summary>
        /// Empty override point reached only for entities whose RankCell exists and is enabled, so
        /// an override can use the source component without checking it again.
        /// </summary>
        protected virtual void RankDlgRankCellOnEnableHandler(EnableDispatcher data, RankCell source)
        {
        }
        
        /// <summary>
        /// Narrows every enable event to the RankCell case: for an event with EntityId 5, the
        /// lookup fetches entity 5's RankCell, returns early if there is none or if it is disabled,
        /// and otherwise calls the handler with both the event and that component.
        /// </summary>
        protected void RankDlgRankCellOnEnableFilter(EnableDispatcher data)
        {
            // Looks up the RankCell by the event's entity id; entities without that component give
            // null, which the next check catches.
            RankCell source = this.RankCellManager[data.EntityId];
            // Enable events from entities that have no RankCell end here, so the handler never
            // receives a null source.
            if ((source == null))
            {
                return;
            }
            // A RankCell that exists but has Enabled set to false is skipped as well.
            if ((source.Enabled == false))
            {
                return;
            }
            // Reached only after both checks pass, handing the handler the event and the component
            // it was checked against.
            this.RankDlgRankCellOnEnableHandler(data, source);
        }
        
        /// <summary>
        /// Empty override point that receives every leaderboard message, since its filter applies
        /// no condition.
        /// </summary>
        protected virtual void RankDlgLeaderboardMsgHandler(LeaderboardMsg data)
        {
        }
        
        /// <summary>
        /// Kept in the same filter-then-handler form as the enable path, but it checks nothing and
        /// forwards each message unchanged.
        /// </summary>
        protected void RankDlgLeaderboardMsgFilter(LeaderboardMsg data)
        {
            // Every LeaderboardMsg reaches the handler, including repeated ones, because nothing
            // here filters or deduplicates.
            this.RankDlgLeaderboardMsgHandler(data);
        }
    }
    
    /// <summary>
    /// The identifier attribute carries a fixed GUID string that stays as written.
    /// </summary>
    [uFrame.Attributes.uFrameIdentifier("65497b1b-b15e-4455-b687-2ed2d181ead5")]
    public class RankDlgLoader : SystemLoader
    {
        
        /// <summary>
        /// Called by the kernel's loading process; adds one system and takes no other action.
        /// </summary>
        public override void Load()
        {
            // Adds the RankDlg system type, so its Setup runs under the kernel and its
            // subscriptions are made there rather than in this loader.
            this.AddSystem<RankDlg>();
        }
    }
}
