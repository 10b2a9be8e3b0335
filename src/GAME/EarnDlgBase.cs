/*
 * Declares two uFrame ECS system bases, EarnDlgBase and EarnWeightDlgBase, and a loader for each
 * that adds the matching concrete system to the kernel. Both bases register the same component
 * managers, in the same order and with the same arguments, in Setup, and then subscribe to events.
 * Component-based events pass through a filter that looks up the entity's component in a manager
 * and drops the event when that component is null or disabled. Scene-unload and reward-message
 * events are passed through unchanged. Every filter ends by calling a protected virtual hook that
 * is empty here. EarnDlgBase reacts to scene unloads, reward messages, RewardShow enable events
 * and RewardShow number changes. EarnWeightDlgBase reacts to WeightShow components being created
 * and removed.
 */
using UniRx;
using UnityEngine;
using System;
using uFrame.IOC;
using uFrame.MVVM;
using uFrame.MVVM.Services;
using uFrame.Attributes;
using uFrame.Kernel;
using uFrame.Serialization;
using uFrame.ECS;

namespace GAME
{
	/// <summary>
	/// Base system that holds component managers and routes events to overridable hooks. All hooks
	/// are empty, so any behaviour comes from a subclass that overrides them.
	/// </summary>
	public class EarnDlgBase : EcsSystem {
		
		/// <summary>
		/// Manager fields, one per component type. They stay null until Setup assigns them, so
		/// nothing may index them before Setup has run.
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
		private IEcsComponentManagerOf<PayYYYButtonComponent> _PayYYYButtonComponentManager;
		/// <summary>
		/// Public get/set wrappers over the fields above, and Setup assigns through these setters.
		/// Because the setters are public, replacing a manager from outside changes which store the
		/// filters below look up.
		/// </summary>
		public IEcsComponentManagerOf<YYYCoinLabel> YYYCoinLabelManager {
			get {
				return _YYYCoinLabelManager;
			}
			set {
				_YYYCoinLabelManager = value;
			}
		}
		public IEcsComponentManagerOf<ContinuousDays> ContinuousDaysManager {
			get {
				return _ContinuousDaysManager;
			}
			set {
				_ContinuousDaysManager = value;
			}
		}
		public IEcsComponentManagerOf<PayYYYButton> PayYYYButtonManager {
			get {
				return _PayYYYButtonManager;
			}
			set {
				_PayYYYButtonManager = value;
			}
		}
		public IEcsComponentManagerOf<WeightShow> WeightShowManager {
			get {
				return _WeightShowManager;
			}
			set {
				_WeightShowManager = value;
			}
		}
		public IEcsComponentManagerOf<TipText> TipTextManager {
			get {
				return _TipTextManager;
			}
			set {
				_TipTextManager = value;
			}
		}
		public IEcsComponentManagerOf<LeftTimes> LeftTimesManager {
			get {
				return _LeftTimesManager;
			}
			set {
				_LeftTimesManager = value;
			}
		}
		public IEcsComponentManagerOf<TestField> TestFieldManager {
			get {
				return _TestFieldManager;
			}
			set {
				_TestFieldManager = value;
			}
		}
		public IEcsComponentManagerOf<BuyButton> BuyButtonManager {
			get {
				return _BuyButtonManager;
			}
			set {
				_BuyButtonManager = value;
			}
		}
		public IEcsComponentManagerOf<FightPetIcon> FightPetIconManager {
			get {
				return _FightPetIconManager;
			}
			set {
				_FightPetIconManager = value;
			}
		}
		public IEcsComponentManagerOf<RankCell> RankCellManager {
			get {
				return _RankCellManager;
			}
			set {
				_RankCellManager = value;
			}
		}
		public IEcsComponentManagerOf<ClickOnceButton> ClickOnceButtonManager {
			get {
				return _ClickOnceButtonManager;
			}
			set {
				_ClickOnceButtonManager = value;
			}
		}
		public IEcsComponentManagerOf<Tree> TreeManager {
			get {
				return _TreeManager;
			}
			set {
				_TreeManager = value;
			}
		}
		public IEcsComponentManagerOf<PetInfo> PetInfoManager {
			get {
				return _PetInfoManager;
			}
			set {
				_PetInfoManager = value;
			}
		}
		public IEcsComponentManagerOf<FightPetInfo> FightPetInfoManager {
			get {
				return _FightPetInfoManager;
			}
			set {
				_FightPetInfoManager = value;
			}
		}
		public IEcsComponentManagerOf<BombSelector> BombSelectorManager {
			get {
				return _BombSelectorManager;
			}
			set {
				_BombSelectorManager = value;
			}
		}
		public IEcsComponentManagerOf<PopupInfoPanel> PopupInfoPanelManager {
			get {
				return _PopupInfoPanelManager;
			}
			set {
				_PopupInfoPanelManager = value;
			}
		}
		public IEcsComponentManagerOf<VideoAdButton> VideoAdButtonManager {
			get {
				return _VideoAdButtonManager;
			}
			set {
				_VideoAdButtonManager = value;
			}
		}
		public IEcsComponentManagerOf<GetRewardButton> GetRewardButtonManager {
			get {
				return _GetRewardButtonManager;
			}
			set {
				_GetRewardButtonManager = value;
			}
		}
		public IEcsComponentManagerOf<NormalTab> NormalTabManager {
			get {
				return _NormalTabManager;
			}
			set {
				_NormalTabManager = value;
			}
		}
		public IEcsComponentManagerOf<VipTip> VipTipManager {
			get {
				return _VipTipManager;
			}
			set {
				_VipTipManager = value;
			}
		}
		public IEcsComponentManagerOf<TestMixButton> TestMixButtonManager {
			get {
				return _TestMixButtonManager;
			}
			set {
				_TestMixButtonManager = value;
			}
		}
		public IEcsComponentManagerOf<BuyPetButton> BuyPetButtonManager {
			get {
				return _BuyPetButtonManager;
			}
			set {
				_BuyPetButtonManager = value;
			}
		}
		public IEcsComponentManagerOf<NormalButton> NormalButtonManager {
			get {
				return _NormalButtonManager;
			}
			set {
				_NormalButtonManager = value;
			}
		}
		public IEcsComponentManagerOf<FeedPetButton> FeedPetButtonManager {
			get {
				return _FeedPetButtonManager;
			}
			set {
				_FeedPetButtonManager = value;
			}
		}
		public IEcsComponentManagerOf<RewardShow> RewardShowManager {
			get {
				return _RewardShowManager;
			}
			set {
				_RewardShowManager = value;
			}
		}
		public IEcsComponentManagerOf<PayYYYButtonComponent> PayYYYButtonComponentManager {
			get {
				return _PayYYYButtonComponentManager;
			}
			set {
				_PayYYYButtonComponentManager = value;
			}
		}
		
		/// <summary>
		/// Calls base.Setup first, then fills every manager, then wires the subscriptions. The
		/// managers must be in place before any event arrives, because the RewardShow filters index
		/// RewardShowManager by entity id.
		/// </summary>
		public override void Setup() {
			base.Setup();
			YYYCoinLabelManager = ComponentSystem.RegisterComponent<YYYCoinLabel>(28);
			ContinuousDaysManager = ComponentSystem.RegisterComponent<ContinuousDays>(41);
			// PayYYYButton is registered through RegisterGroup with PayYYYButtonGroup rather than
			// through RegisterComponent. It is the only manager here obtained that way.
			PayYYYButtonManager = ComponentSystem.RegisterGroup<PayYYYButtonGroup,PayYYYButton>(0);
			
			WeightShowManager = ComponentSystem.RegisterComponent<WeightShow>(41);
			
			TipTextManager = ComponentSystem.RegisterComponent<TipText>(26);
			
			LeftTimesManager = ComponentSystem.RegisterComponent<LeftTimes>(42);
			
			TestFieldManager = ComponentSystem.RegisterComponent<TestField>(64);
			
			BuyButtonManager = ComponentSystem.RegisterComponent<BuyButton>(36);
			
			FightPetIconManager = ComponentSystem.RegisterComponent<FightPetIcon>(66);
			
			RankCellManager = ComponentSystem.RegisterComponent<RankCell>(54);
			
			ClickOnceButtonManager = ComponentSystem.RegisterComponent<ClickOnceButton>(49);
			
			TreeManager = ComponentSystem.RegisterComponent<Tree>(40);
			
			PetInfoManager = ComponentSystem.RegisterComponent<PetInfo>(37);
			
			FightPetInfoManager = ComponentSystem.RegisterComponent<FightPetInfo>(40);
			
			BombSelectorManager = ComponentSystem.RegisterComponent<BombSelector>(62);
			
			PopupInfoPanelManager = ComponentSystem.RegisterComponent<PopupInfoPanel>(42);
			
			VideoAdButtonManager = ComponentSystem.RegisterComponent<VideoAdButton>(67);
			
			GetRewardButtonManager = ComponentSystem.RegisterComponent<GetRewardButton>(30);
			
			NormalTabManager = ComponentSystem.RegisterComponent<NormalTab>(61);
			
			VipTipManager = ComponentSystem.RegisterComponent<VipTip>(57);
			
			TestMixButtonManager = ComponentSystem.RegisterComponent<TestMixButton>(63);
			
			BuyPetButtonManager = ComponentSystem.RegisterComponent<BuyPetButton>(38);
			
			NormalButtonManager = ComponentSystem.RegisterComponent<NormalButton>(11);
			
			FeedPetButtonManager = ComponentSystem.RegisterComponent<FeedPetButton>(39);
			
			RewardShowManager = ComponentSystem.RegisterComponent<RewardShow>(43);
			
			// Last manager assigned; subscriptions start only after all of them are set.
			PayYYYButtonComponentManager = ComponentSystem.RegisterComponent<PayYYYButtonComponent>(33);
			
				
			// Each subscription is tied to this system with DisposeWith, so it ends when the
			// system is disposed rather than outliving it.
			OnEvent<SceneUnloadedEvent>().Subscribe(a=>EarnDlgSceneUnloadedEventFilter(a)).
				DisposeWith(this);
			OnEvent<GetRewardMsg>().Subscribe(a=>EarnDlgGetRewardMsgFilter(a)).
				DisposeWith(this);
			// Enable events can come for any entity; the filter narrows them to entities that
			// carry an enabled RewardShow.
			OnEvent<EnableDispatcher>().Subscribe(a=>EarnDlgRewardShowOnEnableFilter(a)).
				DisposeWith(this);

			// Watches numberObservable on RewardShow components. Each change is delivered to the
			// filter with the component that raised it and a PropertyChangedEvent<int>.
			this.PropertyChangedEvent((RewardShow Group)=>Group.numberObservable, EarnDlgRewardShowNumberChangedFilter);
		}
		
		/// <summary>
		/// Hook for scene unloads; it is empty here, so nothing happens unless a subclass overrides
		/// it.
		/// </summary>
		protected virtual void EarnDlgSceneUnloadedEventHandler(SceneUnloadedEvent data)
		{
		
		}
		
		/// <summary>
		/// Forwards every scene-unloaded event unchanged. There is no entity to resolve here, so no
		/// event is dropped.
		/// </summary>
		protected void EarnDlgSceneUnloadedEventFilter(SceneUnloadedEvent data)
		{
			this.EarnDlgSceneUnloadedEventHandler(data);
		}
		
		protected virtual void EarnDlgGetRewardMsgHandler(GetRewardMsg data)
		{
		
		}
		
		/// <summary>
		/// Same pass-through as the scene filter: every GetRewardMsg reaches the hook without any
		/// lookup or check.
		/// </summary>
		protected void EarnDlgGetRewardMsgFilter(GetRewardMsg data)
		{
			this.EarnDlgGetRewardMsgHandler(data);
		}
		
		/// <summary>
		/// Receives both the raw enable event and the RewardShow already resolved for its entity,
		/// so an override need not look it up again.
		/// </summary>
		protected virtual void EarnDlgRewardShowOnEnableHandler(EnableDispatcher data, RewardShow source)
		{
		
		}
		
		/// <summary>
		/// Looks up the RewardShow for the event's entity. An enable event for an entity with no
		/// RewardShow gets null and returns early, and so does one whose RewardShow has Enabled set
		/// to false. Only an existing, enabled component reaches the hook.
		/// </summary>
		protected void EarnDlgRewardShowOnEnableFilter(EnableDispatcher data)
		{
			var evtData = RewardShowManager[data.EntityId];
			if (evtData == null)
			{
				return;
			}
			if (!evtData.Enabled)
			{
				return;
			}
			this.EarnDlgRewardShowOnEnableHandler(data, evtData);
		}
		
		/// <summary>
		/// data is the component that raised the change. group is the instance fetched from
		/// RewardShowManager under the same entity id, and value carries the change itself.
		/// </summary>
		protected virtual void EarnDlgRewardShowNumberChanged(RewardShow data, RewardShow group, PropertyChangedEvent<int> value)
		{
		
		}
		
		/// <summary>
		/// Applies the same null and Enabled checks as the enable filter. A number change on a
		/// disabled RewardShow is therefore ignored even though the observable fired.
		/// </summary>
		protected void EarnDlgRewardShowNumberChangedFilter(RewardShow data,  PropertyChangedEvent<int> value)
		{
			var evtData = RewardShowManager[data.EntityId];
			if (evtData == null)
			{
				return;
			}
			if (!evtData.Enabled)
			{
				return;
			}
			this.EarnDlgRewardShowNumberChanged(data, evtData, value);
		}
    }
	
	/// <summary>
    /// Loader for EarnDlg
    /// </summary>
	[uFrameIdentifier("6805e1f9-a038-4448-b34f-d2d512d2b42f")]
    public class EarnDlgLoader : SystemLoader
    {
        /// <summary>
        /// Adds the concrete EarnDlg system to the kernel. The global:: prefix pins the name to
        /// GAME.EarnDlg whatever other EarnDlg names are in scope.
        /// </summary>
        public override void Load()
        {
            AddSystem<global::GAME.EarnDlg>();
        }
    }
    
    
    
	
	/// <summary>
	/// Second base system that registers the same managers as EarnDlgBase but reacts only to
	/// WeightShow components appearing and disappearing.
	/// </summary>
	public class EarnWeightDlgBase : EcsSystem {
		
		/// <summary>
		/// These fields are separate from EarnDlgBase's; each system keeps its own manager
		/// references, assigned in its own Setup.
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
		private IEcsComponentManagerOf<PayYYYButtonComponent> _PayYYYButtonComponentManager;
		/// <summary>
		/// Same public accessors as in EarnDlgBase. The created filter reads WeightShowManager
		/// through this property, so replacing it redirects that lookup.
		/// </summary>
		public IEcsComponentManagerOf<YYYCoinLabel> YYYCoinLabelManager {
			get {
				return _YYYCoinLabelManager;
			}
			set {
				_YYYCoinLabelManager = value;
			}
		}
		public IEcsComponentManagerOf<ContinuousDays> ContinuousDaysManager {
			get {
				return _ContinuousDaysManager;
			}
			set {
				_ContinuousDaysManager = value;
			}
		}
		public IEcsComponentManagerOf<PayYYYButton> PayYYYButtonManager {
			get {
				return _PayYYYButtonManager;
			}
			set {
				_PayYYYButtonManager = value;
			}
		}
		public IEcsComponentManagerOf<WeightShow> WeightShowManager {
			get {
				return _WeightShowManager;
			}
			set {
				_WeightShowManager = value;
			}
		}
		public IEcsComponentManagerOf<TipText> TipTextManager {
			get {
				return _TipTextManager;
			}
			set {
				_TipTextManager = value;
			}
		}
		public IEcsComponentManagerOf<LeftTimes> LeftTimesManager {
			get {
				return _LeftTimesManager;
			}
			set {
				_LeftTimesManager = value;
			}
		}
		public IEcsComponentManagerOf<TestField> TestFieldManager {
			get {
				return _TestFieldManager;
			}
			set {
				_TestFieldManager = value;
			}
		}
		public IEcsComponentManagerOf<BuyButton> BuyButtonManager {
			get {
				return _BuyButtonManager;
			}
			set {
				_BuyButtonManager = value;
			}
		}
		public IEcsComponentManagerOf<FightPetIcon> FightPetIconManager {
			get {
				return _FightPetIconManager;
			}
			set {
				_FightPetIconManager = value;
			}
		}
		public IEcsComponentManagerOf<RankCell> RankCellManager {
			get {
				return _RankCellManager;
			}
			set {
				_RankCellManager = value;
			}
		}
		public IEcsComponentManagerOf<ClickOnceButton> ClickOnceButtonManager {
			get {
				return _ClickOnceButtonManager;
			}
			set {
				_ClickOnceButtonManager = value;
			}
		}
		public IEcsComponentManagerOf<Tree> TreeManager {
			get {
				return _TreeManager;
			}
			set {
				_TreeManager = value;
			}
		}
		public IEcsComponentManagerOf<PetInfo> PetInfoManager {
			get {
				return _PetInfoManager;
			}
			set {
				_PetInfoManager = value;
			}
		}
		public IEcsComponentManagerOf<FightPetInfo> FightPetInfoManager {
			get {
				return _FightPetInfoManager;
			}
			set {
				_FightPetInfoManager = value;
			}
		}
		public IEcsComponentManagerOf<BombSelector> BombSelectorManager {
			get {
				return _BombSelectorManager;
			}
			set {
				_BombSelectorManager = value;
			}
		}
		public IEcsComponentManagerOf<PopupInfoPanel> PopupInfoPanelManager {
			get {
				return _PopupInfoPanelManager;
			}
			set {
				_PopupInfoPanelManager = value;
			}
		}
		public IEcsComponentManagerOf<VideoAdButton> VideoAdButtonManager {
			get {
				return _VideoAdButtonManager;
			}
			set {
				_VideoAdButtonManager = value;
			}
		}
		public IEcsComponentManagerOf<GetRewardButton> GetRewardButtonManager {
			get {
				return _GetRewardButtonManager;
			}
			set {
				_GetRewardButtonManager = value;
			}
		}
		public IEcsComponentManagerOf<NormalTab> NormalTabManager {
			get {
				return _NormalTabManager;
			}
			set {
				_NormalTabManager = value;
			}
		}
		public IEcsComponentManagerOf<VipTip> VipTipManager {
			get {
				return _VipTipManager;
			}
			set {
				_VipTipManager = value;
			}
		}
		public IEcsComponentManagerOf<TestMixButton> TestMixButtonManager {
			get {
				return _TestMixButtonManager;
			}
			set {
				_TestMixButtonManager = value;
			}
		}
		public IEcsComponentManagerOf<BuyPetButton> BuyPetButtonManager {
			get {
				return _BuyPetButtonManager;
			}
			set {
				_BuyPetButtonManager = value;
			}
		}
		public IEcsComponentManagerOf<NormalButton> NormalButtonManager {
			get {
				return _NormalButtonManager;
			}
			set {
				_NormalButtonManager = value;
			}
		}
		public IEcsComponentManagerOf<FeedPetButton> FeedPetButtonManager {
			get {
				return _FeedPetButtonManager;
			}
			set {
				_FeedPetButtonManager = value;
			}
		}
		public IEcsComponentManagerOf<RewardShow> RewardShowManager {
			get {
				return _RewardShowManager;
			}
			set {
				_RewardShowManager = value;
			}
		}
		public IEcsComponentManagerOf<PayYYYButtonComponent> PayYYYButtonComponentManager {
			get {
				return _PayYYYButtonComponentManager;
			}
			set {
				_PayYYYButtonComponentManager = value;
			}
		}
		
		/// <summary>
		/// Same registration order as EarnDlgBase.Setup. The WeightShow subscriptions below read
		/// WeightShowManager directly, so they would hit a null manager if moved above its
		/// registration.
		/// </summary>
		public override void Setup() {
			base.Setup();
			YYYCoinLabelManager = ComponentSystem.RegisterComponent<YYYCoinLabel>(28);
			ContinuousDaysManager = ComponentSystem.RegisterComponent<ContinuousDays>(41);
			PayYYYButtonManager = ComponentSystem.RegisterGroup<PayYYYButtonGroup,PayYYYButton>(0);
			
			WeightShowManager = ComponentSystem.RegisterComponent<WeightShow>(41);
			
			TipTextManager = ComponentSystem.RegisterComponent<TipText>(26);
			
			LeftTimesManager = ComponentSystem.RegisterComponent<LeftTimes>(42);
			
			TestFieldManager = ComponentSystem.RegisterComponent<TestField>(64);
			
			BuyButtonManager = ComponentSystem.RegisterComponent<BuyButton>(36);
			
			FightPetIconManager = ComponentSystem.RegisterComponent<FightPetIcon>(66);
			
			RankCellManager = ComponentSystem.RegisterComponent<RankCell>(54);
			
			ClickOnceButtonManager = ComponentSystem.RegisterComponent<ClickOnceButton>(49);
			
			TreeManager = ComponentSystem.RegisterComponent<Tree>(40);
			
			PetInfoManager = ComponentSystem.RegisterComponent<PetInfo>(37);
			
			FightPetInfoManager = ComponentSystem.RegisterComponent<FightPetInfo>(40);
			
			BombSelectorManager = ComponentSystem.RegisterComponent<BombSelector>(62);
			
			PopupInfoPanelManager = ComponentSystem.RegisterComponent<PopupInfoPanel>(42);
			
			VideoAdButtonManager = ComponentSystem.RegisterComponent<VideoAdButton>(67);
			
			GetRewardButtonManager = ComponentSystem.RegisterComponent<GetRewardButton>(30);
			
			NormalTabManager = ComponentSystem.RegisterComponent<NormalTab>(61);
			
			VipTipManager = ComponentSystem.RegisterComponent<VipTip>(57);
			
			TestMixButtonManager = ComponentSystem.RegisterComponent<TestMixButton>(63);
			
			BuyPetButtonManager = ComponentSystem.RegisterComponent<BuyPetButton>(38);
			
			NormalButtonManager = ComponentSystem.RegisterComponent<NormalButton>(11);
			
			FeedPetButtonManager = ComponentSystem.RegisterComponent<FeedPetButton>(39);
			
			RewardShowManager = ComponentSystem.RegisterComponent<RewardShow>(43);
			
			PayYYYButtonComponentManager = ComponentSystem.RegisterComponent<PayYYYButtonComponent>(33);
			
				
			// Creation events go through the filter, which re-reads the component from the manager
			// and drops it when it is absent or disabled.
			this.WeightShowManager.CreatedObservable.Subscribe(a=>EarnWeightDlgWeightShowCreatedFilter(a)).
				DisposeWith(this);
			// Removal events call the hook directly, passing the removed component as both
			// arguments. This path does no manager lookup and no Enabled check.
			this.WeightShowManager.RemovedObservable.Subscribe(a=>WeightShowComponentDestroyed(a, a)).
				DisposeWith(this);

		}
		
		/// <summary>
		/// Hook for a newly created, enabled WeightShow. data is the component from the event and
		/// group is the one found in the manager under the same entity id.
		/// </summary>
		protected virtual void EarnWeightDlgWeightShowCreated(WeightShow data, WeightShow group)
		{
		
		}
		
		/// <summary>
		/// A WeightShow that is disabled when its creation event arrives is dropped here. The
		/// created hook therefore sees only components that are enabled at that moment.
		/// </summary>
		protected void EarnWeightDlgWeightShowCreatedFilter(WeightShow data)
		{
			var evtData = WeightShowManager[data.EntityId];
			if (evtData == null)
			{
				return;
			}
			if (!evtData.Enabled)
			{
				return;
			}
			this.EarnWeightDlgWeightShowCreated(data, evtData);
		}
		
		/// <summary>
		/// Hook for a WeightShow leaving its manager. As subscribed in Setup, both parameters
		/// receive the same removed component, whether or not it was enabled.
		/// </summary>
		protected virtual void WeightShowComponentDestroyed(WeightShow data, WeightShow group)
		{
		
		}
		
		protected void WeightShowComponentDestroyedFilter(WeightShow data)
		{
			var evtData = WeightShowManager[data.EntityId];
			if (evtData == null)
			{
				return;
			}
			if (!evtData.Enabled)
			{
				return;
			}
			this.WeightShowComponentDestroyed(data, evtData);
		}
    }
	
	/// <summary>
    /// Loader for EarnWeightDlg
    /// </summary>
	[uFrameIdentifier("c553457a-951e-4eaf-949d-7be5fe8e8f35")]
    public class EarnWeightDlgLoader : SystemLoader
    {
        /// <summary>
        /// Adds the concrete EarnWeightDlg system to the kernel when this loader runs, resolved
        /// through global:: to the GAME namespace.
        /// </summary>
        public override void Load()
        {
            AddSystem<global::GAME.EarnWeightDlg>();
        }
    }
    
    
}
