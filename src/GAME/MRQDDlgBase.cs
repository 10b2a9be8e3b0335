/*
 * Sets up two ECS systems, MRQDDlgBase and PetDlgBase, that each register the same 26 component
 * managers in Setup and then subscribe to component creation, property changes and kernel events.
 * Each event goes first to a non-virtual filter, which drops missing or disabled components, and
 * then to an empty virtual hook that a subclass can override. Per-entity filters look the
 * component up by EntityId in a manager. Broadcast filters walk every component in a manager and
 * call the hook once for each enabled one. The manager fields stay null until Setup runs, and each
 * of the three loaders adds one system to the kernel.
 */
namespace GAME {
    using System.Linq;
    using System;
    using uFrame.ECS;
    using uFrame.Kernel;
    using UniRx;
    using UniRx.Toolkit;
    using UnityEngine;
    using uFrame.Attributes;
    
    
    /// <summary>
    /// Turns ContinuousDays creation, changes to its days value and every GetRewardMsg into calls
    /// on three virtual hooks. Only enabled components reach a hook. The hooks are empty here, so
    /// nothing happens unless a subclass overrides them.
    /// </summary>
    public class MRQDDlgBase : uFrame.ECS.EcsSystem {
        
        /// <summary>
        /// Manager fields stay null from construction until Setup assigns them. A property read
        /// before Setup therefore returns null, and indexing or subscribing through it would throw.
        /// </summary>
        private uFrame.ECS.IEcsComponentManagerOf<YYYCoinLabel> _YYYCoinLabelManager;
        
        /// <summary>
        /// Every filter in this class reads from the ContinuousDays manager, either to look up one
        /// entity or to walk all components.
        /// </summary>
        private uFrame.ECS.IEcsComponentManagerOf<ContinuousDays> _ContinuousDaysManager;
        
        /// <summary>
        /// The only manager in this class filled by RegisterGroup instead of RegisterComponent. It
        /// is still typed by PayYYYButton.
        /// </summary>
        private uFrame.ECS.IEcsComponentManagerOf<PayYYYButton> _PayYYYButtonManager;
        
        private uFrame.ECS.IEcsComponentManagerOf<WeightShow> _WeightShowManager;
        
        private uFrame.ECS.IEcsComponentManagerOf<TipText> _TipTextManager;
        
        private uFrame.ECS.IEcsComponentManagerOf<LeftTimes> _LeftTimesManager;
        
        private uFrame.ECS.IEcsComponentManagerOf<TestField> _TestFieldManager;
        
        private uFrame.ECS.IEcsComponentManagerOf<BuyButton> _BuyButtonManager;
        
        private uFrame.ECS.IEcsComponentManagerOf<FightPetIcon> _FightPetIconManager;
        
        private uFrame.ECS.IEcsComponentManagerOf<RankCell> _RankCellManager;
        
        private uFrame.ECS.IEcsComponentManagerOf<ClickOnceButton> _ClickOnceButtonManager;
        
        private uFrame.ECS.IEcsComponentManagerOf<Tree> _TreeManager;
        
        private uFrame.ECS.IEcsComponentManagerOf<PetInfo> _PetInfoManager;
        
        private uFrame.ECS.IEcsComponentManagerOf<FightPetInfo> _FightPetInfoManager;
        
        private uFrame.ECS.IEcsComponentManagerOf<BombSelector> _BombSelectorManager;
        
        private uFrame.ECS.IEcsComponentManagerOf<PopupInfoPanel> _PopupInfoPanelManager;
        
        private uFrame.ECS.IEcsComponentManagerOf<VideoAdButton> _VideoAdButtonManager;
        
        private uFrame.ECS.IEcsComponentManagerOf<GetRewardButton> _GetRewardButtonManager;
        
        private uFrame.ECS.IEcsComponentManagerOf<NormalTab> _NormalTabManager;
        
        private uFrame.ECS.IEcsComponentManagerOf<VipTip> _VipTipManager;
        
        private uFrame.ECS.IEcsComponentManagerOf<TestMixButton> _TestMixButtonManager;
        
        private uFrame.ECS.IEcsComponentManagerOf<BuyPetButton> _BuyPetButtonManager;
        
        private uFrame.ECS.IEcsComponentManagerOf<NormalButton> _NormalButtonManager;
        
        private uFrame.ECS.IEcsComponentManagerOf<FeedPetButton> _FeedPetButtonManager;
        
        private uFrame.ECS.IEcsComponentManagerOf<RewardShow> _RewardShowManager;
        
        private uFrame.ECS.IEcsComponentManagerOf<PayYYYButtonComponent> _PayYYYButtonComponentManager;
        
        /// <summary>
        /// Each manager property below is a plain public get/set over its field. The filters read
        /// through the properties on every event, so assigning a different manager after Setup
        /// changes what the next event sees.
        /// </summary>
        public uFrame.ECS.IEcsComponentManagerOf<YYYCoinLabel> YYYCoinLabelManager {
            get {
                return this._YYYCoinLabelManager;
            }
            set {
                this._YYYCoinLabelManager = value;
            }
        }
        
        /// <summary>
        /// Setting this to null after Setup makes the next created, days-changed or GetRewardMsg
        /// event throw when its filter indexes or enumerates the manager.
        /// </summary>
        public uFrame.ECS.IEcsComponentManagerOf<ContinuousDays> ContinuousDaysManager {
            get {
                return this._ContinuousDaysManager;
            }
            set {
                this._ContinuousDaysManager = value;
            }
        }
        
        public uFrame.ECS.IEcsComponentManagerOf<PayYYYButton> PayYYYButtonManager {
            get {
                return this._PayYYYButtonManager;
            }
            set {
                this._PayYYYButtonManager = value;
            }
        }
        
        public uFrame.ECS.IEcsComponentManagerOf<WeightShow> WeightShowManager {
            get {
                return this._WeightShowManager;
            }
            set {
                this._WeightShowManager = value;
            }
        }
        
        public uFrame.ECS.IEcsComponentManagerOf<TipText> TipTextManager {
            get {
                return this._TipTextManager;
            }
            set {
                this._TipTextManager = value;
            }
        }
        
        public uFrame.ECS.IEcsComponentManagerOf<LeftTimes> LeftTimesManager {
            get {
                return this._LeftTimesManager;
            }
            set {
                this._LeftTimesManager = value;
            }
        }
        
        public uFrame.ECS.IEcsComponentManagerOf<TestField> TestFieldManager {
            get {
                return this._TestFieldManager;
            }
            set {
                this._TestFieldManager = value;
            }
        }
        
        public uFrame.ECS.IEcsComponentManagerOf<BuyButton> BuyButtonManager {
            get {
                return this._BuyButtonManager;
            }
            set {
                this._BuyButtonManager = value;
            }
        }
        
        public uFrame.ECS.IEcsComponentManagerOf<FightPetIcon> FightPetIconManager {
            get {
                return this._FightPetIconManager;
            }
            set {
                this._FightPetIconManager = value;
            }
        }
        
        public uFrame.ECS.IEcsComponentManagerOf<RankCell> RankCellManager {
            get {
                return this._RankCellManager;
            }
            set {
                this._RankCellManager = value;
            }
        }
        
        public uFrame.ECS.IEcsComponentManagerOf<ClickOnceButton> ClickOnceButtonManager {
            get {
                return this._ClickOnceButtonManager;
            }
            set {
                this._ClickOnceButtonManager = value;
            }
        }
        
        public uFrame.ECS.IEcsComponentManagerOf<Tree> TreeManager {
            get {
                return this._TreeManager;
            }
            set {
                this._TreeManager = value;
            }
        }
        
        public uFrame.ECS.IEcsComponentManagerOf<PetInfo> PetInfoManager {
            get {
                return this._PetInfoManager;
            }
            set {
                this._PetInfoManager = value;
            }
        }
        
        public uFrame.ECS.IEcsComponentManagerOf<FightPetInfo> FightPetInfoManager {
            get {
                return this._FightPetInfoManager;
            }
            set {
                this._FightPetInfoManager = value;
            }
        }
        
        public uFrame.ECS.IEcsComponentManagerOf<BombSelector> BombSelectorManager {
            get {
                return this._BombSelectorManager;
            }
            set {
                this._BombSelectorManager = value;
            }
        }
        
        public uFrame.ECS.IEcsComponentManagerOf<PopupInfoPanel> PopupInfoPanelManager {
            get {
                return this._PopupInfoPanelManager;
            }
            set {
                this._PopupInfoPanelManager = value;
            }
        }
        
        public uFrame.ECS.IEcsComponentManagerOf<VideoAdButton> VideoAdButtonManager {
            get {
                return this._VideoAdButtonManager;
            }
            set {
                this._VideoAdButtonManager = value;
            }
        }
        
        public uFrame.ECS.IEcsComponentManagerOf<GetRewardButton> GetRewardButtonManager {
            get {
                return this._GetRewardButtonManager;
            }
            set {
                this._GetRewardButtonManager = value;
            }
        }
        
        public uFrame.ECS.IEcsComponentManagerOf<NormalTab> NormalTabManager {
            get {
                return this._NormalTabManager;
            }
            set {
                this._NormalTabManager = value;
            }
        }
        
        public uFrame.ECS.IEcsComponentManagerOf<VipTip> VipTipManager {
            get {
                return this._VipTipManager;
            }
            set {
                this._VipTipManager = value;
            }
        }
        
        public uFrame.ECS.IEcsComponentManagerOf<TestMixButton> TestMixButtonManager {
            get {
                return this._TestMixButtonManager;
            }
            set {
                this._TestMixButtonManager = value;
            }
        }
        
        public uFrame.ECS.IEcsComponentManagerOf<BuyPetButton> BuyPetButtonManager {
            get {
                return this._BuyPetButtonManager;
            }
            set {
                this._BuyPetButtonManager = value;
            }
        }
        
        public uFrame.ECS.IEcsComponentManagerOf<NormalButton> NormalButtonManager {
            get {
                return this._NormalButtonManager;
            }
            set {
                this._NormalButtonManager = value;
            }
        }
        
        public uFrame.ECS.IEcsComponentManagerOf<FeedPetButton> FeedPetButtonManager {
            get {
                return this._FeedPetButtonManager;
            }
            set {
                this._FeedPetButtonManager = value;
            }
        }
        
        public uFrame.ECS.IEcsComponentManagerOf<RewardShow> RewardShowManager {
            get {
                return this._RewardShowManager;
            }
            set {
                this._RewardShowManager = value;
            }
        }
        
        public uFrame.ECS.IEcsComponentManagerOf<PayYYYButtonComponent> PayYYYButtonComponentManager {
            get {
                return this._PayYYYButtonComponentManager;
            }
            set {
                this._PayYYYButtonComponentManager = value;
            }
        }
        
        /// <summary>
        /// Calls base.Setup before anything else, then assigns all 26 managers, and only then
        /// subscribes. The subscription on the next lines reads
        /// ContinuousDaysManager.CreatedObservable straight away, so moving it above the
        /// assignments would dereference a null manager.
        /// </summary>
        public override void Setup() {
            base.Setup();
            // Each RegisterComponent call pairs a component type with a fixed integer that is
            // passed through unchanged. When adding, removing or reordering lines, keep each
            // number attached to its own type.
            this.YYYCoinLabelManager = this.ComponentSystem.RegisterComponent<YYYCoinLabel>(28);
            this.ContinuousDaysManager = this.ComponentSystem.RegisterComponent<ContinuousDays>(41);
            // RegisterGroup takes the group type PayYYYButtonGroup plus the component type and the
            // integer 0. The returned manager is stored under the PayYYYButton-typed property.
            this.PayYYYButtonManager = this.ComponentSystem.RegisterGroup<PayYYYButtonGroup, PayYYYButton>(0);
            this.WeightShowManager = this.ComponentSystem.RegisterComponent<WeightShow>(41);
            this.TipTextManager = this.ComponentSystem.RegisterComponent<TipText>(26);
            this.LeftTimesManager = this.ComponentSystem.RegisterComponent<LeftTimes>(42);
            this.TestFieldManager = this.ComponentSystem.RegisterComponent<TestField>(64);
            this.BuyButtonManager = this.ComponentSystem.RegisterComponent<BuyButton>(36);
            this.FightPetIconManager = this.ComponentSystem.RegisterComponent<FightPetIcon>(66);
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
            this.PayYYYButtonComponentManager = this.ComponentSystem.RegisterComponent<PayYYYButtonComponent>(33);
            // Every newly created ContinuousDays component is pushed into the created filter.
            // DisposeWith ties this subscription to the system, so it lives only as long as the
            // system does.
            ContinuousDaysManager.CreatedObservable.Subscribe(MRQDDlgContinuousDaysCreatedFilter).DisposeWith(this);
            // The first delegate picks which observable to watch on each ContinuousDays, here
            // daysObservable. Each change it emits is passed, together with its component, to the
            // days-changed filter.
            this.PropertyChangedEvent(new System.Func<ContinuousDays, System.IObservable<PropertyChangedEvent<int>>>(( Group ) => {
                return Group.daysObservable;
            }), new System.Action<ContinuousDays, PropertyChangedEvent<int>>(MRQDDlgContinuousDaysDaysChangedFilter), new System.Func<ContinuousDays, int>(( Group ) => {
                return Group.days;
            }), false);
            // GetRewardMsg carries no entity lookup here. Each message is fanned out to every
            // enabled ContinuousDays component by the broadcast filter below.
            OnEvent<GetRewardMsg>().Subscribe(( a ) => {
                MRQDDlgContinuousDaysGetRewardMsgFilter(a);
            }).DisposeWith(this);
            ;
        }
        
        /// <summary>
        /// Empty hook for ContinuousDays creation. Both arguments are ContinuousDays: the created
        /// component, and the one found again by EntityId in the manager.
        /// </summary>
        protected virtual void MRQDDlgContinuousDaysCreated(ContinuousDays data, ContinuousDays group) {
        }
        
        /// <summary>
        /// Looks the component up again by EntityId instead of trusting the pushed instance. If no
        /// ContinuousDays is registered for that entity, or the one found is disabled, the event is
        /// dropped. A component that is disabled at creation is therefore never reported by this
        /// path.
        /// </summary>
        protected void MRQDDlgContinuousDaysCreatedFilter(ContinuousDays data) {
            var group = ContinuousDaysManager[data.EntityId];
            if ((group == null)) {
                return;
            }
            if ((group.Enabled == false)) {
                return;
            }
            this.MRQDDlgContinuousDaysCreated(data, group);
        }
        
        /// <summary>
        /// Empty hook for a days change. The value argument is the PropertyChangedEvent&lt;int&gt;
        /// produced by daysObservable, passed on untouched.
        /// </summary>
        protected virtual void MRQDDlgContinuousDaysDaysChanged(ContinuousDays data, ContinuousDays group, PropertyChangedEvent<int> value) {
        }
        
        /// <summary>
        /// Uses the same null-then-disabled gate as the created filter. A days change on a disabled
        /// component is swallowed and not queued, so enabling the component later does not replay
        /// the change.
        /// </summary>
        protected void MRQDDlgContinuousDaysDaysChangedFilter(ContinuousDays data, PropertyChangedEvent<int> value) {
            var group = ContinuousDaysManager[data.EntityId];
            if ((group == null)) {
                return;
            }
            if ((group.Enabled == false)) {
                return;
            }
            this.MRQDDlgContinuousDaysDaysChanged(data, group, value);
        }
        
        /// <summary>
        /// Empty hook that runs once for each enabled ContinuousDays component whenever a
        /// GetRewardMsg arrives, with the same message instance each time.
        /// </summary>
        protected virtual void MRQDDlgContinuousDaysGetRewardMsgHandler(GetRewardMsg data, ContinuousDays group) {
        }
        
        /// <summary>
        /// Broadcasts without any entity match. For example, with three ContinuousDays components
        /// of which the second is disabled, the hook runs twice, for the first and third in list
        /// order. With no components, the hook never runs.
        /// </summary>
        protected void MRQDDlgContinuousDaysGetRewardMsgFilter(GetRewardMsg data) {
            var groups = ContinuousDaysManager.Components;
            // groups.Count is read again on every pass, so the loop bound follows the list's
            // current size rather than a count fixed before the loop.
            for (int i = 0; (i < groups.Count); i++) {
                var group = groups[i];
                if ((group.Enabled == false)) {
                    continue;
                }
                this.MRQDDlgContinuousDaysGetRewardMsgHandler(data, group);
            }
        }
    }
    
    /// <summary>
    /// The attribute tags the loader with a fixed identifier string. The string is taken as written
    /// and does not depend on the class name.
    /// </summary>
    [uFrameIdentifier("c85bcd0f-5b61-40f2-9479-ffd7952ccc74")]
    public class MRQDDlgLoader : uFrame.Kernel.SystemLoader {
        
        /// <summary>
        /// Each time Load runs, it adds an MRQDDlg system to the kernel through AddSystem.
        /// </summary>
        public override void Load() {
            this.AddSystem<MRQDDlg>();
        }
    }
    
    /// <summary>
    /// Apart from calling base.Setup, this system registers no managers and subscribes to nothing.
    /// </summary>
    public class MsgSystemBase : uFrame.ECS.EcsSystem {
        
        /// <summary>
        /// Overrides Setup only to call the base version, so derived code that overrides Setup
        /// again should also call base.Setup.
        /// </summary>
        public override void Setup() {
            base.Setup();
        }
    }
    
    /// <summary>
    /// Identifies the MsgSystem loader with its own fixed string, separate from the other two
    /// loaders.
    /// </summary>
    [uFrameIdentifier("3ee9a9dd-e218-44bc-80fd-c174bcf5768d")]
    public class MsgSystemLoader : uFrame.Kernel.SystemLoader {
        
        /// <summary>
        /// Adds a MsgSystem to the kernel through AddSystem each time Load runs.
        /// </summary>
        public override void Load() {
            this.AddSystem<MsgSystem>();
        }
    }
    
    /// <summary>
    /// Holds the same 26 managers as MRQDDlgBase but listens only on PetInfo. UpdateMsg and
    /// UpdatePetsMsg are broadcast to every enabled PetInfo, while index changes and
    /// EnableDispatcher events are matched to a single entity by EntityId.
    /// </summary>
    public class PetDlgBase : uFrame.ECS.EcsSystem {
        
        /// <summary>
        /// Separate from the field of the same name in MRQDDlgBase. Each system gets its own
        /// manager from its own RegisterComponent call in Setup.
        /// </summary>
        private uFrame.ECS.IEcsComponentManagerOf<YYYCoinLabel> _YYYCoinLabelManager;
        
        private uFrame.ECS.IEcsComponentManagerOf<ContinuousDays> _ContinuousDaysManager;
        
        private uFrame.ECS.IEcsComponentManagerOf<PayYYYButton> _PayYYYButtonManager;
        
        private uFrame.ECS.IEcsComponentManagerOf<WeightShow> _WeightShowManager;
        
        private uFrame.ECS.IEcsComponentManagerOf<TipText> _TipTextManager;
        
        private uFrame.ECS.IEcsComponentManagerOf<LeftTimes> _LeftTimesManager;
        
        private uFrame.ECS.IEcsComponentManagerOf<TestField> _TestFieldManager;
        
        private uFrame.ECS.IEcsComponentManagerOf<BuyButton> _BuyButtonManager;
        
        private uFrame.ECS.IEcsComponentManagerOf<FightPetIcon> _FightPetIconManager;
        
        private uFrame.ECS.IEcsComponentManagerOf<RankCell> _RankCellManager;
        
        private uFrame.ECS.IEcsComponentManagerOf<ClickOnceButton> _ClickOnceButtonManager;
        
        private uFrame.ECS.IEcsComponentManagerOf<Tree> _TreeManager;
        
        /// <summary>
        /// Every filter in this class reads from the PetInfo manager.
        /// </summary>
        private uFrame.ECS.IEcsComponentManagerOf<PetInfo> _PetInfoManager;
        
        private uFrame.ECS.IEcsComponentManagerOf<FightPetInfo> _FightPetInfoManager;
        
        private uFrame.ECS.IEcsComponentManagerOf<BombSelector> _BombSelectorManager;
        
        private uFrame.ECS.IEcsComponentManagerOf<PopupInfoPanel> _PopupInfoPanelManager;
        
        private uFrame.ECS.IEcsComponentManagerOf<VideoAdButton> _VideoAdButtonManager;
        
        private uFrame.ECS.IEcsComponentManagerOf<GetRewardButton> _GetRewardButtonManager;
        
        private uFrame.ECS.IEcsComponentManagerOf<NormalTab> _NormalTabManager;
        
        private uFrame.ECS.IEcsComponentManagerOf<VipTip> _VipTipManager;
        
        private uFrame.ECS.IEcsComponentManagerOf<TestMixButton> _TestMixButtonManager;
        
        private uFrame.ECS.IEcsComponentManagerOf<BuyPetButton> _BuyPetButtonManager;
        
        private uFrame.ECS.IEcsComponentManagerOf<NormalButton> _NormalButtonManager;
        
        private uFrame.ECS.IEcsComponentManagerOf<FeedPetButton> _FeedPetButtonManager;
        
        private uFrame.ECS.IEcsComponentManagerOf<RewardShow> _RewardShowManager;
        
        private uFrame.ECS.IEcsComponentManagerOf<PayYYYButtonComponent> _PayYYYButtonComponentManager;
        
        public uFrame.ECS.IEcsComponentManagerOf<YYYCoinLabel> YYYCoinLabelManager {
            get {
                return this._YYYCoinLabelManager;
            }
            set {
                this._YYYCoinLabelManager = value;
            }
        }
        
        public uFrame.ECS.IEcsComponentManagerOf<ContinuousDays> ContinuousDaysManager {
            get {
                return this._ContinuousDaysManager;
            }
            set {
                this._ContinuousDaysManager = value;
            }
        }
        
        public uFrame.ECS.IEcsComponentManagerOf<PayYYYButton> PayYYYButtonManager {
            get {
                return this._PayYYYButtonManager;
            }
            set {
                this._PayYYYButtonManager = value;
            }
        }
        
        public uFrame.ECS.IEcsComponentManagerOf<WeightShow> WeightShowManager {
            get {
                return this._WeightShowManager;
            }
            set {
                this._WeightShowManager = value;
            }
        }
        
        public uFrame.ECS.IEcsComponentManagerOf<TipText> TipTextManager {
            get {
                return this._TipTextManager;
            }
            set {
                this._TipTextManager = value;
            }
        }
        
        public uFrame.ECS.IEcsComponentManagerOf<LeftTimes> LeftTimesManager {
            get {
                return this._LeftTimesManager;
            }
            set {
                this._LeftTimesManager = value;
            }
        }
        
        public uFrame.ECS.IEcsComponentManagerOf<TestField> TestFieldManager {
            get {
                return this._TestFieldManager;
            }
            set {
                this._TestFieldManager = value;
            }
        }
        
        public uFrame.ECS.IEcsComponentManagerOf<BuyButton> BuyButtonManager {
            get {
                return this._BuyButtonManager;
            }
            set {
                this._BuyButtonManager = value;
            }
        }
        
        public uFrame.ECS.IEcsComponentManagerOf<FightPetIcon> FightPetIconManager {
            get {
                return this._FightPetIconManager;
            }
            set {
                this._FightPetIconManager = value;
            }
        }
        
        public uFrame.ECS.IEcsComponentManagerOf<RankCell> RankCellManager {
            get {
                return this._RankCellManager;
            }
            set {
                this._RankCellManager = value;
            }
        }
        
        public uFrame.ECS.IEcsComponentManagerOf<ClickOnceButton> ClickOnceButtonManager {
            get {
                return this._ClickOnceButtonManager;
            }
            set {
                this._ClickOnceButtonManager = value;
            }
        }
        
        public uFrame.ECS.IEcsComponentManagerOf<Tree> TreeManager {
            get {
                return this._TreeManager;
            }
            set {
                this._TreeManager = value;
            }
        }
        
        /// <summary>
        /// The four PetInfo filters index or enumerate this property on each event, so it must be
        /// non-null from the end of Setup onward.
        /// </summary>
        public uFrame.ECS.IEcsComponentManagerOf<PetInfo> PetInfoManager {
            get {
                return this._PetInfoManager;
            }
            set {
                this._PetInfoManager = value;
            }
        }
        
        public uFrame.ECS.IEcsComponentManagerOf<FightPetInfo> FightPetInfoManager {
            get {
                return this._FightPetInfoManager;
            }
            set {
                this._FightPetInfoManager = value;
            }
        }
        
        public uFrame.ECS.IEcsComponentManagerOf<BombSelector> BombSelectorManager {
            get {
                return this._BombSelectorManager;
            }
            set {
                this._BombSelectorManager = value;
            }
        }
        
        public uFrame.ECS.IEcsComponentManagerOf<PopupInfoPanel> PopupInfoPanelManager {
            get {
                return this._PopupInfoPanelManager;
            }
            set {
                this._PopupInfoPanelManager = value;
            }
        }
        
        public uFrame.ECS.IEcsComponentManagerOf<VideoAdButton> VideoAdButtonManager {
            get {
                return this._VideoAdButtonManager;
            }
            set {
                this._VideoAdButtonManager = value;
            }
        }
        
        public uFrame.ECS.IEcsComponentManagerOf<GetRewardButton> GetRewardButtonManager {
            get {
                return this._GetRewardButtonManager;
            }
            set {
                this._GetRewardButtonManager = value;
            }
        }
        
        public uFrame.ECS.IEcsComponentManagerOf<NormalTab> NormalTabManager {
            get {
                return this._NormalTabManager;
            }
            set {
                this._NormalTabManager = value;
            }
        }
        
        public uFrame.ECS.IEcsComponentManagerOf<VipTip> VipTipManager {
            get {
                return this._VipTipManager;
            }
            set {
                this._VipTipManager = value;
            }
        }
        
        public uFrame.ECS.IEcsComponentManagerOf<TestMixButton> TestMixButtonManager {
            get {
                return this._TestMixButtonManager;
            }
            set {
                this._TestMixButtonManager = value;
            }
        }
        
        public uFrame.ECS.IEcsComponentManagerOf<BuyPetButton> BuyPetButtonManager {
            get {
                return this._BuyPetButtonManager;
            }
            set {
                this._BuyPetButtonManager = value;
            }
        }
        
        public uFrame.ECS.IEcsComponentManagerOf<NormalButton> NormalButtonManager {
            get {
                return this._NormalButtonManager;
            }
            set {
                this._NormalButtonManager = value;
            }
        }
        
        public uFrame.ECS.IEcsComponentManagerOf<FeedPetButton> FeedPetButtonManager {
            get {
                return this._FeedPetButtonManager;
            }
            set {
                this._FeedPetButtonManager = value;
            }
        }
        
        public uFrame.ECS.IEcsComponentManagerOf<RewardShow> RewardShowManager {
            get {
                return this._RewardShowManager;
            }
            set {
                this._RewardShowManager = value;
            }
        }
        
        public uFrame.ECS.IEcsComponentManagerOf<PayYYYButtonComponent> PayYYYButtonComponentManager {
            get {
                return this._PayYYYButtonComponentManager;
            }
            set {
                this._PayYYYButtonComponentManager = value;
            }
        }
        
        /// <summary>
        /// Uses the same base.Setup-first order and the same registration list as MRQDDlgBase, then
        /// adds four subscriptions. Three of them are on kernel events and one watches
        /// PetInfo.indexObservable.
        /// </summary>
        public override void Setup() {
            base.Setup();
            this.YYYCoinLabelManager = this.ComponentSystem.RegisterComponent<YYYCoinLabel>(28);
            this.ContinuousDaysManager = this.ComponentSystem.RegisterComponent<ContinuousDays>(41);
            this.PayYYYButtonManager = this.ComponentSystem.RegisterGroup<PayYYYButtonGroup, PayYYYButton>(0);
            this.WeightShowManager = this.ComponentSystem.RegisterComponent<WeightShow>(41);
            this.TipTextManager = this.ComponentSystem.RegisterComponent<TipText>(26);
            this.LeftTimesManager = this.ComponentSystem.RegisterComponent<LeftTimes>(42);
            this.TestFieldManager = this.ComponentSystem.RegisterComponent<TestField>(64);
            this.BuyButtonManager = this.ComponentSystem.RegisterComponent<BuyButton>(36);
            this.FightPetIconManager = this.ComponentSystem.RegisterComponent<FightPetIcon>(66);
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
            this.PayYYYButtonComponentManager = this.ComponentSystem.RegisterComponent<PayYYYButtonComponent>(33);
            // Every UpdateMsg is fanned out to all enabled PetInfo components. The subscription is
            // disposed together with this system.
            OnEvent<UpdateMsg>().Subscribe(( a ) => {
                PetDlgPetInfoUpdateMsgFilter(a);
            }).DisposeWith(this);
            ;
            // Watches indexObservable on each PetInfo. Unlike the ContinuousDays registration, no
            // current-value selector is supplied: the third argument is null.
            this.PropertyChangedEvent(new System.Func<PetInfo, System.IObservable<PropertyChangedEvent<int>>>(( Group ) => {
                return Group.indexObservable;
            }), new System.Action<PetInfo, PropertyChangedEvent<int>>(PetDlgPetInfoIndexChangedFilter), null, false);
            // UpdatePetsMsg is handled in the same way as UpdateMsg, with one handler call for
            // each enabled PetInfo component.
            OnEvent<UpdatePetsMsg>().Subscribe(( a ) => {
                PetDlgPetInfoUpdatePetsMsgFilter(a);
            }).DisposeWith(this);
            ;
            // EnableDispatcher events are routed by EntityId to the single PetInfo on that entity,
            // if one exists.
            OnEvent<EnableDispatcher>().Subscribe(( a ) => {
                PetDlgPetInfoOnEnableFilter(a);
            }).DisposeWith(this);
            ;
        }
        
        /// <summary>
        /// Empty hook, called once per enabled PetInfo for each UpdateMsg, in the order of
        /// PetInfoManager.Components.
        /// </summary>
        protected virtual void PetDlgPetInfoUpdateMsgHandler(UpdateMsg data, PetInfo group) {
        }
        
        /// <summary>
        /// Skips disabled components but keeps looping. A disabled entry only loses its own call
        /// and does not stop later entries from being handled.
        /// </summary>
        protected void PetDlgPetInfoUpdateMsgFilter(UpdateMsg data) {
            var groups = PetInfoManager.Components;
            for (int i = 0; (i < groups.Count); i++) {
                var group = groups[i];
                if ((group.Enabled == false)) {
                    continue;
                }
                this.PetDlgPetInfoUpdateMsgHandler(data, group);
            }
        }
        
        /// <summary>
        /// Empty hook for an index change on one PetInfo. It receives the changed component, the
        /// component found again by EntityId, and the raw change event.
        /// </summary>
        protected virtual void PetDlgPetInfoIndexChanged(PetInfo data, PetInfo group, PropertyChangedEvent<int> value) {
        }
        
        /// <summary>
        /// Drops the change if the entity no longer has a PetInfo in the manager or if that PetInfo
        /// is disabled. Otherwise it forwards the change unchanged.
        /// </summary>
        protected void PetDlgPetInfoIndexChangedFilter(PetInfo data, PropertyChangedEvent<int> value) {
            var group = PetInfoManager[data.EntityId];
            if ((group == null)) {
                return;
            }
            if ((group.Enabled == false)) {
                return;
            }
            this.PetDlgPetInfoIndexChanged(data, group, value);
        }
        
        /// <summary>
        /// Empty hook, called for every enabled PetInfo each time an UpdatePetsMsg arrives.
        /// </summary>
        protected virtual void PetDlgPetInfoUpdatePetsMsgHandler(UpdatePetsMsg data, PetInfo group) {
        }
        
        /// <summary>
        /// Uses the same broadcast pattern as the UpdateMsg filter. With two enabled and one
        /// disabled PetInfo, each UpdatePetsMsg produces two hook calls, and with an empty manager
        /// it produces none.
        /// </summary>
        protected void PetDlgPetInfoUpdatePetsMsgFilter(UpdatePetsMsg data) {
            var groups = PetInfoManager.Components;
            for (int i = 0; (i < groups.Count); i++) {
                var group = groups[i];
                if ((group.Enabled == false)) {
                    continue;
                }
                this.PetDlgPetInfoUpdatePetsMsgHandler(data, group);
            }
        }
        
        /// <summary>
        /// Empty hook that receives the EnableDispatcher event and the PetInfo on the same entity.
        /// The parameter is named source rather than group.
        /// </summary>
        protected virtual void PetDlgPetInfoOnEnableHandler(EnableDispatcher data, PetInfo source) {
        }
        
        /// <summary>
        /// The lookup uses the event's EntityId. An EnableDispatcher raised for an entity without a
        /// PetInfo, or for one whose PetInfo is disabled, ends here with no hook call.
        /// </summary>
        protected void PetDlgPetInfoOnEnableFilter(EnableDispatcher data) {
            var source = PetInfoManager[data.EntityId];
            if ((source == null)) {
                return;
            }
            if ((source.Enabled == false)) {
                return;
            }
            this.PetDlgPetInfoOnEnableHandler(data, source);
        }
    }
    
    /// <summary>
    /// Identifies the PetDlg loader with a fixed string of its own.
    /// </summary>
    [uFrameIdentifier("7f1088b8-03b8-4667-970d-1ae161b6bff0")]
    public class PetDlgLoader : uFrame.Kernel.SystemLoader {
        
        /// <summary>
        /// Adds a PetDlg system to the kernel through AddSystem each time Load runs.
        /// </summary>
        public override void Load() {
            this.AddSystem<PetDlg>();
        }
    }
}
