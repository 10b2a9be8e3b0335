/*
 * Wires a dialog-level ECS system into uFrame. A loader adds the SCDlg system, and the base class
 * registers one component manager per UI component type. It then subscribes to network messages,
 * pointer clicks, enable notifications and two integer property changes. Every subscription lands
 * in a non-virtual filter, which calls a matching protected virtual handler whose body here is
 * empty, so any behaviour comes from overriding those handlers. Entity-bound filters look the
 * entity up in the relevant manager and drop the event when the component is absent or disabled.
 * Message filters forward every message without a check.
 */
using System;
using UniRx;
using uFrame.ECS;
using uFrame.Kernel;
using uFrame.Attributes;
using UnityEngine.UI;
using UnityEngine;
using Object = UnityEngine.Object;

namespace GAME
{
    [uFrameIdentifier("b52183e3-cbbb-4f05-bb13-62f680cdae4e")]
    public class SCDlgLoader : SystemLoader
    {
        /// <summary>
        /// Adds the SCDlg system to the kernel; this loader does nothing else.
        /// </summary>
        public override void Load()
        {
            this.AddSystem<SCDlg>();
        }
    }

    /// <summary>
    /// Holds the manager references and the event routing for the dialog logic; nothing in this
    /// class acts on an event, because every handler it declares is an empty virtual method.
    /// </summary>
    public class SCDlgBase : EcsSystem
    {
    
    	    /// <summary>
    	    /// One manager per component type, filled in Setup; the filters index these by entity
    	    /// id, so each stays null until Setup has run.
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
        /// Each property is a plain get/set over its backing field with no checks; Setup assigns
        /// them all, and replacing one later changes which manager the filters consult from then
        /// on.
        /// </summary>
        public  IEcsComponentManagerOf<YYYCoinLabel> YYYCoinLabelManager {
    	    get {
    	        return this._YYYCoinLabelManager;
    	    }
    	    set {
    	        this._YYYCoinLabelManager = value;
    	    }
    	    
    	}
        public  IEcsComponentManagerOf<ContinuousDays> ContinuousDaysManager {
    	    get {
    	        return this._ContinuousDaysManager;
    	    }
    	    set {
    	        this._ContinuousDaysManager = value;
    	    }
    	    
    	}
        public  IEcsComponentManagerOf<PayYYYButton> PayYYYButtonManager {
    	    get {
    	        return this._PayYYYButtonManager;
    	    }
    	    set {
    	        this._PayYYYButtonManager = value;
    	    }
    	    
    	}
        public  IEcsComponentManagerOf<WeightShow> WeightShowManager {
    	    get {
    	        return this._WeightShowManager;
    	    }
    	    set {
    	        this._WeightShowManager = value;
    	    }
    	    
    	}
        public  IEcsComponentManagerOf<TipText> TipTextManager {
    	    get {
    	        return this._TipTextManager;
    	    }
    	    set {
    	        this._TipTextManager = value;
    	    }
    	    
    	}
        public  IEcsComponentManagerOf<LeftTimes> LeftTimesManager {
    	    get {
    	        return this._LeftTimesManager;
    	    }
    	    set {
    	        this._LeftTimesManager = value;
    	    }
    	    
    	}
        public  IEcsComponentManagerOf<TestField> TestFieldManager {
    	    get {
    	        return this._TestFieldManager;
    	    }
    	    set {
    	        this._TestFieldManager = value;
    	    }
    	    
    	}
        public  IEcsComponentManagerOf<BuyButton> BuyButtonManager {
    	    get {
    	        return this._BuyButtonManager;
    	    }
    	    set {
    	        this._BuyButtonManager = value;
    	    }
    	    
    	}
        public  IEcsComponentManagerOf<FightPetIcon> FightPetIconManager {
    	    get {
    	        return this._FightPetIconManager;
    	    }
    	    set {
    	        this._FightPetIconManager = value;
    	    }
    	    
    	}
        public  IEcsComponentManagerOf<RankCell> RankCellManager {
    	    get {
    	        return this._RankCellManager;
    	    }
    	    set {
    	        this._RankCellManager = value;
    	    }
    	    
    	}
        public  IEcsComponentManagerOf<ClickOnceButton> ClickOnceButtonManager {
    	    get {
    	        return this._ClickOnceButtonManager;
    	    }
    	    set {
    	        this._ClickOnceButtonManager = value;
    	    }
    	    
    	}
        public  IEcsComponentManagerOf<Tree> TreeManager {
    	    get {
    	        return this._TreeManager;
    	    }
    	    set {
    	        this._TreeManager = value;
    	    }
    	    
    	}
        public  IEcsComponentManagerOf<PetInfo> PetInfoManager {
    	    get {
    	        return this._PetInfoManager;
    	    }
    	    set {
    	        this._PetInfoManager = value;
    	    }
    	    
    	}
        public  IEcsComponentManagerOf<FightPetInfo> FightPetInfoManager {
    	    get {
    	        return this._FightPetInfoManager;
    	    }
    	    set {
    	        this._FightPetInfoManager = value;
    	    }
    	    
    	}
        public  IEcsComponentManagerOf<BombSelector> BombSelectorManager {
    	    get {
    	        return this._BombSelectorManager;
    	    }
    	    set {
    	        this._BombSelectorManager = value;
    	    }
    	    
    	}
        public  IEcsComponentManagerOf<PopupInfoPanel> PopupInfoPanelManager {
    	    get {
    	        return this._PopupInfoPanelManager;
    	    }
    	    set {
    	        this._PopupInfoPanelManager = value;
    	    }
    	    
    	}
        public  IEcsComponentManagerOf<VideoAdButton> VideoAdButtonManager {
    	    get {
    	        return this._VideoAdButtonManager;
    	    }
    	    set {
    	        this._VideoAdButtonManager = value;
    	    }
    	    
    	}
        public  IEcsComponentManagerOf<GetRewardButton> GetRewardButtonManager {
    	    get {
    	        return this._GetRewardButtonManager;
    	    }
    	    set {
    	        this._GetRewardButtonManager = value;
    	    }
    	    
    	}
        public  IEcsComponentManagerOf<NormalTab> NormalTabManager {
    	    get {
    	        return this._NormalTabManager;
    	    }
    	    set {
    	        this._NormalTabManager = value;
    	    }
    	    
    	}
        public  IEcsComponentManagerOf<VipTip> VipTipManager {
    	    get {
    	        return this._VipTipManager;
    	    }
    	    set {
    	        this._VipTipManager = value;
    	    }
    	    
    	}
        public  IEcsComponentManagerOf<TestMixButton> TestMixButtonManager {
    	    get {
    	        return this._TestMixButtonManager;
    	    }
    	    set {
    	        this._TestMixButtonManager = value;
    	    }
    	    
    	}
        public  IEcsComponentManagerOf<BuyPetButton> BuyPetButtonManager {
    	    get {
    	        return this._BuyPetButtonManager;
    	    }
    	    set {
    	        this._BuyPetButtonManager = value;
    	    }
    	    
    	}
        public  IEcsComponentManagerOf<NormalButton> NormalButtonManager {
    	    get {
    	        return this._NormalButtonManager;
    	    }
    	    set {
    	        this._NormalButtonManager = value;
    	    }
    	    
    	}
        public  IEcsComponentManagerOf<FeedPetButton> FeedPetButtonManager {
    	    get {
    	        return this._FeedPetButtonManager;
    	    }
    	    set {
    	        this._FeedPetButtonManager = value;
    	    }
    	    
    	}
        public  IEcsComponentManagerOf<RewardShow> RewardShowManager {
    	    get {
    	        return this._RewardShowManager;
    	    }
    	    set {
    	        this._RewardShowManager = value;
    	    }
    	    
    	}
        public  IEcsComponentManagerOf<PayYYYButtonComponent> PayYYYButtonComponentManager {
    	    get {
    	        return this._PayYYYButtonComponentManager;
    	    }
    	    set {
    	        this._PayYYYButtonComponentManager = value;
    	    }
    	    
    	}
    	
    
        /// <summary>
        /// Calls base.Setup first, then registers all component managers, then subscribes; the
        /// registrations come first so that a filter triggered by an event never indexes an
        /// unassigned manager.
        /// </summary>
        public override void Setup () {
            base.Setup();
            // Each RegisterComponent call returns the manager for that component type; the integer
            // argument is passed through to the component system as given.
            this.YYYCoinLabelManager = ComponentSystem.RegisterComponent<YYYCoinLabel>(28);
            this.ContinuousDaysManager = ComponentSystem.RegisterComponent<ContinuousDays>(41);
            // PayYYYButton is registered through a group rather than as a plain component, so
            // PayYYYButtonManager holds the manager that RegisterGroup returns for
            // PayYYYButtonGroup.
            this.PayYYYButtonManager = ComponentSystem.RegisterGroup<PayYYYButtonGroup,PayYYYButton>(0);
            this.WeightShowManager = ComponentSystem.RegisterComponent<WeightShow>(41);
            this.TipTextManager = ComponentSystem.RegisterComponent<TipText>(26);
            this.LeftTimesManager = ComponentSystem.RegisterComponent<LeftTimes>(42);
            this.TestFieldManager = ComponentSystem.RegisterComponent<TestField>(64);
            this.BuyButtonManager = ComponentSystem.RegisterComponent<BuyButton>(36);
            this.FightPetIconManager = ComponentSystem.RegisterComponent<FightPetIcon>(66);
            this.RankCellManager = ComponentSystem.RegisterComponent<RankCell>(54);
            this.ClickOnceButtonManager = ComponentSystem.RegisterComponent<ClickOnceButton>(49);
            this.TreeManager = ComponentSystem.RegisterComponent<Tree>(40);
            this.PetInfoManager = ComponentSystem.RegisterComponent<PetInfo>(37);
            this.FightPetInfoManager = ComponentSystem.RegisterComponent<FightPetInfo>(40);
            this.BombSelectorManager = ComponentSystem.RegisterComponent<BombSelector>(62);
            this.PopupInfoPanelManager = ComponentSystem.RegisterComponent<PopupInfoPanel>(42);
            this.VideoAdButtonManager = ComponentSystem.RegisterComponent<VideoAdButton>(67);
            this.GetRewardButtonManager = ComponentSystem.RegisterComponent<GetRewardButton>(30);
            this.NormalTabManager = ComponentSystem.RegisterComponent<NormalTab>(61);
            this.VipTipManager = ComponentSystem.RegisterComponent<VipTip>(57);
            this.TestMixButtonManager = ComponentSystem.RegisterComponent<TestMixButton>(63);
            this.BuyPetButtonManager = ComponentSystem.RegisterComponent<BuyPetButton>(38);
            this.NormalButtonManager = ComponentSystem.RegisterComponent<NormalButton>(11);
            this.FeedPetButtonManager = ComponentSystem.RegisterComponent<FeedPetButton>(39);
            this.RewardShowManager = ComponentSystem.RegisterComponent<RewardShow>(43);
            this.PayYYYButtonComponentManager = ComponentSystem.RegisterComponent<PayYYYButtonComponent>(33);
    		// Message subscriptions are tied to this system through DisposeWith, so they end when
    		// the system is disposed.
    		this.OnEvent<GetOrderInfoMsg>().Subscribe(_=>SCDlgGetOrderInfoMsgFilter(_)).DisposeWith(this);
    		// Three separate subscriptions listen to the same PointerClickDispatcher stream: this
    		// one, and the ones for VideoAdButton and BuyButton below. Every click reaches all
    		// three filters, and each passes it on only if the clicked entity carries its own
    		// component type. An entity carrying both a BuyButton and a VideoAdButton would
    		// therefore get both handlers for one click.
    		this.OnEvent<PointerClickDispatcher>().Subscribe(_=>SCDlgBuyPetButtonPointerClickFilter(_)).DisposeWith(this);
    		this.OnEvent<NetworkDisconnectEvent>().Subscribe(_=>SCDlgNetworkDisconnectEventFilter(_)).DisposeWith(this);
    		// Observes idObservable on each BuyButton and sends each change, together with the
    		// component it came from, to SCDlgBuyButtonIDChangedFilter.
    		this.PropertyChangedEvent<BuyButton, System.Int32>(Group=>Group.idObservable, SCDlgBuyButtonIDChangedFilter, Group=>Group.id, false);
    		this.OnEvent<PointerClickDispatcher>().Subscribe(_=>SCDlgVideoAdButtonPointerClickFilter(_)).DisposeWith(this);
    		this.OnEvent<PointerClickDispatcher>().Subscribe(_=>SCDlgBuyButtonPointerClickFilter(_)).DisposeWith(this);
    		// Same pattern for the index property of each BuyPetButton, routed to
    		// SCDlgBuyPetButtonIndexChangedFilter.
    		this.PropertyChangedEvent<BuyPetButton, System.Int32>(Group=>Group.indexObservable, SCDlgBuyPetButtonIndexChangedFilter, Group=>Group.index, false);
    		// Enable notifications are narrowed down to entities with an enabled BuyPetButton; all
    		// other entities are ignored.
    		this.OnEvent<EnableDispatcher>().Subscribe(_=>SCDlgBuyPetButtonOnEnableFilter(_)).DisposeWith(this);
    		// LoginMsg and GetRewardMsg, like GetOrderInfoMsg and NetworkDisconnectEvent, are not
    		// tied to an entity, so their filters forward every message without a lookup.
    		this.OnEvent<LoginMsg>().Subscribe(_=>SCDlgLoginMsgFilter(_)).DisposeWith(this);
    		this.OnEvent<GetRewardMsg>().Subscribe(_=>SCDlgGetRewardMsgFilter(_)).DisposeWith(this);
        }
        
    	#region Events
    	/// <summary>
    	/// Override point for order-info messages; empty here, so the message has no effect unless
    	/// a subclass overrides it.
    	/// </summary>
    	protected virtual void SCDlgGetOrderInfoMsgHandler(GetOrderInfoMsg data)
    	{
    	}
    	
    	/// <summary>
    	/// Forwards unchanged; the subscription calls this non-virtual method, and dispatch to any
    	/// override happens inside it.
    	/// </summary>
    	protected void SCDlgGetOrderInfoMsgFilter(GetOrderInfoMsg data)
    	{
    		SCDlgGetOrderInfoMsgHandler(data);
    	}
    	
    	protected virtual void SCDlgBuyPetButtonPointerClickHandler(PointerClickDispatcher data, BuyPetButton source)
    	{
    	}
    	
    	/// <summary>
    	/// Routes one click to the BuyPetButton handler. Example: a click on entity 7 with an
    	/// enabled BuyPetButton reaches the handler with that component as source. A click on
    	/// entity 7 without one, or with it disabled, returns here silently.
    	/// </summary>
    	protected void SCDlgBuyPetButtonPointerClickFilter(PointerClickDispatcher data)
    	{
    		// Looks up the clicked entity in the BuyPetButton manager; the code treats a null
    		// result as the entity not having this component.
    		var source = BuyPetButtonManager[data.EntityId];
    	    if (source == null)
    	    {
    	        return;
    	    }
    		// Disabled components get no clicks, even though the event was raised for their
    		// entity.
    		if (!source.Enabled) return;
    		SCDlgBuyPetButtonPointerClickHandler(data, source);
    	}
    	
    	protected virtual void SCDlgNetworkDisconnectEventHandler(NetworkDisconnectEvent data)
    	{
    	}
    	
    	protected void SCDlgNetworkDisconnectEventFilter(NetworkDisconnectEvent data)
    	{
    		SCDlgNetworkDisconnectEventHandler(data);
    	}
    	
    	/// <summary>
    	/// The handler receives the component twice. data is the instance whose property changed,
    	/// and group is the instance found again through the manager for the same entity id.
    	/// </summary>
    	protected virtual void SCDlgBuyButtonIDChanged(BuyButton data, BuyButton group, PropertyChangedEvent<System.Int32> value)
    	{
    	}
    	
    	protected void SCDlgBuyButtonIDChangedFilter(BuyButton data, PropertyChangedEvent<System.Int32> value)
    	{
    		// Re-resolves the component by entity id, so a change on a component the manager does
    		// not return, or one that is disabled, stops here.
    		var source = BuyButtonManager[data.EntityId];
    	    if (source == null)
    	    {
    	        return;
    	    }
    		if (!source.Enabled) return;
    		SCDlgBuyButtonIDChanged(data, source, value);
    	}
    	
    	protected virtual void SCDlgVideoAdButtonPointerClickHandler(PointerClickDispatcher data, VideoAdButton source)
    	{
    	}
    	
    	/// <summary>
    	/// Same lookup-and-enabled gate as the other click filters, but against
    	/// VideoAdButtonManager, so only entities carrying a VideoAdButton go on.
    	/// </summary>
    	protected void SCDlgVideoAdButtonPointerClickFilter(PointerClickDispatcher data)
    	{
    		var source = VideoAdButtonManager[data.EntityId];
    	    if (source == null)
    	    {
    	        return;
    	    }
    		if (!source.Enabled) return;
    		SCDlgVideoAdButtonPointerClickHandler(data, source);
    	}
    	
    	protected virtual void SCDlgBuyButtonPointerClickHandler(PointerClickDispatcher data, BuyButton source)
    	{
    	}
    	
    	/// <summary>
    	/// Gate for BuyButton clicks; it runs on the same click as the other two click filters and
    	/// decides independently of them.
    	/// </summary>
    	protected void SCDlgBuyButtonPointerClickFilter(PointerClickDispatcher data)
    	{
    		var source = BuyButtonManager[data.EntityId];
    	    if (source == null)
    	    {
    	        return;
    	    }
    		if (!source.Enabled) return;
    		SCDlgBuyButtonPointerClickHandler(data, source);
    	}
    	
    	/// <summary>
    	/// value carries the change event for the index property; the body is empty, so nothing
    	/// happens unless overridden.
    	/// </summary>
    	protected virtual void SCDlgBuyPetButtonIndexChanged(BuyPetButton data, BuyPetButton group, PropertyChangedEvent<System.Int32> value)
    	{
    	}
    	
    	/// <summary>
    	/// Mirrors the BuyButton id filter: the BuyPetButton is looked up again by entity id, and
    	/// the change is dropped if it is missing or disabled.
    	/// </summary>
    	protected void SCDlgBuyPetButtonIndexChangedFilter(BuyPetButton data, PropertyChangedEvent<System.Int32> value)
    	{
    		var source = BuyPetButtonManager[data.EntityId];
    	    if (source == null)
    	    {
    	        return;
    	    }
    		if (!source.Enabled) return;
    		SCDlgBuyPetButtonIndexChanged(data, source, value);
    	}
    	
    	protected virtual void SCDlgBuyPetButtonOnEnableHandler(EnableDispatcher data, BuyPetButton source)
    	{
    	}
    	
    	/// <summary>
    	/// Because disabled components are dropped, the handler only sees enable notifications for
    	/// entities whose BuyPetButton is already marked Enabled when the event arrives.
    	/// </summary>
    	protected void SCDlgBuyPetButtonOnEnableFilter(EnableDispatcher data)
    	{
    		var source = BuyPetButtonManager[data.EntityId];
    	    if (source == null)
    	    {
    	        return;
    	    }
    		if (!source.Enabled) return;
    		SCDlgBuyPetButtonOnEnableHandler(data, source);
    	}
    	
    	/// <summary>
    	/// Override point for login messages, called for each LoginMsg without any entity check.
    	/// </summary>
    	protected virtual void SCDlgLoginMsgHandler(LoginMsg data)
    	{
    	}
    	
    	protected void SCDlgLoginMsgFilter(LoginMsg data)
    	{
    		SCDlgLoginMsgHandler(data);
    	}
    	
    	/// <summary>
    	/// Override point for reward messages; like the other message handlers, it does nothing
    	/// unless overridden.
    	/// </summary>
    	protected virtual void SCDlgGetRewardMsgHandler(GetRewardMsg data)
    	{
    	}
    	
    	protected void SCDlgGetRewardMsgFilter(GetRewardMsg data)
    	{
    		SCDlgGetRewardMsgHandler(data);
    	}
    	#endregion
    	
    }
}
