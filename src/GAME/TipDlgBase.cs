/*
 * Sets up a system that registers managers for a large set of dialog and UI component types and
 * routes TipText and ShowTipMsg events to overridable handlers. Setup fills every manager property
 * first and then subscribes to three sources: creation of a TipText, a ShowTipMsg event, and
 * changes to a TipText's tip value. The creation and change paths look the TipText up again by
 * entity id and stop when it is absent or disabled. ShowTipMsg is forwarded as is. All handlers
 * have empty bodies, so behaviour comes only from overrides, and the loader adds a TipDlg system
 * to the kernel.
 */
namespace GAME{
	using System;
	using UnityEngine;
	using uFrame.ECS;
	using uFrame.Kernel;
	using UniRx;
	using UnityEngine.EventSystems;
/// <summary>
/// Each manager is stored in a private field behind a public get/set property, so a subclass or
/// outside code can read or replace it after Setup. The filters in this class read only
/// TipTextManager.
/// </summary>
public  class TipDlgBase : uFrame.ECS.EcsSystem {
        
        private uFrame.ECS.IEcsComponentManagerOf<YYYCoinLabel> _YYYCoinLabelManager ;
        public uFrame.ECS.IEcsComponentManagerOf<YYYCoinLabel> YYYCoinLabelManager { get {return _YYYCoinLabelManager;} set {_YYYCoinLabelManager = value;} }        
        private uFrame.ECS.IEcsComponentManagerOf<ContinuousDays> _ContinuousDaysManager = null;
        public uFrame.ECS.IEcsComponentManagerOf<ContinuousDays> ContinuousDaysManager { get {return _ContinuousDaysManager;} set {_ContinuousDaysManager = value;} }
        private uFrame.ECS.IEcsComponentManagerOf<PayYYYButton> _PayYYYButtonManager ;
        public uFrame.ECS.IEcsComponentManagerOf<PayYYYButton> PayYYYButtonManager { get {return _PayYYYButtonManager;} set {_PayYYYButtonManager = value;} }
        
        private uFrame.ECS.IEcsComponentManagerOf<WeightShow> _WeightShowManager = null;
        public uFrame.ECS.IEcsComponentManagerOf<WeightShow> WeightShowManager { get {return _WeightShowManager;} set {_WeightShowManager = value;} }
        
        private uFrame.ECS.IEcsComponentManagerOf<TipText> _TipTextManager = null;
        public uFrame.ECS.IEcsComponentManagerOf<TipText> TipTextManager { get {return _TipTextManager;} set {_TipTextManager = value;} }
        private uFrame.ECS.IEcsComponentManagerOf<LeftTimes> _LeftTimesManager ;
        public uFrame.ECS.IEcsComponentManagerOf<LeftTimes> LeftTimesManager { get {return _LeftTimesManager;} set {_LeftTimesManager = value;} }
        
        private uFrame.ECS.IEcsComponentManagerOf<TestField> _TestFieldManager = null;
        public uFrame.ECS.IEcsComponentManagerOf<TestField> TestFieldManager { get {return _TestFieldManager;} set {_TestFieldManager = value;} }
        
        private uFrame.ECS.IEcsComponentManagerOf<BuyButton> _BuyButtonManager = null;
        public uFrame.ECS.IEcsComponentManagerOf<BuyButton> BuyButtonManager { get {return _BuyButtonManager;} set {_BuyButtonManager = value;} }
        
        private uFrame.ECS.IEcsComponentManagerOf<FightPetIcon> _FightPetIconManager = null;
        public uFrame.ECS.IEcsComponentManagerOf<FightPetIcon> FightPetIconManager { get {return _FightPetIconManager;} set {_FightPetIconManager = value;} }
        
        private uFrame.ECS.IEcsComponentManagerOf<RankCell> _RankCellManager = null;
        public uFrame.ECS.IEcsComponentManagerOf<RankCell> RankCellManager { get {return _RankCellManager;} set {_RankCellManager = value;} }
        
        private uFrame.ECS.IEcsComponentManagerOf<ClickOnceButton> _ClickOnceButtonManager = null;
        public uFrame.ECS.IEcsComponentManagerOf<ClickOnceButton> ClickOnceButtonManager { get {return _ClickOnceButtonManager;} set {_ClickOnceButtonManager = value;} }
        
        private uFrame.ECS.IEcsComponentManagerOf<Tree> _TreeManager = null;
        public uFrame.ECS.IEcsComponentManagerOf<Tree> TreeManager { get {return _TreeManager;} set {_TreeManager = value;} }
        
        private uFrame.ECS.IEcsComponentManagerOf<PetInfo> _PetInfoManager = null;
        public uFrame.ECS.IEcsComponentManagerOf<PetInfo> PetInfoManager { get {return _PetInfoManager;} set {_PetInfoManager = value;} }
        
        private uFrame.ECS.IEcsComponentManagerOf<FightPetInfo> _FightPetInfoManager = null;
        public uFrame.ECS.IEcsComponentManagerOf<FightPetInfo> FightPetInfoManager { get {return _FightPetInfoManager;} set {_FightPetInfoManager = value;} }
        
        private uFrame.ECS.IEcsComponentManagerOf<BombSelector> _BombSelectorManager = null;
        public uFrame.ECS.IEcsComponentManagerOf<BombSelector> BombSelectorManager { get {return _BombSelectorManager;} set {_BombSelectorManager = value;} }
        
        private uFrame.ECS.IEcsComponentManagerOf<PopupInfoPanel> _PopupInfoPanelManager = null;
        public uFrame.ECS.IEcsComponentManagerOf<PopupInfoPanel> PopupInfoPanelManager { get {return _PopupInfoPanelManager;} set {_PopupInfoPanelManager = value;} }
        
        private uFrame.ECS.IEcsComponentManagerOf<VideoAdButton> _VideoAdButtonManager = null;
        public uFrame.ECS.IEcsComponentManagerOf<VideoAdButton> VideoAdButtonManager { get {return _VideoAdButtonManager;} set {_VideoAdButtonManager = value;} }
        
        private uFrame.ECS.IEcsComponentManagerOf<GetRewardButton> _GetRewardButtonManager = null;
        public uFrame.ECS.IEcsComponentManagerOf<GetRewardButton> GetRewardButtonManager { get {return _GetRewardButtonManager;} set {_GetRewardButtonManager = value;} }
        
        private uFrame.ECS.IEcsComponentManagerOf<NormalTab> _NormalTabManager = null;
        public uFrame.ECS.IEcsComponentManagerOf<NormalTab> NormalTabManager { get {return _NormalTabManager;} set {_NormalTabManager = value;} }
        
        private uFrame.ECS.IEcsComponentManagerOf<VipTip> _VipTipManager = null;
        public uFrame.ECS.IEcsComponentManagerOf<VipTip> VipTipManager { get {return _VipTipManager;} set {_VipTipManager = value;} }
        
        private uFrame.ECS.IEcsComponentManagerOf<TestMixButton> _TestMixButtonManager = null;
        public uFrame.ECS.IEcsComponentManagerOf<TestMixButton> TestMixButtonManager { get {return _TestMixButtonManager;} set {_TestMixButtonManager = value;} }
        
        private uFrame.ECS.IEcsComponentManagerOf<BuyPetButton> _BuyPetButtonManager = null;
        public uFrame.ECS.IEcsComponentManagerOf<BuyPetButton> BuyPetButtonManager { get {return _BuyPetButtonManager;} set {_BuyPetButtonManager = value;} }
        
        private uFrame.ECS.IEcsComponentManagerOf<NormalButton> _NormalButtonManager = null;
        public uFrame.ECS.IEcsComponentManagerOf<NormalButton> NormalButtonManager { get {return _NormalButtonManager;} set {_NormalButtonManager = value;} }
        
        private uFrame.ECS.IEcsComponentManagerOf<FeedPetButton> _FeedPetButtonManager = null;
        public uFrame.ECS.IEcsComponentManagerOf<FeedPetButton> FeedPetButtonManager { get {return _FeedPetButtonManager;} set {_FeedPetButtonManager = value;} }
        
        private uFrame.ECS.IEcsComponentManagerOf<RewardShow> _RewardShowManager = null;
        public uFrame.ECS.IEcsComponentManagerOf<RewardShow> RewardShowManager { get {return _RewardShowManager;} set {_RewardShowManager = value;} }
        
        /// <summary>
        /// PayYYYButtonComponent has its own manager, separate from the PayYYYButton manager above,
        /// and is registered with RegisterComponent rather than RegisterGroup.
        /// </summary>
        private uFrame.ECS.IEcsComponentManagerOf<PayYYYButtonComponent> _PayYYYButtonComponentManager = null;
        public uFrame.ECS.IEcsComponentManagerOf<PayYYYButtonComponent> PayYYYButtonComponentManager { get {return _PayYYYButtonComponentManager;} set {_PayYYYButtonComponentManager = value;} }
        
    	
    	/// <summary>
        /// Fires whe the system is created.
        /// </summary>
        public override void Setup()
    	{
    		base.Setup();
            // All managers are assigned before the subscriptions at the end of Setup. The TipText
            // subscription is taken from TipTextManager.CreatedObservable, so it needs that
            // manager to be set first.
            YYYCoinLabelManager = this.ComponentSystem.RegisterComponent<YYYCoinLabel>(28);
            ContinuousDaysManager = this.ComponentSystem.RegisterComponent<ContinuousDays>(41);
            // Unlike the other managers, this one comes from RegisterGroup with PayYYYButtonGroup
            // as the first type argument, and it is stored as a manager of PayYYYButton.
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
    		// The filter is passed as a method group, so each TipText the manager reports as
    		// created goes straight to TipDlgTipTextCreatedFilter. DisposeWith ends the
    		// subscription when this system is disposed.
    		var TipDlgTipTextCreatedFilterSubscription0 = TipTextManager.CreatedObservable.Subscribe(TipDlgTipTextCreatedFilter); this.DisposeWith(TipDlgTipTextCreatedFilterSubscription0);
    		// ShowTipMsg carries no entity check, so its filter runs once per event whatever
    		// TipText components exist.
    		var TipDlgShowTipMsgFilterSubscription1 = OnEvent<ShowTipMsg>().Subscribe(a=>{TipDlgShowTipMsgFilter(a);}); this.DisposeWith(TipDlgShowTipMsgFilterSubscription1);
// Hooks TipDlgTipTextTipChangedFilter to the tipObservable of TipText components. Unlike the
// subscriptions above, nothing from this call is passed to DisposeWith here.
this.PropertyChangedEvent<TipText, string>( Group=>Group.tipObservable , TipDlgTipTextTipChangedFilter, Group=>Group.tip, false);
    	}
    	
    	/// <summary>
    	/// Here data is the component reported as created, and group is the TipTextManager entry
    	/// for data.EntityId.
    	/// </summary>
    	protected virtual void TipDlgTipTextCreated ( TipText data, TipText group ) { 
        }
        /// <summary>
        /// A TipText that is disabled, or not found in the manager by its id, never reaches
        /// TipDlgTipTextCreated.
        /// </summary>
        protected void TipDlgTipTextCreatedFilter(TipText data)
        {
            var group = TipTextManager[data.EntityId];
            if (group == null)
            {
                return;   
            }
            if (!group.Enabled)
            {
                return;   
            }
            // The overridable hook is called only after both checks pass. For an enabled TipText
            // with entity id 5, the hook gets that component and TipTextManager[5].
            TipDlgTipTextCreated( data , group );
        }
    	
    	/// <summary>
    	/// Receives every ShowTipMsg without any component check. An override that needs a TipText
    	/// must look one up itself, for example through TipTextManager.
    	/// </summary>
    	protected virtual void TipDlgShowTipMsgHandler( ShowTipMsg data) { 
        }
        protected void TipDlgShowTipMsgFilter (ShowTipMsg data)
        {
            TipDlgShowTipMsgHandler(data);
        }
    	
    	/// <summary>
    	/// value carries the tip change. data is the TipText whose tipObservable fired, and group
    	/// is the manager's entry for the same entity id.
    	/// </summary>
    	protected virtual void TipDlgTipTextTipChanged ( TipText data, TipText group, PropertyChangedEvent<string> value ) { 
        }
        protected void TipDlgTipTextTipChangedFilter(TipText data, PropertyChangedEvent<string> value)
        {
            // Because of this lookup by data.EntityId, a change on a TipText that is absent from
            // TipTextManager, or disabled at the moment it fires, stops here without calling the
            // handler.
            var group = TipTextManager[data.EntityId];
            if (group == null)
            {
                return;   
            }
            if (!group.Enabled)
            {
                return;   
            }
            TipDlgTipTextTipChanged( data , group , value);
        }
}

    [uFrame.Attributes.uFrameIdentifier("fced43c0-5d4a-4fd1-8eb4-d9ac3a4ddf83")]
    public class TipDlgLoader : uFrame.Kernel.SystemLoader
    {
        public override void Load()
        {
			// Load adds a TipDlg system to the kernel; TipDlgBase itself is not added by this
			// loader.
			this.AddSystem<TipDlg>();
        }
    }
}
