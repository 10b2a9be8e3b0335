/*
 * Registers twenty-five component types and one group with the component system during Setup,
 * keeps each returned manager, and then subscribes to two event types. Each GetRewardMsg feeds two
 * paths: one hook that runs once per message, and one that runs once for every enabled Tree
 * component. Each EnableDispatcher is matched by entity id against the VipTip and Tree managers,
 * and the matching hook runs only when that entity holds an enabled component of that type. All
 * hooks here are empty virtual methods, and the loader at the end adds the derived YQSDlg rather
 * than this base, so overrides in YQSDlg decide what each event actually does.
 */
namespace GAME
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using UniRx;
    using UnityEngine;
    using uFrame.Attributes;
    using uFrame.ECS.Serialization;
    using uFrame.ECS;
    using uFrame.ECS.Unity.Events;
    using uFrame.Kernel;
    using uFrame.Kernel.Serialization;
    using uFrame.Logging;
    /// <summary>
    /// This is the base class for the generated YQSDlg. This class contains all of the
    /// interfaces, properties, fields, and elements that can be used within this system
    /// 
    /// Derived Classes: YQSDlg
    /// </summary>
    public class YQSDlgBase : uFrame.ECS.EcsSystem
    {
        /// <summary>
        /// Every manager field below starts as null and is assigned once in Setup, so anything
        /// reading a manager before Setup has run gets null.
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
        /// The properties are plain get/set wrappers with no checks; assigning one from outside
        /// replaces the manager the filters below read on the next event.
        /// </summary>
        public uFrame.ECS.IEcsComponentManagerOf<YYYCoinLabel> YYYCoinLabelManager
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
        
        public uFrame.ECS.IEcsComponentManagerOf<ContinuousDays> ContinuousDaysManager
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
        
        public uFrame.ECS.IEcsComponentManagerOf<PayYYYButton> PayYYYButtonManager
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
        
        public uFrame.ECS.IEcsComponentManagerOf<WeightShow> WeightShowManager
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
        
        public uFrame.ECS.IEcsComponentManagerOf<TipText> TipTextManager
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
        
        public uFrame.ECS.IEcsComponentManagerOf<LeftTimes> LeftTimesManager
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
        
        public uFrame.ECS.IEcsComponentManagerOf<TestField> TestFieldManager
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
        
        public uFrame.ECS.IEcsComponentManagerOf<BuyButton> BuyButtonManager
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
        
        public uFrame.ECS.IEcsComponentManagerOf<FightPetIcon> FightPetIconManager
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
        
        public uFrame.ECS.IEcsComponentManagerOf<RankCell> RankCellManager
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
        
        public uFrame.ECS.IEcsComponentManagerOf<ClickOnceButton> ClickOnceButtonManager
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
        
        /// <summary>
        /// TreeManager is read afresh on every GetRewardMsg and every EnableDispatcher, so whatever
        /// this property holds at event time is what the Tree filters iterate or index.
        /// </summary>
        public uFrame.ECS.IEcsComponentManagerOf<Tree> TreeManager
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
        
        public uFrame.ECS.IEcsComponentManagerOf<PetInfo> PetInfoManager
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
        
        public uFrame.ECS.IEcsComponentManagerOf<FightPetInfo> FightPetInfoManager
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
        
        public uFrame.ECS.IEcsComponentManagerOf<BombSelector> BombSelectorManager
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
        
        public uFrame.ECS.IEcsComponentManagerOf<PopupInfoPanel> PopupInfoPanelManager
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
        
        public uFrame.ECS.IEcsComponentManagerOf<VideoAdButton> VideoAdButtonManager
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
        
        public uFrame.ECS.IEcsComponentManagerOf<GetRewardButton> GetRewardButtonManager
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
        
        public uFrame.ECS.IEcsComponentManagerOf<NormalTab> NormalTabManager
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
        
        /// <summary>
        /// VipTipManager is indexed by entity id in the VipTip enable filter, so replacing it
        /// changes which VipTip components can reach the hook.
        /// </summary>
        public uFrame.ECS.IEcsComponentManagerOf<VipTip> VipTipManager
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
        
        public uFrame.ECS.IEcsComponentManagerOf<TestMixButton> TestMixButtonManager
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
        
        public uFrame.ECS.IEcsComponentManagerOf<BuyPetButton> BuyPetButtonManager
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
        
        public uFrame.ECS.IEcsComponentManagerOf<NormalButton> NormalButtonManager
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
        
        public uFrame.ECS.IEcsComponentManagerOf<FeedPetButton> FeedPetButtonManager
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
        
        public uFrame.ECS.IEcsComponentManagerOf<RewardShow> RewardShowManager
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
        
        public uFrame.ECS.IEcsComponentManagerOf<PayYYYButtonComponent> PayYYYButtonComponentManager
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
        /// Setup assigns every manager before making any subscription, so by the time any filter
        /// runs, the TreeManager and VipTipManager it reads are already set.
        /// </summary>
        public override void Setup()
        {
            // The inherited setup runs first, before this method touches ComponentSystem or
            // OnEvent.
            base.Setup();
            // Each call returns the manager for one type, which is stored in the matching
            // property; the uint argument is passed through as written, and the lines that follow
            // repeat this pattern for each type.
            this.YYYCoinLabelManager = this.ComponentSystem.RegisterComponent<YYYCoinLabel>(((uint)(28)));
            this.ContinuousDaysManager = this.ComponentSystem.RegisterComponent<ContinuousDays>(((uint)(41)));
            // PayYYYButton is the only entry registered through RegisterGroup, with
            // PayYYYButtonGroup as the group type, yet its manager is still typed as a manager of
            // PayYYYButton like the others.
            this.PayYYYButtonManager = this.ComponentSystem.RegisterGroup<PayYYYButtonGroup, PayYYYButton>(((uint)(0)));
            this.WeightShowManager = this.ComponentSystem.RegisterComponent<WeightShow>(((uint)(41)));
            this.TipTextManager = this.ComponentSystem.RegisterComponent<TipText>(((uint)(26)));
            this.LeftTimesManager = this.ComponentSystem.RegisterComponent<LeftTimes>(((uint)(42)));
            this.TestFieldManager = this.ComponentSystem.RegisterComponent<TestField>(((uint)(64)));
            this.BuyButtonManager = this.ComponentSystem.RegisterComponent<BuyButton>(((uint)(36)));
            this.FightPetIconManager = this.ComponentSystem.RegisterComponent<FightPetIcon>(((uint)(66)));
            this.RankCellManager = this.ComponentSystem.RegisterComponent<RankCell>(((uint)(54)));
            this.ClickOnceButtonManager = this.ComponentSystem.RegisterComponent<ClickOnceButton>(((uint)(49)));
            this.TreeManager = this.ComponentSystem.RegisterComponent<Tree>(((uint)(40)));
            this.PetInfoManager = this.ComponentSystem.RegisterComponent<PetInfo>(((uint)(37)));
            this.FightPetInfoManager = this.ComponentSystem.RegisterComponent<FightPetInfo>(((uint)(40)));
            this.BombSelectorManager = this.ComponentSystem.RegisterComponent<BombSelector>(((uint)(62)));
            this.PopupInfoPanelManager = this.ComponentSystem.RegisterComponent<PopupInfoPanel>(((uint)(42)));
            this.VideoAdButtonManager = this.ComponentSystem.RegisterComponent<VideoAdButton>(((uint)(67)));
            this.GetRewardButtonManager = this.ComponentSystem.RegisterComponent<GetRewardButton>(((uint)(30)));
            this.NormalTabManager = this.ComponentSystem.RegisterComponent<NormalTab>(((uint)(61)));
            this.VipTipManager = this.ComponentSystem.RegisterComponent<VipTip>(((uint)(57)));
            this.TestMixButtonManager = this.ComponentSystem.RegisterComponent<TestMixButton>(((uint)(63)));
            this.BuyPetButtonManager = this.ComponentSystem.RegisterComponent<BuyPetButton>(((uint)(38)));
            this.NormalButtonManager = this.ComponentSystem.RegisterComponent<NormalButton>(((uint)(11)));
            this.FeedPetButtonManager = this.ComponentSystem.RegisterComponent<FeedPetButton>(((uint)(39)));
            this.RewardShowManager = this.ComponentSystem.RegisterComponent<RewardShow>(((uint)(43)));
            this.PayYYYButtonComponentManager = this.ComponentSystem.RegisterComponent<PayYYYButtonComponent>(((uint)(33)));
            // GetRewardMsg gets two independent subscriptions, so every message drives both the
            // once-per-message hook and the per-Tree hook; DisposeWith(this) ties each
            // subscription to this system so it ends when the system is disposed.
            this.OnEvent<GetRewardMsg>().Subscribe<GetRewardMsg>(((System.Action<GetRewardMsg>)((a) => {
                        this.YQSDlgGetRewardMsgFilter(a);
                    }))).DisposeWith(this);
            // This second GetRewardMsg subscription fans the same message out over the Tree
            // components instead of handling it once.
            this.OnEvent<GetRewardMsg>().Subscribe<GetRewardMsg>(((System.Action<GetRewardMsg>)((a) => {
                        this.YQSDlgTreeGetRewardMsgFilter(a);
                    }))).DisposeWith(this);
            // EnableDispatcher also gets two subscriptions, so an entity that holds both an
            // enabled VipTip and an enabled Tree triggers both hooks from one event.
            this.OnEvent<EnableDispatcher>().Subscribe<EnableDispatcher>(((System.Action<EnableDispatcher>)((a) => {
                        this.YQSDlgVipTipOnEnableFilter(a);
                    }))).DisposeWith(this);
            this.OnEvent<EnableDispatcher>().Subscribe<EnableDispatcher>(((System.Action<EnableDispatcher>)((a) => {
                        this.YQSDlgTreeOnEnableFilter(a);
                    }))).DisposeWith(this);
        }
        
        /// <summary>
        /// Empty in the base; an override in the derived system receives every GetRewardMsg with no
        /// filtering at all.
        /// </summary>
        protected virtual void YQSDlgGetRewardMsgHandler(GetRewardMsg data)
        {
        }

        /// <summary>
        /// Unlike the other filters, this one checks nothing and forwards each message straight to
        /// the hook, even when no component exists.
        /// </summary>
        protected void YQSDlgGetRewardMsgFilter(GetRewardMsg data)
        {
            this.YQSDlgGetRewardMsgHandler(data);
        }

        /// <summary>
        /// Called once per enabled Tree for a single message; the parameter named group is one Tree
        /// component, not a collection.
        /// </summary>
        protected virtual void YQSDlgTreeGetRewardMsgHandler(GetRewardMsg data, Tree group)
        {
        }

        /// <summary>
        /// The hook is called once per enabled Tree in list order. For example, with three Trees
        /// where the middle one is disabled, one message produces two hook calls, for the first and
        /// third Trees. With an empty list, the hook is never called.
        /// </summary>
        protected void YQSDlgTreeGetRewardMsgFilter(GetRewardMsg data)
        {
            // The list is taken by reference from the manager, not copied, so the loop walks the
            // manager's own list.
            System.Collections.Generic.List<Tree> components = this.TreeManager.Components;
            // The loop reads Count again on every pass rather than caching it, so the loop bound
            // follows the list's size at each step.
            for (int i = 0; (i < components.Count); i = (i + 1))
            {
                // Disabled Trees are skipped silently and do not stop the loop.
                if (components[i].Enabled)
                {
                    this.YQSDlgTreeGetRewardMsgHandler(data, components[i]);
                }
            }
        }

        /// <summary>
        /// Receives the event together with the VipTip found on the event's entity; it runs only
        /// after the filter below has passed.
        /// </summary>
        protected virtual void YQSDlgVipTipOnEnableHandler(EnableDispatcher data, VipTip source)
        {
        }

        /// <summary>
        /// Only the entity named by data.EntityId is considered, unlike the Tree reward filter,
        /// which visits every Tree.
        /// </summary>
        protected void YQSDlgVipTipOnEnableFilter(EnableDispatcher data)
        {
            // The indexer result is treated as possibly null, which here means the entity has no
            // VipTip registered with this manager.
            VipTip source = this.VipTipManager[data.EntityId];
            if ((source == null))
            {
                // The event is dropped with no hook call when the entity has no VipTip.
                return;
            }
            // A VipTip that exists but is disabled is also ignored, so the hook only ever sees
            // enabled components.
            if (!source.Enabled)
            {
                return;
            }
            this.YQSDlgVipTipOnEnableHandler(data, source);
        }

        /// <summary>
        /// Receives the event and the Tree on the event's entity; a Tree override can therefore
        /// react both here and in the per-Tree GetRewardMsg hook.
        /// </summary>
        protected virtual void YQSDlgTreeOnEnableHandler(EnableDispatcher data, Tree source)
        {
        }

        /// <summary>
        /// Same lookup, null check and enabled check as the VipTip filter, applied to TreeManager.
        /// </summary>
        protected void YQSDlgTreeOnEnableFilter(EnableDispatcher data)
        {
            // The lookup is by the event's entity id, so only that one Tree can reach the hook,
            // whatever other Trees exist.
            Tree source = this.TreeManager[data.EntityId];
            if ((source == null))
            {
                // No Tree on the entity means no hook call.
                return;
            }
            if (!source.Enabled)
            {
                // A disabled Tree is skipped here just as it is in the reward loop.
                return;
            }
            this.YQSDlgTreeOnEnableHandler(data, source);
        }
    }
    
    /// <summary>
    /// This class is auto-generated and should never need to be edited.  It handles the
    /// loading of the YQSDlg and YQSDlgBase
    /// <see cref="YQSDlg"/>
    /// <see cref="YQSDlgBase"/>
    /// </summary>
    [uFrameIdentifier("1c69a7a3-5b53-4a60-8d85-c26c213676bc")]
    public class YQSDlgLoader : SystemLoader
    {
        /// <summary>
        /// Load registers the derived YQSDlg rather than YQSDlgBase, so the base's Setup and
        /// filters run through YQSDlg's instance, and its overrides of the empty hooks take effect.
        /// </summary>
        public override void Load()
        {
            // Only this one system is added; the loader does no other setup.
            this.AddSystem<YQSDlg>();
        }
    }
}
