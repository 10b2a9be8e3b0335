/*
 * Registers the same twenty-six component managers, with the same arguments, as FXDlgBase, and
 * wires five event paths, each ending in an empty virtual handler that does nothing unless
 * overridden. Pointer clicks, enable events and changes to a FeedPetButton's index each pass
 * through a filter. The filter looks up the event's entity in the matching manager and drops the
 * event if the entity lacks that component or the component is disabled. UpdatePetsMsg is not tied
 * to one entity, so its filter walks every FightPetInfo instead and calls the handler once for
 * each enabled one. Setup assigns all managers before it makes any subscription, so the filters
 * always find their managers set. FeedDlgLoader adds the FeedDlg system.
 */
using System.Linq;
namespace GAME {
    using System;
    using UniRx;
    using Invert.Core;
    using Invert.Core.GraphDesigner;
    using UnityEngine;
    using UnityEngine.EventSystems;
    using UnityEngine.UI;
    using Invert.Core.GraphDesigner;
    using uFrame.ECS; 
    
    
    /// <summary>
    /// Shares FXDlgBase's field and property layout exactly but adds its own subscriptions. Nothing
    /// links the two classes, so a change to one's registrations is not carried over to the other.
    /// </summary>
    public class FeedDlgBase : EcsSystem {
        
        /// <summary>
        /// Backs YYYCoinLabelManager. Like every manager field here it is null until Setup assigns
        /// it, and the filters below index into several managers without a null check on the
        /// manager itself.
        /// </summary>
        private uFrame.ECS.IEcsComponentManagerOf<YYYCoinLabel> _YYYCoinLabelManager;
        
        private uFrame.ECS.IEcsComponentManagerOf<ContinuousDays> _ContinuousDaysManager;
        
        private uFrame.ECS.IEcsComponentManagerOf<PayYYYButton> _PayYYYButtonManager;
        
        private uFrame.ECS.IEcsComponentManagerOf<WeightShow> _WeightShowManager;
        
        private uFrame.ECS.IEcsComponentManagerOf<TipText> _TipTextManager;
        
        private uFrame.ECS.IEcsComponentManagerOf<LeftTimes> _LeftTimesManager;
        
        private uFrame.ECS.IEcsComponentManagerOf<TestField> _TestFieldManager;
        
        private uFrame.ECS.IEcsComponentManagerOf<BuyButton> _BuyButtonManager;
        
        /// <summary>
        /// Read by the FightPetIcon enable filter to decide whether the entity raising an enable
        /// event carries a FightPetIcon.
        /// </summary>
        private uFrame.ECS.IEcsComponentManagerOf<FightPetIcon> _FightPetIconManager;
        
        private uFrame.ECS.IEcsComponentManagerOf<RankCell> _RankCellManager;
        
        private uFrame.ECS.IEcsComponentManagerOf<ClickOnceButton> _ClickOnceButtonManager;
        
        private uFrame.ECS.IEcsComponentManagerOf<Tree> _TreeManager;
        
        private uFrame.ECS.IEcsComponentManagerOf<PetInfo> _PetInfoManager;
        
        /// <summary>
        /// Read by two paths: the UpdatePetsMsg filter iterates all of its components, and one
        /// enable filter looks up a single entity in it.
        /// </summary>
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
        
        /// <summary>
        /// Used both for pointer-click lookups and for the second lookup in the index-change
        /// filter.
        /// </summary>
        private uFrame.ECS.IEcsComponentManagerOf<FeedPetButton> _FeedPetButtonManager;
        
        private uFrame.ECS.IEcsComponentManagerOf<RewardShow> _RewardShowManager;
        
        private uFrame.ECS.IEcsComponentManagerOf<PayYYYButtonComponent> _PayYYYButtonComponentManager;
        
        /// <summary>
        /// Same pass-through accessors as in FXDlgBase. The public setter means that replacing a
        /// manager changes what the filters below look up from then on.
        /// </summary>
        public uFrame.ECS.IEcsComponentManagerOf<YYYCoinLabel> YYYCoinLabelManager {
            get {
                return _YYYCoinLabelManager;
            }
            set {
                _YYYCoinLabelManager = value;
            }
        }
        
        public uFrame.ECS.IEcsComponentManagerOf<ContinuousDays> ContinuousDaysManager {
            get {
                return _ContinuousDaysManager;
            }
            set {
                _ContinuousDaysManager = value;
            }
        }
        
        public uFrame.ECS.IEcsComponentManagerOf<PayYYYButton> PayYYYButtonManager {
            get {
                return _PayYYYButtonManager;
            }
            set {
                _PayYYYButtonManager = value;
            }
        }
        
        public uFrame.ECS.IEcsComponentManagerOf<WeightShow> WeightShowManager {
            get {
                return _WeightShowManager;
            }
            set {
                _WeightShowManager = value;
            }
        }
        
        public uFrame.ECS.IEcsComponentManagerOf<TipText> TipTextManager {
            get {
                return _TipTextManager;
            }
            set {
                _TipTextManager = value;
            }
        }
        
        public uFrame.ECS.IEcsComponentManagerOf<LeftTimes> LeftTimesManager {
            get {
                return _LeftTimesManager;
            }
            set {
                _LeftTimesManager = value;
            }
        }
        
        public uFrame.ECS.IEcsComponentManagerOf<TestField> TestFieldManager {
            get {
                return _TestFieldManager;
            }
            set {
                _TestFieldManager = value;
            }
        }
        
        public uFrame.ECS.IEcsComponentManagerOf<BuyButton> BuyButtonManager {
            get {
                return _BuyButtonManager;
            }
            set {
                _BuyButtonManager = value;
            }
        }
        
        public uFrame.ECS.IEcsComponentManagerOf<FightPetIcon> FightPetIconManager {
            get {
                return _FightPetIconManager;
            }
            set {
                _FightPetIconManager = value;
            }
        }
        
        public uFrame.ECS.IEcsComponentManagerOf<RankCell> RankCellManager {
            get {
                return _RankCellManager;
            }
            set {
                _RankCellManager = value;
            }
        }
        
        public uFrame.ECS.IEcsComponentManagerOf<ClickOnceButton> ClickOnceButtonManager {
            get {
                return _ClickOnceButtonManager;
            }
            set {
                _ClickOnceButtonManager = value;
            }
        }
        
        public uFrame.ECS.IEcsComponentManagerOf<Tree> TreeManager {
            get {
                return _TreeManager;
            }
            set {
                _TreeManager = value;
            }
        }
        
        public uFrame.ECS.IEcsComponentManagerOf<PetInfo> PetInfoManager {
            get {
                return _PetInfoManager;
            }
            set {
                _PetInfoManager = value;
            }
        }
        
        /// <summary>
        /// The filters reach this manager through the property, not the field, so a replacement set
        /// here is the one they use.
        /// </summary>
        public uFrame.ECS.IEcsComponentManagerOf<FightPetInfo> FightPetInfoManager {
            get {
                return _FightPetInfoManager;
            }
            set {
                _FightPetInfoManager = value;
            }
        }
        
        public uFrame.ECS.IEcsComponentManagerOf<BombSelector> BombSelectorManager {
            get {
                return _BombSelectorManager;
            }
            set {
                _BombSelectorManager = value;
            }
        }
        
        public uFrame.ECS.IEcsComponentManagerOf<PopupInfoPanel> PopupInfoPanelManager {
            get {
                return _PopupInfoPanelManager;
            }
            set {
                _PopupInfoPanelManager = value;
            }
        }
        
        public uFrame.ECS.IEcsComponentManagerOf<VideoAdButton> VideoAdButtonManager {
            get {
                return _VideoAdButtonManager;
            }
            set {
                _VideoAdButtonManager = value;
            }
        }
        
        public uFrame.ECS.IEcsComponentManagerOf<GetRewardButton> GetRewardButtonManager {
            get {
                return _GetRewardButtonManager;
            }
            set {
                _GetRewardButtonManager = value;
            }
        }
        
        public uFrame.ECS.IEcsComponentManagerOf<NormalTab> NormalTabManager {
            get {
                return _NormalTabManager;
            }
            set {
                _NormalTabManager = value;
            }
        }
        
        public uFrame.ECS.IEcsComponentManagerOf<VipTip> VipTipManager {
            get {
                return _VipTipManager;
            }
            set {
                _VipTipManager = value;
            }
        }
        
        public uFrame.ECS.IEcsComponentManagerOf<TestMixButton> TestMixButtonManager {
            get {
                return _TestMixButtonManager;
            }
            set {
                _TestMixButtonManager = value;
            }
        }
        
        public uFrame.ECS.IEcsComponentManagerOf<BuyPetButton> BuyPetButtonManager {
            get {
                return _BuyPetButtonManager;
            }
            set {
                _BuyPetButtonManager = value;
            }
        }
        
        public uFrame.ECS.IEcsComponentManagerOf<NormalButton> NormalButtonManager {
            get {
                return _NormalButtonManager;
            }
            set {
                _NormalButtonManager = value;
            }
        }
        
        public uFrame.ECS.IEcsComponentManagerOf<FeedPetButton> FeedPetButtonManager {
            get {
                return _FeedPetButtonManager;
            }
            set {
                _FeedPetButtonManager = value;
            }
        }
        
        public uFrame.ECS.IEcsComponentManagerOf<RewardShow> RewardShowManager {
            get {
                return _RewardShowManager;
            }
            set {
                _RewardShowManager = value;
            }
        }
        
        public uFrame.ECS.IEcsComponentManagerOf<PayYYYButtonComponent> PayYYYButtonComponentManager {
            get {
                return _PayYYYButtonComponentManager;
            }
            set {
                _PayYYYButtonComponentManager = value;
            }
        }
        
        /// <summary>
        /// Assigns every manager before making any subscription. By the time an event can reach a
        /// filter, that filter's manager property is already set.
        /// </summary>
        public override void Setup() {
            base.Setup();
            YYYCoinLabelManager = this.ComponentSystem.RegisterComponent<YYYCoinLabel>(28);
            ContinuousDaysManager = this.ComponentSystem.RegisterComponent<ContinuousDays>(41);
            // Group registration for PayYYYButton, identical to the FXDlgBase call.
            PayYYYButtonManager = this.ComponentSystem.RegisterGroup<PayYYYButtonGroup, PayYYYButton>(0);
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
            // Every PointerClickDispatcher on the stream goes to the FeedPetButton filter,
            // whatever entity it came from; the filter does the narrowing.
            this.OnEvent<uFrame.ECS.PointerClickDispatcher>().Subscribe(a=> { FeedDlgFeedPetButtonPointerClickFilter(a);}).DisposeWith(this);
            // A single UpdatePetsMsg subscription; its filter fans each message out to every
            // enabled FightPetInfo.
            this.OnEvent<UpdatePetsMsg>().Subscribe(a=> { FeedDlgFightPetInfoUpdatePetsMsgFilter(a);}).DisposeWith(this);
            // Two subscriptions share EnableDispatcher: one checks for a FightPetIcon and the
            // other for a FightPetInfo. An entity with both components therefore makes both
            // handlers run for one enable event, and an entity with neither is dropped by both.
            this.OnEvent<EnableDispatcher>().Subscribe(a=> { FeedDlgFightPetIconOnEnableFilter(a);}).DisposeWith(this);
            this.OnEvent<EnableDispatcher>().Subscribe(a=> { FeedDlgFightPetInfoOnEnableFilter(a);}).DisposeWith(this);
            // Watches each FeedPetButton's index through indexObservable and sends each change to
            // the index-change filter; the direct index selector and false are passed along to
            // PropertyChangedEvent as written.
            this.PropertyChangedEvent<FeedPetButton, int>(Group=> Group.indexObservable, FeedDlgFeedPetButtonIndexChangedFilter, Group=> Group.index, false);
        }

        /// <summary>
        /// Empty by default. It receives the click data together with the FeedPetButton already
        /// found for that entity and confirmed enabled.
        /// </summary>
        protected virtual void FeedDlgFeedPetButtonPointerClickHandler(uFrame.ECS.PointerClickDispatcher data, FeedPetButton source) {
        }
        
        /// <summary>
        /// Looks up the clicked entity's FeedPetButton by EntityId. A null result means the click
        /// came from an entity without that component, so the click is dropped. The handler runs
        /// only when the component exists and is enabled.
        /// </summary>
        protected void FeedDlgFeedPetButtonPointerClickFilter(uFrame.ECS.PointerClickDispatcher data) {
            FeedPetButton inst;
            inst = this.FeedPetButtonManager[data.EntityId];
            if ((inst == null)) {
                return;
            }
            // Disabled components are skipped, so switching Enabled off silences this button's
            // handler without touching the subscription.
            if (!inst.Enabled)
            {
                return;
            }
            this.FeedDlgFeedPetButtonPointerClickHandler(data, inst);
        }

        /// <summary>
        /// Called once for each enabled FightPetInfo on every UpdatePetsMsg; the group parameter is
        /// that single component, not the whole list.
        /// </summary>
        protected virtual void FeedDlgFightPetInfoUpdatePetsMsgHandler(UpdatePetsMsg data, FightPetInfo group) {
        }
        
        /// <summary>
        /// Iterates the manager's Components list by index and reads Count on each pass. With three
        /// FightPetInfo components where the second is disabled, the handler runs twice, for the
        /// first and the third. With an empty list it does not run.
        /// </summary>
        protected void FeedDlgFightPetInfoUpdatePetsMsgFilter(UpdatePetsMsg data) {
            var group = this.FightPetInfoManager.Components;
            for (int i = 0; (i < group.Count); i = (i + 1)) {
                // Disabled components stay in the list; they are skipped here, not removed.
                if (group[i].Enabled)
                {
                    this.FeedDlgFightPetInfoUpdatePetsMsgHandler(data, group[i]);
                }
            }
        }

        /// <summary>
        /// Receives an enable event only for entities that carry an enabled FightPetIcon.
        /// </summary>
        protected virtual void FeedDlgFightPetIconOnEnableHandler(EnableDispatcher data, FightPetIcon source) {
        }
        
        /// <summary>
        /// Same lookup-then-check pattern as the click filter, applied to FightPetIcon for each
        /// EnableDispatcher event.
        /// </summary>
        protected void FeedDlgFightPetIconOnEnableFilter(EnableDispatcher data) {
            FightPetIcon inst;
            inst = this.FightPetIconManager[data.EntityId];
            if ((inst == null)) {
                return;
            }
            if (!inst.Enabled)
            {
                return;
            }
            this.FeedDlgFightPetIconOnEnableHandler(data, inst);
        }

        /// <summary>
        /// Counterpart for FightPetInfo. It can run for the same event as the FightPetIcon handler
        /// when one entity carries both components.
        /// </summary>
        protected virtual void FeedDlgFightPetInfoOnEnableHandler(EnableDispatcher data, FightPetInfo source) {
        }
        
        /// <summary>
        /// Looks up the entity in FightPetInfoManager instead of iterating, so only the entity that
        /// raised the enable event is handled.
        /// </summary>
        protected void FeedDlgFightPetInfoOnEnableFilter(EnableDispatcher data) {
            FightPetInfo inst;
            inst = this.FightPetInfoManager[data.EntityId];
            if ((inst == null)) {
                return;
            }
            if (!inst.Enabled)
            {
                return;
            }
            this.FeedDlgFightPetInfoOnEnableHandler(data, inst);
        }

        /// <summary>
        /// Receives three things: data, the component the change came from; group, the component
        /// found again in FeedPetButtonManager for the same entity; and value, the change itself.
        /// </summary>
        protected virtual void FeedDlgFeedPetButtonIndexChanged(FeedPetButton data, FeedPetButton group, uFrame.ECS.PropertyChangedEvent<int> value) {
        }
        
        /// <summary>
        /// Before passing the change on, looks up the button again through FeedPetButtonManager by
        /// EntityId. If that lookup returns null or a disabled component, the index change is
        /// dropped.
        /// </summary>
        protected void FeedDlgFeedPetButtonIndexChangedFilter(FeedPetButton data, uFrame.ECS.PropertyChangedEvent<int> value) {
            var inst = this.FeedPetButtonManager[data.EntityId];
            if ((inst == null)) {
                return;
            }
            if (!inst.Enabled)
            {
                return;
            }
            this.FeedDlgFeedPetButtonIndexChanged(data, inst, value);
        }
    }
    
    /// <summary>
    /// Fixed uFrame identifier for this loader; the string is used as given.
    /// </summary>
    [uFrame.Attributes.uFrameIdentifier("2042430f-8462-4ad0-85a2-565b7087fe29")]
    public class FeedDlgLoader : uFrame.Kernel.SystemLoader {
        
        /// <summary>
        /// Adds the FeedDlg system when the loader runs and registers nothing else.
        /// </summary>
        public override void Load() {
            this.AddSystem<FeedDlg>();
        }
    }
}
