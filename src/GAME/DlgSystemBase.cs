/*
 * Wires a dialog-oriented ECS system to the uFrame component system and event stream, then funnels
 * selected events into overridable hooks. Setup first registers each component type and keeps the
 * returned manager, then subscribes to pointer-click, enable and message events for the lifetime
 * of the system. An entity event passes through a filter that looks the entity up in one manager
 * and drops the event unless that component exists and is enabled. The two message types reach
 * their hooks with no check. The hooks are empty here, so any behaviour comes from overriding
 * them.
 */
using uFrame.IOC;
using uFrame.Kernel;
using UnityEngine;

namespace GAME {
	
	
	/// <summary>
	/// Owns the component managers and event subscriptions; the protected virtual handlers are the
	/// points where reactions are supplied by overriding.
	/// </summary>
	public class DlgSystemBase : uFrame.ECS.EcsSystem {
		
		/// <summary>
		/// Each manager field is null until Setup runs and is then filled from the value
		/// ComponentSystem returns when its component type is registered; the filters below index
		/// these managers by entity id.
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
		/// The properties only read and write the backing fields. Because the setters are public,
		/// outside code can replace a manager after Setup, and the filters will then look entities
		/// up in the replacement.
		/// </summary>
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
		/// Calls base.Setup first so ComponentSystem and the base system's event stream are ready.
		/// Registration then comes before any subscription, so every filter finds its manager
		/// assigned when events start arriving.
		/// </summary>
		public override void Setup() {
			base.Setup();
			// The integer passed to each registration goes straight to ComponentSystem and is
			// interpreted there. Some types share a value: ContinuousDays and WeightShow both use
			// 41, and Tree and FightPetInfo both use 40.
			this.YYYCoinLabelManager = base.ComponentSystem.RegisterComponent<YYYCoinLabel>(28);
			this.ContinuousDaysManager = base.ComponentSystem.RegisterComponent<ContinuousDays>(41);
			// PayYYYButton is registered through RegisterGroup together with PayYYYButtonGroup
			// instead of as a plain component. PayYYYButtonComponent further down is a separate
			// registration with its own manager.
			this.PayYYYButtonManager = base.ComponentSystem.RegisterGroup<PayYYYButtonGroup, PayYYYButton>(0);
			this.WeightShowManager = base.ComponentSystem.RegisterComponent<WeightShow>(41);
			this.TipTextManager = base.ComponentSystem.RegisterComponent<TipText>(26);
			this.LeftTimesManager = base.ComponentSystem.RegisterComponent<LeftTimes>(42);
			this.TestFieldManager = base.ComponentSystem.RegisterComponent<TestField>(64);
			this.BuyButtonManager = base.ComponentSystem.RegisterComponent<BuyButton>(36);
			this.FightPetIconManager = base.ComponentSystem.RegisterComponent<FightPetIcon>(66);
			this.RankCellManager = base.ComponentSystem.RegisterComponent<RankCell>(54);
			this.ClickOnceButtonManager = base.ComponentSystem.RegisterComponent<ClickOnceButton>(49);
			this.TreeManager = base.ComponentSystem.RegisterComponent<Tree>(40);
			this.PetInfoManager = base.ComponentSystem.RegisterComponent<PetInfo>(37);
			this.FightPetInfoManager = base.ComponentSystem.RegisterComponent<FightPetInfo>(40);
			this.BombSelectorManager = base.ComponentSystem.RegisterComponent<BombSelector>(62);
			this.PopupInfoPanelManager = base.ComponentSystem.RegisterComponent<PopupInfoPanel>(42);
			this.VideoAdButtonManager = base.ComponentSystem.RegisterComponent<VideoAdButton>(67);
			this.GetRewardButtonManager = base.ComponentSystem.RegisterComponent<GetRewardButton>(30);
			this.NormalTabManager = base.ComponentSystem.RegisterComponent<NormalTab>(61);
			this.VipTipManager = base.ComponentSystem.RegisterComponent<VipTip>(57);
			this.TestMixButtonManager = base.ComponentSystem.RegisterComponent<TestMixButton>(63);
			this.BuyPetButtonManager = base.ComponentSystem.RegisterComponent<BuyPetButton>(38);
			this.NormalButtonManager = base.ComponentSystem.RegisterComponent<NormalButton>(11);
			this.FeedPetButtonManager = base.ComponentSystem.RegisterComponent<FeedPetButton>(39);
			this.RewardShowManager = base.ComponentSystem.RegisterComponent<RewardShow>(43);
			this.PayYYYButtonComponentManager = base.ComponentSystem.RegisterComponent<PayYYYButtonComponent>(33);
			// Four separate subscriptions listen to the same PointerClickDispatcher event, one for
			// each component type. A single click is offered to every one of these filters, so an
			// entity carrying both an enabled NormalButton and an enabled NormalTab triggers both
			// handlers. DisposeWith(this) ties each subscription to the system, so it ends when
			// the system is disposed.
			UniRx.ObservableExtensions.Subscribe<uFrame.ECS.PointerClickDispatcher>(this.OnEvent<uFrame.ECS.PointerClickDispatcher>(), _ => {
						this.DlgSystemNormalButtonPointerClickFilter(_);
					}).DisposeWith(this);
			UniRx.ObservableExtensions.Subscribe<uFrame.ECS.PointerClickDispatcher>(this.OnEvent<uFrame.ECS.PointerClickDispatcher>(), _ => {
						this.DlgSystemGetRewardButtonPointerClickFilter(_);
					}).DisposeWith(this);
			UniRx.ObservableExtensions.Subscribe<uFrame.ECS.PointerClickDispatcher>(this.OnEvent<uFrame.ECS.PointerClickDispatcher>(), _ => {
						this.DlgSystemNormalTabPointerClickFilter(_);
					}).DisposeWith(this);
			// GetRewardMsg and ShowDlgMsg carry no entity lookup, so their filters forward every
			// message.
			UniRx.ObservableExtensions.Subscribe<GetRewardMsg>(this.OnEvent<GetRewardMsg>(), _ => {
						this.DlgSystemGetRewardMsgFilter(_);
					}).DisposeWith(this);
			UniRx.ObservableExtensions.Subscribe<ShowDlgMsg>(this.OnEvent<ShowDlgMsg>(), _ => {
						this.DlgSystemShowDlgMsgFilter(_);
					}).DisposeWith(this);
			// EnableDispatcher is subscribed twice, once for NormalTab and once for
			// ClickOnceButton. Both use the same lookup-and-enabled check as the click filters.
			UniRx.ObservableExtensions.Subscribe<EnableDispatcher>(this.OnEvent<EnableDispatcher>(), _ => {
						this.DlgSystemNormalTabOnEnableFilter(_);
					}).DisposeWith(this);
			UniRx.ObservableExtensions.Subscribe<uFrame.ECS.PointerClickDispatcher>(this.OnEvent<uFrame.ECS.PointerClickDispatcher>(), _ => {
						this.DlgSystemClickOnceButtonPointerClickFilter(_);
					}).DisposeWith(this);
			UniRx.ObservableExtensions.Subscribe<EnableDispatcher>(this.OnEvent<EnableDispatcher>(), _ => {
						this.DlgSystemClickOnceButtonOnEnableFilter(_);
					}).DisposeWith(this);
		}
		
		/// <summary>
		/// Empty hook that is called only for a click on an entity whose NormalButton exists and is
		/// enabled, so source is never null when it runs. Override it to react to the click.
		/// </summary>
		protected virtual void DlgSystemNormalButtonPointerClickHandler(uFrame.ECS.PointerClickDispatcher data, NormalButton source) {
		}
		
		/// <summary>
		/// Example: a click on entity 7 looks up NormalButtonManager[7]. If the lookup returns
		/// null, the click is ignored. If the button exists but Enabled is false, the click is also
		/// ignored, so a disabled button never reaches the handler.
		/// </summary>
		protected void DlgSystemNormalButtonPointerClickFilter(uFrame.ECS.PointerClickDispatcher data) {
			var source = this.NormalButtonManager[data.EntityId];
			if ((source == null)) {
				return;
			}
			if ((source.Enabled == false)) {
				return;
			}
			this.DlgSystemNormalButtonPointerClickHandler(data, source);
		}
		
		/// <summary>
		/// Empty hook reached only for clicks on entities with an enabled GetRewardButton. The
		/// filter below applies the same two checks as the NormalButton filter, but against
		/// GetRewardButtonManager.
		/// </summary>
		protected virtual void DlgSystemGetRewardButtonPointerClickHandler(uFrame.ECS.PointerClickDispatcher data, GetRewardButton source) {
		}
		
		protected void DlgSystemGetRewardButtonPointerClickFilter(uFrame.ECS.PointerClickDispatcher data) {
			var source = this.GetRewardButtonManager[data.EntityId];
			if ((source == null)) {
				return;
			}
			if ((source.Enabled == false)) {
				return;
			}
			this.DlgSystemGetRewardButtonPointerClickHandler(data, source);
		}
		
		/// <summary>
		/// Same pattern for NormalTab clicks. NormalTab also has an enable hook further down, so an
		/// override may need to handle both.
		/// </summary>
		protected virtual void DlgSystemNormalTabPointerClickHandler(uFrame.ECS.PointerClickDispatcher data, NormalTab source) {
		}
		
		protected void DlgSystemNormalTabPointerClickFilter(uFrame.ECS.PointerClickDispatcher data) {
			var source = this.NormalTabManager[data.EntityId];
			if ((source == null)) {
				return;
			}
			if ((source.Enabled == false)) {
				return;
			}
			this.DlgSystemNormalTabPointerClickHandler(data, source);
		}
		
		/// <summary>
		/// Empty hook that receives every GetRewardMsg published to the system, with no filtering.
		/// </summary>
		protected virtual void DlgSystemGetRewardMsgHandler(GetRewardMsg data) {
		}
		
		/// <summary>
		/// Forwards unconditionally. There is no component to look up, so unlike the entity filters
		/// nothing is dropped.
		/// </summary>
		protected void DlgSystemGetRewardMsgFilter(GetRewardMsg data) {
			this.DlgSystemGetRewardMsgHandler(data);
		}
		
		/// <summary>
		/// Empty hook that receives every ShowDlgMsg, passed on unchanged by the filter below.
		/// </summary>
		protected virtual void DlgSystemShowDlgMsgHandler(ShowDlgMsg data) {
		}
		
		protected void DlgSystemShowDlgMsgFilter(ShowDlgMsg data) {
			this.DlgSystemShowDlgMsgHandler(data);
		}
		
		/// <summary>
		/// Runs when an EnableDispatcher event names an entity whose NormalTab exists and is
		/// enabled.
		/// </summary>
		protected virtual void DlgSystemNormalTabOnEnableHandler(EnableDispatcher data, NormalTab source) {
		}
		
		/// <summary>
		/// The lookup uses data.EntityId from the enable event. An entity whose NormalTab has
		/// Enabled set to false gets no callback here.
		/// </summary>
		protected void DlgSystemNormalTabOnEnableFilter(EnableDispatcher data) {
			var source = this.NormalTabManager[data.EntityId];
			if ((source == null)) {
				return;
			}
			if ((source.Enabled == false)) {
				return;
			}
			this.DlgSystemNormalTabOnEnableHandler(data, source);
		}
		
		/// <summary>
		/// Hook for clicks on an entity with an enabled ClickOnceButton. The base filter passes
		/// every such click, so repeated clicks each reach an override.
		/// </summary>
		protected virtual void DlgSystemClickOnceButtonPointerClickHandler(uFrame.ECS.PointerClickDispatcher data, ClickOnceButton source) {
		}
		
		/// <summary>
		/// Same null and Enabled checks as the other click filters, applied against
		/// ClickOnceButtonManager.
		/// </summary>
		protected void DlgSystemClickOnceButtonPointerClickFilter(uFrame.ECS.PointerClickDispatcher data) {
			var source = this.ClickOnceButtonManager[data.EntityId];
			if ((source == null)) {
				return;
			}
			if ((source.Enabled == false)) {
				return;
			}
			this.DlgSystemClickOnceButtonPointerClickHandler(data, source);
		}
		
		/// <summary>
		/// Hook for enable events on an entity with an enabled ClickOnceButton, the same component
		/// whose clicks reach the handler above.
		/// </summary>
		protected virtual void DlgSystemClickOnceButtonOnEnableHandler(EnableDispatcher data, ClickOnceButton source) {
		}
		
		/// <summary>
		/// Applies the same checks against ClickOnceButtonManager as the click filter, so both
		/// ClickOnceButton hooks see the same set of entities.
		/// </summary>
		protected void DlgSystemClickOnceButtonOnEnableFilter(EnableDispatcher data) {
			var source = this.ClickOnceButtonManager[data.EntityId];
			if ((source == null)) {
				return;
			}
			if ((source.Enabled == false)) {
				return;
			}
			this.DlgSystemClickOnceButtonOnEnableHandler(data, source);
		}
	}
	
	/// <summary>
	/// The attribute gives this loader a fixed identifier, which uFrame reads.
	/// </summary>
	[uFrame.Attributes.uFrameIdentifier("f1bfaf5b-ce10-47ca-9424-67a6b85315c4")]
	public class DlgSystemLoader : uFrame.Kernel.SystemLoader {
		
		/// <summary>
		/// Adds the DlgSystem type to the kernel when this loader runs; DlgSystemBase itself is not
		/// added here.
		/// </summary>
		public override void Load() {
			this.AddSystem<DlgSystem>();
		}
	}
}
