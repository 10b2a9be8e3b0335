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
    /// Marks this loader for uFrame. When systems load, it adds the system type GAME.InfoDlg to the
    /// kernel.
    /// </summary>
    [uFrameIdentifier("56a6aaad-2e07-4adc-a57d-857ba73b70ea")]
    public class InfoDlgLoader : SystemLoader
    {
        public override void Load()
        {
            this.AddSystem<global::GAME.InfoDlg>();
        }
    }

    /// <summary>
    /// This base system keeps one component manager per interface type and sends EnableDispatcher
    /// events to an empty virtual handler. Derived systems override the handler. The filter in this
    /// class decides which events reach it.
    /// </summary>
    public class InfoDlgBase : EcsSystem
    {
        /// <summary>
        /// These fields stay null until Setup assigns them. Code that reads a manager before Setup
        /// runs gets null.
        /// </summary>
        private global::uFrame.ECS.IEcsComponentManagerOf<global::YYYCoinLabel> _YYYCoinLabelManager;
         
        private global::uFrame.ECS.IEcsComponentManagerOf<global::ContinuousDays> _ContinuousDaysManager;
         
        private global::uFrame.ECS.IEcsComponentManagerOf<global::PayYYYButton> _PayYYYButtonManager;
         
        private global::uFrame.ECS.IEcsComponentManagerOf<global::WeightShow> _WeightShowManager;
         
        private global::uFrame.ECS.IEcsComponentManagerOf<global::TipText> _TipTextManager;
         
        private global::uFrame.ECS.IEcsComponentManagerOf<global::LeftTimes> _LeftTimesManager;
         
        private global::uFrame.ECS.IEcsComponentManagerOf<global::TestField> _TestFieldManager;
         
        private global::uFrame.ECS.IEcsComponentManagerOf<global::BuyButton> _BuyButtonManager;
         
        private global::uFrame.ECS.IEcsComponentManagerOf<global::FightPetIcon> _FightPetIconManager;
         
        private global::uFrame.ECS.IEcsComponentManagerOf<global::RankCell> _RankCellManager;
         
        private global::uFrame.ECS.IEcsComponentManagerOf<global::ClickOnceButton> _ClickOnceButtonManager;
         
        private global::uFrame.ECS.IEcsComponentManagerOf<global::Tree> _TreeManager;
         
        private global::uFrame.ECS.IEcsComponentManagerOf<global::PetInfo> _PetInfoManager;
         
        private global::uFrame.ECS.IEcsComponentManagerOf<global::FightPetInfo> _FightPetInfoManager;
         
        private global::uFrame.ECS.IEcsComponentManagerOf<global::BombSelector> _BombSelectorManager;
         
        private global::uFrame.ECS.IEcsComponentManagerOf<global::PopupInfoPanel> _PopupInfoPanelManager;
         
        private global::uFrame.ECS.IEcsComponentManagerOf<global::VideoAdButton> _VideoAdButtonManager;
         
        private global::uFrame.ECS.IEcsComponentManagerOf<global::GetRewardButton> _GetRewardButtonManager;
         
        private global::uFrame.ECS.IEcsComponentManagerOf<global::NormalTab> _NormalTabManager;
         
        private global::uFrame.ECS.IEcsComponentManagerOf<global::VipTip> _VipTipManager;
         
        private global::uFrame.ECS.IEcsComponentManagerOf<global::TestMixButton> _TestMixButtonManager;
         
        private global::uFrame.ECS.IEcsComponentManagerOf<global::BuyPetButton> _BuyPetButtonManager;
         
        private global::uFrame.ECS.IEcsComponentManagerOf<global::NormalButton> _NormalButtonManager;
         
        private global::uFrame.ECS.IEcsComponentManagerOf<global::FeedPetButton> _FeedPetButtonManager;
         
        private global::uFrame.ECS.IEcsComponentManagerOf<global::RewardShow> _RewardShowManager;
         
        private global::uFrame.ECS.IEcsComponentManagerOf<global::PayYYYButtonComponent> _PayYYYButtonComponentManager;

         
        /// <summary>
        /// The public setters let outside code replace a manager. Setup overwrites every one of
        /// them, so a value assigned earlier does not survive Setup.
        /// </summary>
        public global::uFrame.ECS.IEcsComponentManagerOf<global::YYYCoinLabel> YYYCoinLabelManager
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

         
        public global::uFrame.ECS.IEcsComponentManagerOf<global::ContinuousDays> ContinuousDaysManager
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

         
        public global::uFrame.ECS.IEcsComponentManagerOf<global::PayYYYButton> PayYYYButtonManager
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

         
        public global::uFrame.ECS.IEcsComponentManagerOf<global::WeightShow> WeightShowManager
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

         
        public global::uFrame.ECS.IEcsComponentManagerOf<global::TipText> TipTextManager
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

         
        public global::uFrame.ECS.IEcsComponentManagerOf<global::LeftTimes> LeftTimesManager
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

         
        public global::uFrame.ECS.IEcsComponentManagerOf<global::TestField> TestFieldManager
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

         
        public global::uFrame.ECS.IEcsComponentManagerOf<global::BuyButton> BuyButtonManager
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

         
        public global::uFrame.ECS.IEcsComponentManagerOf<global::FightPetIcon> FightPetIconManager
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

         
        public global::uFrame.ECS.IEcsComponentManagerOf<global::RankCell> RankCellManager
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

         
        public global::uFrame.ECS.IEcsComponentManagerOf<global::ClickOnceButton> ClickOnceButtonManager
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

         
        public global::uFrame.ECS.IEcsComponentManagerOf<global::Tree> TreeManager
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

         
        public global::uFrame.ECS.IEcsComponentManagerOf<global::PetInfo> PetInfoManager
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

         
        public global::uFrame.ECS.IEcsComponentManagerOf<global::FightPetInfo> FightPetInfoManager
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

         
        public global::uFrame.ECS.IEcsComponentManagerOf<global::BombSelector> BombSelectorManager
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

         
        public global::uFrame.ECS.IEcsComponentManagerOf<global::PopupInfoPanel> PopupInfoPanelManager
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

         
        public global::uFrame.ECS.IEcsComponentManagerOf<global::VideoAdButton> VideoAdButtonManager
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

         
        public global::uFrame.ECS.IEcsComponentManagerOf<global::GetRewardButton> GetRewardButtonManager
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

         
        public global::uFrame.ECS.IEcsComponentManagerOf<global::NormalTab> NormalTabManager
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

         
        public global::uFrame.ECS.IEcsComponentManagerOf<global::VipTip> VipTipManager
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

         
        public global::uFrame.ECS.IEcsComponentManagerOf<global::TestMixButton> TestMixButtonManager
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

         
        public global::uFrame.ECS.IEcsComponentManagerOf<global::BuyPetButton> BuyPetButtonManager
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

         
        public global::uFrame.ECS.IEcsComponentManagerOf<global::NormalButton> NormalButtonManager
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

         
        public global::uFrame.ECS.IEcsComponentManagerOf<global::FeedPetButton> FeedPetButtonManager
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

         
        public global::uFrame.ECS.IEcsComponentManagerOf<global::RewardShow> RewardShowManager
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

         
        public global::uFrame.ECS.IEcsComponentManagerOf<global::PayYYYButtonComponent> PayYYYButtonComponentManager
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
        /// Every manager is assigned before the EnableDispatcher subscription is made. Because of
        /// that order, no event can reach the filter while PopupInfoPanelManager is still null. If
        /// the subscription moved above the registrations, that guarantee would be lost.
        /// </summary>
        public override void Setup()
        {
            base.Setup();

            // Register all components 
            YYYCoinLabelManager = this.ComponentSystem.RegisterComponent<global::YYYCoinLabel>(28);
            // IntroductionDlgBase registers the same types with the same integer arguments. If a
            // number changes here, change it there as well so both systems register each type the
            // same way.
            ContinuousDaysManager = this.ComponentSystem.RegisterComponent<global::ContinuousDays>(41);
            // PayYYYButton is the only type registered as a group, through PayYYYButtonGroup with
            // argument 0. Every other type uses RegisterComponent.
            PayYYYButtonManager = this.ComponentSystem.RegisterGroup<global::PayYYYButtonGroup, global::PayYYYButton>(0);
            WeightShowManager = this.ComponentSystem.RegisterComponent<global::WeightShow>(41);
            TipTextManager = this.ComponentSystem.RegisterComponent<global::TipText>(26);
            LeftTimesManager = this.ComponentSystem.RegisterComponent<global::LeftTimes>(42);
            TestFieldManager = this.ComponentSystem.RegisterComponent<global::TestField>(64);
            BuyButtonManager = this.ComponentSystem.RegisterComponent<global::BuyButton>(36);
            FightPetIconManager = this.ComponentSystem.RegisterComponent<global::FightPetIcon>(66);
            RankCellManager = this.ComponentSystem.RegisterComponent<global::RankCell>(54);
            ClickOnceButtonManager = this.ComponentSystem.RegisterComponent<global::ClickOnceButton>(49);
            TreeManager = this.ComponentSystem.RegisterComponent<global::Tree>(40);
            PetInfoManager = this.ComponentSystem.RegisterComponent<global::PetInfo>(37);
            FightPetInfoManager = this.ComponentSystem.RegisterComponent<global::FightPetInfo>(40);
            BombSelectorManager = this.ComponentSystem.RegisterComponent<global::BombSelector>(62);
            PopupInfoPanelManager = this.ComponentSystem.RegisterComponent<global::PopupInfoPanel>(42);
            VideoAdButtonManager = this.ComponentSystem.RegisterComponent<global::VideoAdButton>(67);
            GetRewardButtonManager = this.ComponentSystem.RegisterComponent<global::GetRewardButton>(30);
            NormalTabManager = this.ComponentSystem.RegisterComponent<global::NormalTab>(61);
            VipTipManager = this.ComponentSystem.RegisterComponent<global::VipTip>(57);
            TestMixButtonManager = this.ComponentSystem.RegisterComponent<global::TestMixButton>(63);
            BuyPetButtonManager = this.ComponentSystem.RegisterComponent<global::BuyPetButton>(38);
            NormalButtonManager = this.ComponentSystem.RegisterComponent<global::NormalButton>(11);
            FeedPetButtonManager = this.ComponentSystem.RegisterComponent<global::FeedPetButton>(39);
            RewardShowManager = this.ComponentSystem.RegisterComponent<global::RewardShow>(43);
            PayYYYButtonComponentManager = this.ComponentSystem.RegisterComponent<global::PayYYYButtonComponent>(33);

            // Register all events & commands
            this.OnEvent<global::EnableDispatcher>().Subscribe(_=>InfoDlgPopupInfoPanelOnEnableFilter(_)).DisposeWith(this);
        }

        /// <summary>
        /// This handler is empty here. An override runs only for entities that have a
        /// PopupInfoPanel whose Enabled flag is true when the event is handled.
        /// </summary>
        protected virtual void InfoDlgPopupInfoPanelOnEnableHandler(global::EnableDispatcher data, global::PopupInfoPanel source)
        {
        }
        
        /// <summary>
        /// Every EnableDispatcher arrives here, whatever entity raised it. The lookup by EntityId
        /// is what limits handling to panel entities.
        /// </summary>
        protected void InfoDlgPopupInfoPanelOnEnableFilter(global::EnableDispatcher data)
        {
            // The result depends on data.EntityId. An entity without a PopupInfoPanel produces no
            // handler call.
            var source = PopupInfoPanelManager[data.EntityId];
            // A null result is treated as "not a panel", and the event is dropped without an
            // error.
            if (source == null)
            {
                return;
            }
            // A panel that is present but has Enabled set to false is skipped, so its enable
            // events never reach the handler.
            if (!source.Enabled)
            {
                return;
            }
            // The event and the looked-up panel are passed together, so an override does not have
            // to repeat the lookup.
            this.InfoDlgPopupInfoPanelOnEnableHandler(data, source);
        }
    }
}
