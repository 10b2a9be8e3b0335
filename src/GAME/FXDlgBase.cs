/*
 * Registers twenty-six component managers with the component system and keeps each one, then sends
 * every LoginMsg event to an overridable handler. Setup does all the wiring. It calls the base
 * setup, fills each manager property in turn, and subscribes to LoginMsg, tying that subscription
 * to this system's disposal. A LoginMsg goes from the event stream to FXDlgLoginMsgFilter and then
 * to the virtual FXDlgLoginMsgHandler, whose body here is empty, so any effect comes from an
 * override. FXDlgLoader is the kernel-facing piece that adds the FXDlg system when it loads.
 */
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
    /// Derives from EcsSystem and overrides its Setup; nothing in this class calls Setup itself,
    /// and every manager below stays null until Setup has run.
    /// </summary>
    public class FXDlgBase : EcsSystem {
        
        /// <summary>
        /// Each private field in this run backs the matching public property below and holds the
        /// manager returned by the component system during Setup; a null here means Setup has not
        /// assigned it yet.
        /// </summary>
        private uFrame.ECS.IEcsComponentManagerOf<YYYCoinLabel> _YYYCoinLabelManager;
        
        private uFrame.ECS.IEcsComponentManagerOf<ContinuousDays> _ContinuousDaysManager;
        
        /// <summary>
        /// Unlike its neighbours, this manager is filled through RegisterGroup with
        /// PayYYYButtonGroup rather than RegisterComponent, yet it is typed to PayYYYButton.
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
        
        /// <summary>
        /// Kept apart from _PayYYYButtonManager: it holds PayYYYButtonComponent, a different type
        /// with its own RegisterComponent call.
        /// </summary>
        private uFrame.ECS.IEcsComponentManagerOf<PayYYYButtonComponent> _PayYYYButtonComponentManager;
        
        /// <summary>
        /// Plain pass-through to the backing field with no checks. Because the setter is public,
        /// any code holding this system can swap the manager after Setup, and later reads see the
        /// new one.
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
        
        /// <summary>
        /// Returns whatever RegisterGroup handed back in Setup; the property is typed to the
        /// PayYYYButton manager, not to the group type.
        /// </summary>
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
        
        /// <summary>
        /// Last of the accessor pairs. Like the rest, it neither creates nor validates a manager,
        /// so a read before Setup returns null.
        /// </summary>
        public uFrame.ECS.IEcsComponentManagerOf<PayYYYButtonComponent> PayYYYButtonComponentManager {
            get {
                return _PayYYYButtonComponentManager;
            }
            set {
                _PayYYYButtonComponentManager = value;
            }
        }
        
        /// <summary>
        /// Runs the base setup first, then assigns each manager property from this.ComponentSystem,
        /// and only after that subscribes to LoginMsg. Each registration's integer argument goes to
        /// the component system as written.
        /// </summary>
        public override void Setup() {
            base.Setup();
            // Each line registers one component type and stores the returned manager through its
            // property setter. No line reads another line's result, so the order only fixes the
            // order of registration.
            YYYCoinLabelManager = this.ComponentSystem.RegisterComponent<YYYCoinLabel>(28);
            ContinuousDaysManager = this.ComponentSystem.RegisterComponent<ContinuousDays>(41);
            // The only group registration here: PayYYYButtonGroup is registered with PayYYYButton
            // as its component type, and the returned manager is stored in PayYYYButtonManager.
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
            // Subscribes to every LoginMsg on the event stream, and the lambda only forwards to
            // FXDlgLoginMsgFilter. DisposeWith(this) ties the subscription's lifetime to this
            // system, so the subscription ends when the system is disposed.
            this.OnEvent<LoginMsg>().Subscribe(a=> { FXDlgLoginMsgFilter(a);}).DisposeWith(this);
        }

        /// <summary>
        /// Empty here, so a LoginMsg that reaches this point has no effect unless a subclass
        /// overrides it. An override receives the event as delivered, with no entity lookup or
        /// enabled check.
        /// </summary>
        protected virtual void FXDlgLoginMsgHandler(LoginMsg data) {
        }
        
        /// <summary>
        /// The step between the subscription and the handler, and it passes every LoginMsg straight
        /// through. LoginMsg is not matched to any entity here, so there is no component to look up
        /// and no disabled case to skip.
        /// </summary>
        protected void FXDlgLoginMsgFilter(LoginMsg data) {
            this.FXDlgLoginMsgHandler(data);
        }
    }
    
    /// <summary>
    /// The attribute gives this loader a fixed string identifier for uFrame; the value is used as
    /// given.
    /// </summary>
    [uFrame.Attributes.uFrameIdentifier("98d98e90-ddf8-4107-acb9-6fa3cfb5128a")]
    public class FXDlgLoader : uFrame.Kernel.SystemLoader {
        
        /// <summary>
        /// Called when the loader runs; it adds the FXDlg system and registers nothing else.
        /// </summary>
        public override void Load() {
            this.AddSystem<FXDlg>();
        }
    }
}
