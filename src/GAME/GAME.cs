/*
 * Registers component managers and routes events for two ECS systems, plus shortcuts that let any
 * IEcsSystem reach nine game component types. GameModuleExtensions registers a type on each call
 * and hands back its manager or its Components list. GameSceneSystemBase and GameSystemBase
 * register their managers in Setup, then subscribe to events and property changes. Each
 * subscription calls a Filter method, which picks target components and calls an empty virtual
 * handler that a subclass overrides. Filters either look a component up by the event's EntityId,
 * loop over every enabled component of a type, or forward the event unchanged; the two loaders add
 * the concrete systems to the kernel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.Runtime.CompilerServices;
using UnityEngine.UI;
using UniRx;
using uFrame.ECS;
using uFrame.Kernel;
using uFrame.Attributes;


namespace GAME
{
	/// <summary>
	/// The results of this system are the Component types that can be retrieved from entities for this system.
	/// </summary>
	public static class GameModuleExtensions
	{
	
	    /// <summary>
	    /// Each manager shortcut calls RegisterComponent with id 0 on every call instead of keeping
	    /// the result, so whatever that registration does runs again each time. Hot paths such as a
	    /// per-frame update should keep the returned manager in a field.
	    /// </summary>
	    public static IEcsComponentManagerOf<MultipleComponent> MultipleComponentManager (this IEcsSystem system)
	    {
	        return system.ComponentSystem.RegisterComponent<MultipleComponent>(0);
	    }
	    
	    /// <summary>
	    /// Same pattern as above for ProgressSync: register with id 0, return the manager.
	    /// </summary>
	    public static IEcsComponentManagerOf<ProgressSync> ProgressSyncManager (this IEcsSystem system)
	    {
	        return system.ComponentSystem.RegisterComponent<ProgressSync>(0);
	    }
	    
	    public static IEcsComponentManagerOf<FaceToFace> FaceToFaceManager (this IEcsSystem system)
	    {
	        return system.ComponentSystem.RegisterComponent<FaceToFace>(0);
	    }
	    
	    public static IEcsComponentManagerOf<BeginningCountdown> BeginningCountdownManager (this IEcsSystem system)
	    {
	        return system.ComponentSystem.RegisterComponent<BeginningCountdown>(0);
	    }
	    
	    public static IEcsComponentManagerOf<BackToBack> BackToBackManager (this IEcsSystem system)
	    {
	        return system.ComponentSystem.RegisterComponent<BackToBack>(0);
	    }
	    
	    /// <summary>
	    /// Same pattern for TargetJam; the id passed here is 0, while GameSystemBase.Setup
	    /// registers TargetJam with GameComponentEnum.TargetJam.
	    /// </summary>
	    public static IEcsComponentManagerOf<TargetJam> TargetJamManager (this IEcsSystem system)
	    {
	        return system.ComponentSystem.RegisterComponent<TargetJam>(0);
	    }
	    
	    public static IEcsComponentManagerOf<TimeSync> TimeSyncManager (this IEcsSystem system)
	    {
	        return system.ComponentSystem.RegisterComponent<TimeSync>(0);
	    }
	    
	    public static IEcsComponentManagerOf<EndGameTip> EndGameTipManager (this IEcsSystem system)
	    {
	        return system.ComponentSystem.RegisterComponent<EndGameTip>(0);
	    }
	    
	    public static IEcsComponentManagerOf<FightPet> FightPetManager (this IEcsSystem system)
	    {
	        return system.ComponentSystem.RegisterComponent<FightPet>(0);
	    }
	    
	    
	    /// <summary>
	    /// The list shortcuts register the type the same way and return whatever the manager's
	    /// Components property yields, with no copy made here. A caller that loops over the result
	    /// while entities are added or removed works against that same list.
	    /// </summary>
	    public static List<MultipleComponent> MultipleComponentComponents(this IEcsSystem system)
	    {
	         var registered = system.ComponentSystem.RegisterComponent<MultipleComponent>(0);
	         return registered.Components;
	    }
	    
	    public static List<ProgressSync> ProgressSyncComponents(this IEcsSystem system)
	    {
	         var registered = system.ComponentSystem.RegisterComponent<ProgressSync>(0);
	         return registered.Components;
	    }
	    
	    public static List<FaceToFace> FaceToFaceComponents(this IEcsSystem system)
	    {
	         var registered = system.ComponentSystem.RegisterComponent<FaceToFace>(0);
	         return registered.Components;
	    }
	    
	    public static List<BeginningCountdown> BeginningCountdownComponents(this IEcsSystem system)
	    {
	         var registered = system.ComponentSystem.RegisterComponent<BeginningCountdown>(0);
	         return registered.Components;
	    }
	    
	    public static List<BackToBack> BackToBackComponents(this IEcsSystem system)
	    {
	         var registered = system.ComponentSystem.RegisterComponent<BackToBack>(0);
	         return registered.Components;
	    }
	    
	    public static List<TargetJam> TargetJamComponents(this IEcsSystem system)
	    {
	         var registered = system.ComponentSystem.RegisterComponent<TargetJam>(0);
	         return registered.Components;
	    }
	    
	    public static List<TimeSync> TimeSyncComponents(this IEcsSystem system)
	    {
	         var registered = system.ComponentSystem.RegisterComponent<TimeSync>(0);
	         return registered.Components;
	    }
	    
	    public static List<EndGameTip> EndGameTipComponents(this IEcsSystem system)
	    {
	         var registered = system.ComponentSystem.RegisterComponent<EndGameTip>(0);
	         return registered.Components;
	    }
	    
	    /// <summary>
	    /// Last of the list shortcuts; all nine follow the same two steps of register, then read
	    /// Components.
	    /// </summary>
	    public static List<FightPet> FightPetComponents(this IEcsSystem system)
	    {
	         var registered = system.ComponentSystem.RegisterComponent<FightPet>(0);
	         return registered.Components;
	    }
	    
	}
	
	/// <summary>
	/// Consumes: LoginButton, FightLevelButton, RoomLevelMask, MyHead, MenuSceneComponent, PlayerInfoPanel, VoiceButton, InviteButton, LoginButtonComponent
	/// </summary>
    public class GameSceneSystemBase : EcsSystem, ISystemFixedUpdate
    {
	
	    /// <summary>
	    /// Backing fields for the managers. They stay null until Setup assigns them, and every
	    /// filter below dereferences them, so no filter may run before Setup.
	    /// </summary>
	    private IEcsComponentManagerOf<LoginButton> _LoginButtonManager;
	    private IEcsComponentManagerOf<FightLevelButton> _FightLevelButtonManager;
	    private IEcsComponentManagerOf<RoomLevelMask> _RoomLevelMaskManager;
	    private IEcsComponentManagerOf<MyHead> _MyHeadManager;
	    private IEcsComponentManagerOf<MenuSceneComponent> _MenuSceneComponentManager;
	    private IEcsComponentManagerOf<PlayerInfoPanel> _PlayerInfoPanelManager;
	    private IEcsComponentManagerOf<VoiceButton> _VoiceButtonManager;
	    private IEcsComponentManagerOf<InviteButton> _InviteButtonManager;
	    private IEcsComponentManagerOf<LoginButtonComponent> _LoginButtonComponentManager;
   
        /// <summary>
        /// The public setters let a manager be replaced after Setup. Filters read the property on
        /// each call and pick up the new manager, but the RoomLevelMask created-subscription keeps
        /// the observable it captured in Setup.
        /// </summary>
        public IEcsComponentManagerOf<LoginButton> LoginButtonManager
        {
            get { return _LoginButtonManager; }
            set { _LoginButtonManager = value; }
        }
	    
        public IEcsComponentManagerOf<FightLevelButton> FightLevelButtonManager
        {
            get { return _FightLevelButtonManager; }
            set { _FightLevelButtonManager = value; }
        }
	    
        public IEcsComponentManagerOf<RoomLevelMask> RoomLevelMaskManager
        {
            get { return _RoomLevelMaskManager; }
            set { _RoomLevelMaskManager = value; }
        }
	    
        public IEcsComponentManagerOf<MyHead> MyHeadManager
        {
            get { return _MyHeadManager; }
            set { _MyHeadManager = value; }
        }
	    
        public IEcsComponentManagerOf<MenuSceneComponent> MenuSceneComponentManager
        {
            get { return _MenuSceneComponentManager; }
            set { _MenuSceneComponentManager = value; }
        }
	    
        public IEcsComponentManagerOf<PlayerInfoPanel> PlayerInfoPanelManager
        {
            get { return _PlayerInfoPanelManager; }
            set { _PlayerInfoPanelManager = value; }
        }
	    
        public IEcsComponentManagerOf<VoiceButton> VoiceButtonManager
        {
            get { return _VoiceButtonManager; }
            set { _VoiceButtonManager = value; }
        }
	    
        public IEcsComponentManagerOf<InviteButton> InviteButtonManager
        {
            get { return _InviteButtonManager; }
            set { _InviteButtonManager = value; }
        }
	    
        public IEcsComponentManagerOf<LoginButtonComponent> LoginButtonComponentManager
        {
            get { return _LoginButtonComponentManager; }
            set { _LoginButtonComponentManager = value; }
        }
    
	    /// <summary>
	    /// base.Setup runs first, then the managers are registered, then the subscriptions are
	    /// made. Subscribing only after registration means no event can reach a filter while its
	    /// manager is still null.
	    /// </summary>
	    public override void Setup()
	    {
	        base.Setup();
	        // LoginButton is registered through RegisterGroup with LoginButtonGroup and id 0,
	        // unlike the other eight types, which use RegisterComponent with a GameComponentEnum
	        // id.
	        LoginButtonManager = ComponentSystem.RegisterGroup<LoginButtonGroup,LoginButton>(0);
	        FightLevelButtonManager = ComponentSystem.RegisterComponent<FightLevelButton>(GameComponentEnum.FightLevelButton);
	        RoomLevelMaskManager = ComponentSystem.RegisterComponent<RoomLevelMask>(GameComponentEnum.RoomLevelMask);
	        MyHeadManager = ComponentSystem.RegisterComponent<MyHead>(GameComponentEnum.MyHead);
	        MenuSceneComponentManager = ComponentSystem.RegisterComponent<MenuSceneComponent>(GameComponentEnum.MenuSceneComponent);
	        PlayerInfoPanelManager = ComponentSystem.RegisterComponent<PlayerInfoPanel>(GameComponentEnum.PlayerInfoPanel);
	        VoiceButtonManager = ComponentSystem.RegisterComponent<VoiceButton>(GameComponentEnum.VoiceButton);
	        InviteButtonManager = ComponentSystem.RegisterComponent<InviteButton>(GameComponentEnum.InviteButton);
	        LoginButtonComponentManager = ComponentSystem.RegisterComponent<LoginButtonComponent>(GameComponentEnum.LoginButtonComponent);
	        
	        // A ShareEvent is not tied to one entity here; its filter calls the handler once for
	        // each enabled InviteButton.
	        this.OnEvent<ShareEvent>().Subscribe(a =>
	        {
				GameSceneSystemInviteButtonShareEventFilter(a);
				
	        }).DisposeWith(this);
	        
	        // Pointer exit, up and down events are matched to a VoiceButton through the event's
	        // EntityId, so pointer events on entities without an enabled VoiceButton are dropped.
	        this.OnEvent<PointerExitDispatcher>().Subscribe(a =>
	        {
				GameSceneSystemVoiceButtonPointerExitFilter(a);
				
	        }).DisposeWith(this);
	        
			// The created-stream passes each new RoomLevelMask straight to the filter. The filter
			// re-fetches the mask by EntityId and checks Enabled, so a mask that is disabled at
			// creation never reaches the handler.
			RoomLevelMaskManager.CreatedObservable.Subscribe(GameSceneSystemRoomLevelMaskCreatedFilter)
				.DisposeWith(this);
	        
	        this.OnEvent<PointerUpDispatcher>().Subscribe(a =>
	        {
				GameSceneSystemVoiceButtonPointerUpFilter(a);
				
	        }).DisposeWith(this);
	        
	        this.OnEvent<VoiceEvent>().Subscribe(a =>
	        {
				GameSceneSystemVoiceEventFilter(a);
				
	        }).DisposeWith(this);
	        
			// Changes to a VoiceButton's isRecording flag arrive with the changed component and a
			// PropertyChangedEvent<bool> carrying the values.
			this.PropertyChangedEvent((VoiceButton Group)=> Group.isRecordingObservable, GameSceneSystemVoiceButtonIsRecordingChangedFilter);
	        
	        // JoinRoomMsg is subscribed in both systems. Here it fans out to every enabled
	        // PlayerInfoPanel; GameSystemBase calls its handler once per message.
	        this.OnEvent<JoinRoomMsg>().Subscribe(a =>
	        {
				GameSceneSystemPlayerInfoPanelJoinRoomMsgFilter(a);
				
	        }).DisposeWith(this);
	        
			this.PropertyChangedEvent((InviteButton Group)=> Group.invitedObservable, GameSceneSystemInviteButtonInvitedChangedFilter);
	        
			this.PropertyChangedEvent((VoiceButton Group)=> Group.isPlayingObservable, GameSceneSystemVoiceButtonIsPlayingChangedFilter);
	        
	        this.OnEvent<PointerDownDispatcher>().Subscribe(a =>
	        {
				GameSceneSystemVoiceButtonPointerDownFilter(a);
				
	        }).DisposeWith(this);
	        
			// Only this property subscription passes a value getter (x.seat) and ignoreOnLoaded:
			// false. The isRecording, invited and isPlaying subscriptions pass neither.
			this.PropertyChangedEvent((PlayerInfoPanel Group)=> Group.seatObservable, GameSceneSystemPlayerInfoPanelSeatChangedFilter, (PlayerInfoPanel x) => x.seat, ignoreOnLoaded: false);
	        
	        // GameSystemBase also subscribes to EnableDispatcher. Each system filters it by its
	        // own manager, so one entity with both an enabled InviteButton and an enabled
	        // BeginningCountdown triggers a handler in each system.
	        this.OnEvent<EnableDispatcher>().Subscribe(a =>
	        {
				GameSceneSystemInviteButtonOnEnableFilter(a);
				
	        }).DisposeWith(this);
	        
	    }
	    /// <summary>
	    /// Empty here. A subclass override gets the event and one enabled InviteButton per call.
	    /// </summary>
	    protected virtual void GameSceneSystemInviteButtonShareEventHandler(ShareEvent data, InviteButton group)
	    {
	    }
	    
	    /// <summary>
	    /// Loops by index over the manager's list and skips disabled buttons. With no
	    /// InviteButtons, or none enabled, the handler is never called.
	    /// </summary>
	    protected void GameSceneSystemInviteButtonShareEventFilter(ShareEvent data)
	    {
	        var items = InviteButtonManager.Components;
	        for (int index = 0; index < items.Count; index++)
	        {
	            var currentItem = items[index];
	            if(currentItem.Enabled){
	                this.GameSceneSystemInviteButtonShareEventHandler(data,currentItem);
	            }
	        }
	        
	    }
	    protected virtual void GameSceneSystemVoiceButtonPointerExitHandler(PointerExitDispatcher data, VoiceButton source)
	    {
	    }
	    
	    /// <summary>
	    /// Looks up the VoiceButton on the event's entity. It returns without calling the handler
	    /// if the lookup gives null or the component is disabled; otherwise the found component is
	    /// passed as source.
	    /// </summary>
	    protected void GameSceneSystemVoiceButtonPointerExitFilter(PointerExitDispatcher data)
	    {
	        var source = VoiceButtonManager[data.EntityId];
	        if (source == null)
	        {
	           return;
	        }
	        if (!source.Enabled)
	        {
	           return;    
	        }
	
	        
	        this.GameSceneSystemVoiceButtonPointerExitHandler(data,source);
	    }
	    /// <summary>
	    /// data is the component from the created-stream and group is the one found again by its
	    /// EntityId.
	    /// </summary>
	    protected virtual void GameSceneSystemRoomLevelMaskCreated(RoomLevelMask data, RoomLevelMask group)
	    {
	    }
	    
	    /// <summary>
	    /// Same null and Enabled gate as the pointer filters, keyed by the created mask's own
	    /// EntityId.
	    /// </summary>
	    protected void GameSceneSystemRoomLevelMaskCreatedFilter(RoomLevelMask data)
	    {
	        var source = RoomLevelMaskManager[data.EntityId];
	        if (source == null)
	        {
	           return;
	        }
	        if (!source.Enabled)
	        {
	           return;    
	        }
	
	        
	        this.GameSceneSystemRoomLevelMaskCreated(data,source);
	    }
	    
	    protected virtual void GameSceneSystemVoiceButtonPointerUpHandler(PointerUpDispatcher data, VoiceButton source)
	    {
	    }
	    
	    /// <summary>
	    /// Pointer-up uses the same EntityId lookup and gate as pointer-exit and pointer-down.
	    /// </summary>
	    protected void GameSceneSystemVoiceButtonPointerUpFilter(PointerUpDispatcher data)
	    {
	        var source = VoiceButtonManager[data.EntityId];
	        if (source == null)
	        {
	           return;
	        }
	        if (!source.Enabled)
	        {
	           return;    
	        }
	
	        
	        this.GameSceneSystemVoiceButtonPointerUpHandler(data,source);
	    }
	    
	    
	    /// <summary>
	    /// Called once per enabled InviteButton on every fixed-update step.
	    /// </summary>
	    protected virtual void GameSceneSystemInviteButtonFixedUpdateHandler(InviteButton group)
	    {
	    }
	    
	    /// <summary>
	    /// Walks all InviteButtons each fixed step. The cost grows with the number of buttons even
	    /// when the handler is empty.
	    /// </summary>
	    protected void GameSceneSystemInviteButtonFixedUpdateFilter()
	    {
	        var items = InviteButtonManager.Components;
	        for (int index = 0; index < items.Count; index++)
	        {
	            var currentItem = items[index];
	            if(currentItem.Enabled){
	                this.GameSceneSystemInviteButtonFixedUpdateHandler(currentItem);
	            }
	        }
	        
	    }
		/// <summary>
		/// Comes from ISystemFixedUpdate and is the only caller of the InviteButton fixed-update
		/// loop. An override that does not call base stops that loop.
		/// </summary>
		public virtual void SystemFixedUpdate()
		{
			GameSceneSystemInviteButtonFixedUpdateFilter();
		}
	    /// <summary>
	    /// VoiceEvent has no component target; the handler gets only the event.
	    /// </summary>
	    protected virtual void GameSceneSystemVoiceEventHandler(VoiceEvent data)
	    {
	    }
	    
	    /// <summary>
	    /// Forwards every VoiceEvent with no Enabled check, because no component is looked up.
	    /// </summary>
	    protected void GameSceneSystemVoiceEventFilter(VoiceEvent data)
	    {
	
	        
	        this.GameSceneSystemVoiceEventHandler(data);
	    }
	    /// <summary>
	    /// data is the component the property stream reported and group is the one found by its
	    /// EntityId; value carries the bool change.
	    /// </summary>
	    protected virtual void GameSceneSystemVoiceButtonIsRecordingChanged(VoiceButton data, VoiceButton group, PropertyChangedEvent<bool> value)
	    {
	    }
	    
	    /// <summary>
	    /// Re-reads the VoiceButton by EntityId, so a change on a component that has since been
	    /// disabled, or can no longer be found, is dropped.
	    /// </summary>
	    protected void GameSceneSystemVoiceButtonIsRecordingChangedFilter(VoiceButton data, PropertyChangedEvent<bool> value)
	    {
	        var source = VoiceButtonManager[data.EntityId];
	        if (source == null)
	        {
	           return;
	        }
	        if (!source.Enabled)
	        {
	           return;    
	        }
	
	        
	        this.GameSceneSystemVoiceButtonIsRecordingChanged(data,source,value);
	    }
	    /// <summary>
	    /// Called once per enabled PlayerInfoPanel for each JoinRoomMsg.
	    /// </summary>
	    protected virtual void GameSceneSystemPlayerInfoPanelJoinRoomMsgHandler(JoinRoomMsg data, PlayerInfoPanel group)
	    {
	    }
	    
	    /// <summary>
	    /// Same index loop as the ShareEvent filter. Panels that are disabled when the message
	    /// arrives miss it.
	    /// </summary>
	    protected void GameSceneSystemPlayerInfoPanelJoinRoomMsgFilter(JoinRoomMsg data)
	    {
	        var items = PlayerInfoPanelManager.Components;
	        for (int index = 0; index < items.Count; index++)
	        {
	            var currentItem = items[index];
	            if(currentItem.Enabled){
	                this.GameSceneSystemPlayerInfoPanelJoinRoomMsgHandler(data,currentItem);
	            }
	        }
	        
	    }
	    /// <summary>
	    /// value is a PropertyChangedEvent&lt;int&gt; for the invited count of this InviteButton.
	    /// </summary>
	    protected virtual void GameSceneSystemInviteButtonInvitedChanged(InviteButton data, InviteButton group, PropertyChangedEvent<int> value)
	    {
	    }
	    
	    /// <summary>
	    /// Same gate as the other property filters: the component must still be found by EntityId
	    /// and be enabled.
	    /// </summary>
	    protected void GameSceneSystemInviteButtonInvitedChangedFilter(InviteButton data, PropertyChangedEvent<int> value)
	    {
	        var source = InviteButtonManager[data.EntityId];
	        if (source == null)
	        {
	           return;
	        }
	        if (!source.Enabled)
	        {
	           return;    
	        }
	
	        
	        this.GameSceneSystemInviteButtonInvitedChanged(data,source,value);
	    }
	    protected virtual void GameSceneSystemVoiceButtonIsPlayingChanged(VoiceButton data, VoiceButton group, PropertyChangedEvent<bool> value)
	    {
	    }
	    
	    /// <summary>
	    /// Handles isPlaying changes on a VoiceButton the same way isRecording changes are handled.
	    /// </summary>
	    protected void GameSceneSystemVoiceButtonIsPlayingChangedFilter(VoiceButton data, PropertyChangedEvent<bool> value)
	    {
	        var source = VoiceButtonManager[data.EntityId];
	        if (source == null)
	        {
	           return;
	        }
	        if (!source.Enabled)
	        {
	           return;    
	        }
	
	        
	        this.GameSceneSystemVoiceButtonIsPlayingChanged(data,source,value);
	    }
	    
	    protected virtual void GameSceneSystemVoiceButtonPointerDownHandler(PointerDownDispatcher data, VoiceButton source)
	    {
	    }
	    
	    /// <summary>
	    /// Pointer-down goes through the same lookup and gate before the handler gets the
	    /// VoiceButton as source.
	    /// </summary>
	    protected void GameSceneSystemVoiceButtonPointerDownFilter(PointerDownDispatcher data)
	    {
	        var source = VoiceButtonManager[data.EntityId];
	        if (source == null)
	        {
	           return;
	        }
	        if (!source.Enabled)
	        {
	           return;    
	        }
	
	        
	        this.GameSceneSystemVoiceButtonPointerDownHandler(data,source);
	    }
	    /// <summary>
	    /// value is a PropertyChangedEvent&lt;int&gt; for the panel's seat.
	    /// </summary>
	    protected virtual void GameSceneSystemPlayerInfoPanelSeatChanged(PlayerInfoPanel data, PlayerInfoPanel group, PropertyChangedEvent<int> value)
	    {
	    }
	    
	    /// <summary>
	    /// Same gate as the other property filters, keyed by the panel's EntityId.
	    /// </summary>
	    protected void GameSceneSystemPlayerInfoPanelSeatChangedFilter(PlayerInfoPanel data, PropertyChangedEvent<int> value)
	    {
	        var source = PlayerInfoPanelManager[data.EntityId];
	        if (source == null)
	        {
	           return;
	        }
	        if (!source.Enabled)
	        {
	           return;    
	        }
	
	        
	        this.GameSceneSystemPlayerInfoPanelSeatChanged(data,source,value);
	    }
	    
	    protected virtual void GameSceneSystemInviteButtonOnEnableHandler(EnableDispatcher data, InviteButton source)
	    {
	    }
	    
	    /// <summary>
	    /// Reacts to EnableDispatcher only for entities that have an InviteButton. The Enabled
	    /// check still applies, so the component itself must report Enabled when the event arrives.
	    /// </summary>
	    protected void GameSceneSystemInviteButtonOnEnableFilter(EnableDispatcher data)
	    {
	        var source = InviteButtonManager[data.EntityId];
	        if (source == null)
	        {
	           return;
	        }
	        if (!source.Enabled)
	        {
	           return;    
	        }
	
	        
	        this.GameSceneSystemInviteButtonOnEnableHandler(data,source);
	    }
	}
	
    /// <summary>
    /// Adds GameSceneSystem rather than GameSceneSystemBase, so the behaviour comes from that
    /// class's handler overrides.
    /// </summary>
    [uFrameIdentifier("321b661f-084b-4ada-8bbb-e6c012324929")]
    public class GameSceneSystemLoader : uFrame.Kernel.SystemLoader
    {
        public override void Load()
        {
			this.AddSystem<GameSceneSystem>();
           
        }
    }
	
	/// <summary>
	/// Consumes: TargetJam, FightPet, FaceToFace, BackToBack, EndGameTip, BeginningCountdown, ProgressSync, MultipleComponent, TimeSync
	/// </summary>
    public class GameSystemBase : EcsSystem
    {
	
	    /// <summary>
	    /// Managers for GameSystemBase, assigned in its Setup. As in the scene system, they are
	    /// null until then.
	    /// </summary>
	    private IEcsComponentManagerOf<TargetJam> _TargetJamManager;
	    private IEcsComponentManagerOf<FightPet> _FightPetManager;
	    private IEcsComponentManagerOf<FaceToFace> _FaceToFaceManager;
	    private IEcsComponentManagerOf<BackToBack> _BackToBackManager;
	    private IEcsComponentManagerOf<EndGameTip> _EndGameTipManager;
	    private IEcsComponentManagerOf<BeginningCountdown> _BeginningCountdownManager;
	    private IEcsComponentManagerOf<ProgressSync> _ProgressSyncManager;
	    private IEcsComponentManagerOf<MultipleComponent> _MultipleComponentManager;
	    private IEcsComponentManagerOf<TimeSync> _TimeSyncManager;
	
        /// <summary>
        /// Settable like the scene system's managers; filters read the property on each call.
        /// </summary>
        public IEcsComponentManagerOf<TargetJam> TargetJamManager
        {
            get { return _TargetJamManager; }
            set { _TargetJamManager = value; }
        }
	    
        public IEcsComponentManagerOf<FightPet> FightPetManager
        {
            get { return _FightPetManager; }
            set { _FightPetManager = value; }
        }
	    
        public IEcsComponentManagerOf<FaceToFace> FaceToFaceManager
        {
            get { return _FaceToFaceManager; }
            set { _FaceToFaceManager = value; }
        }
	    
        public IEcsComponentManagerOf<BackToBack> BackToBackManager
        {
            get { return _BackToBackManager; }
            set { _BackToBackManager = value; }
        }
	    
        public IEcsComponentManagerOf<EndGameTip> EndGameTipManager
        {
            get { return _EndGameTipManager; }
            set { _EndGameTipManager = value; }
        }
	    
        public IEcsComponentManagerOf<BeginningCountdown> BeginningCountdownManager
        {
            get { return _BeginningCountdownManager; }
            set { _BeginningCountdownManager = value; }
        }
	    
        public IEcsComponentManagerOf<ProgressSync> ProgressSyncManager
        {
            get { return _ProgressSyncManager; }
            set { _ProgressSyncManager = value; }
        }
	    
        public IEcsComponentManagerOf<MultipleComponent> MultipleComponentManager
        {
            get { return _MultipleComponentManager; }
            set { _MultipleComponentManager = value; }
        }
	    
        public IEcsComponentManagerOf<TimeSync> TimeSyncManager
        {
            get { return _TimeSyncManager; }
            set { _TimeSyncManager = value; }
        }
    
	    /// <summary>
	    /// Same order as the scene system: base.Setup, then registration, then subscriptions. Only
	    /// BeginningCountdownOnEnable below dereferences a manager.
	    /// </summary>
	    public override void Setup()
	    {
	        base.Setup();
	        // Each type is registered with its GameComponentEnum id, not the id 0 that the
	        // GameModuleExtensions shortcuts pass.
	        TargetJamManager = ComponentSystem.RegisterComponent<TargetJam>(GameComponentEnum.TargetJam);
	        FightPetManager = ComponentSystem.RegisterComponent<FightPet>(GameComponentEnum.FightPet);
	        FaceToFaceManager = ComponentSystem.RegisterComponent<FaceToFace>(GameComponentEnum.FaceToFace);
	        BackToBackManager = ComponentSystem.RegisterComponent<BackToBack>(GameComponentEnum.BackToBack);
	        EndGameTipManager = ComponentSystem.RegisterComponent<EndGameTip>(GameComponentEnum.EndGameTip);
	        BeginningCountdownManager = ComponentSystem.RegisterComponent<BeginningCountdown>(GameComponentEnum.BeginningCountdown);
	        ProgressSyncManager = ComponentSystem.RegisterComponent<ProgressSync>(GameComponentEnum.ProgressSync);
	        MultipleComponentManager = ComponentSystem.RegisterComponent<MultipleComponent>(GameComponentEnum.MultipleComponent);
	        TimeSyncManager = ComponentSystem.RegisterComponent<TimeSync>(GameComponentEnum.TimeSync);
	        
	        // Scene, pause, game and room messages are forwarded with no component lookup, so each
	        // handler runs once per event.
	        this.OnEvent<SceneLoadedEvent>().Subscribe(a =>
	        {
				GameSystemSceneLoadedEventFilter(a);
				
	        }).DisposeWith(this);
	        
	        this.OnEvent<ApplicationPauseEvent>().Subscribe(a =>
	        {
				GameSystemApplicationPauseEventFilter(a);
				
	        }).DisposeWith(this);
	        
	        // EndGameMsg and StartGameMsg are forwarded the same way; any state between them lives
	        // in the subclass.
	        this.OnEvent<EndGameMsg>().Subscribe(a =>
	        {
				GameSystemEndGameMsgFilter(a);
				
	        }).DisposeWith(this);
	        
	        // The second JoinRoomMsg subscription: this one calls its handler once, while the
	        // scene system calls once per enabled panel.
	        this.OnEvent<JoinRoomMsg>().Subscribe(a =>
	        {
				GameSystemJoinRoomMsgFilter(a);
				
	        }).DisposeWith(this);
	        
	        this.OnEvent<NewColorMaskEvent>().Subscribe(a =>
	        {
				GameSystemNewColorMaskEventFilter(a);
				
	        }).DisposeWith(this);
	        
	        // Routes EnableDispatcher to BeginningCountdown components only; the scene system
	        // checks the same event against InviteButtons.
	        this.OnEvent<EnableDispatcher>().Subscribe(a =>
	        {
				GameSystemBeginningCountdownOnEnableFilter(a);
				
	        }).DisposeWith(this);
	        
	        this.OnEvent<StartGameMsg>().Subscribe(a =>
	        {
				GameSystemStartGameMsgFilter(a);
				
	        }).DisposeWith(this);
	        
	        this.OnEvent<SceneUnloadedEvent>().Subscribe(a =>
	        {
				GameSystemSceneUnloadedEventFilter(a);
				
	        }).DisposeWith(this);
	        
	    }
	    /// <summary>
	    /// Empty. Overrides receive the event as is.
	    /// </summary>
	    protected virtual void GameSystemSceneLoadedEventHandler(SceneLoadedEvent data)
	    {
	    }
	    
	    /// <summary>
	    /// Forwards unconditionally; there is no Enabled gate, since no component is involved.
	    /// </summary>
	    protected void GameSystemSceneLoadedEventFilter(SceneLoadedEvent data)
	    {
	
	        
	        this.GameSystemSceneLoadedEventHandler(data);
	    }
	    protected virtual void GameSystemApplicationPauseEventHandler(ApplicationPauseEvent data)
	    {
	    }
	    
	    /// <summary>
	    /// Pause events pass straight through to the handler.
	    /// </summary>
	    protected void GameSystemApplicationPauseEventFilter(ApplicationPauseEvent data)
	    {
	
	        
	        this.GameSystemApplicationPauseEventHandler(data);
	    }
	    protected virtual void GameSystemEndGameMsgHandler(EndGameMsg data)
	    {
	    }
	    
	    /// <summary>
	    /// End-game messages pass straight through to the handler.
	    /// </summary>
	    protected void GameSystemEndGameMsgFilter(EndGameMsg data)
	    {
	
	        
	        this.GameSystemEndGameMsgHandler(data);
	    }
	    protected virtual void GameSystemJoinRoomMsgHandler(JoinRoomMsg data)
	    {
	    }
	    
	    protected void GameSystemJoinRoomMsgFilter(JoinRoomMsg data)
	    {
	
	        
	        this.GameSystemJoinRoomMsgHandler(data);
	    }
	    protected virtual void GameSystemNewColorMaskEventHandler(NewColorMaskEvent data)
	    {
	    }
	    
	    /// <summary>
	    /// NewColorMaskEvent passes straight through to the handler.
	    /// </summary>
	    protected void GameSystemNewColorMaskEventFilter(NewColorMaskEvent data)
	    {
	
	        
	        this.GameSystemNewColorMaskEventHandler(data);
	    }
	    
	    /// <summary>
	    /// Gets the enable event and the BeginningCountdown on that entity.
	    /// </summary>
	    protected virtual void GameSystemBeginningCountdownOnEnableHandler(EnableDispatcher data, BeginningCountdown source)
	    {
	    }
	    
	    /// <summary>
	    /// Drops the event when the entity has no BeginningCountdown or it is disabled; otherwise
	    /// it calls the handler with that component.
	    /// </summary>
	    protected void GameSystemBeginningCountdownOnEnableFilter(EnableDispatcher data)
	    {
	        var source = BeginningCountdownManager[data.EntityId];
	        if (source == null)
	        {
	           return;
	        }
	        if (!source.Enabled)
	        {
	           return;    
	        }
	
	        
	        this.GameSystemBeginningCountdownOnEnableHandler(data,source);
	    }
	    protected virtual void GameSystemStartGameMsgHandler(StartGameMsg data)
	    {
	    }
	    
	    /// <summary>
	    /// Start-game messages pass straight through to the handler.
	    /// </summary>
	    protected void GameSystemStartGameMsgFilter(StartGameMsg data)
	    {
	
	        
	        this.GameSystemStartGameMsgHandler(data);
	    }
	    protected virtual void GameSystemSceneUnloadedEventHandler(SceneUnloadedEvent data)
	    {
	    }
	    
	    /// <summary>
	    /// Scene unload passes straight through to the handler.
	    /// </summary>
	    protected void GameSystemSceneUnloadedEventFilter(SceneUnloadedEvent data)
	    {
	
	        
	        this.GameSystemSceneUnloadedEventHandler(data);
	    }
	}
	
    [uFrameIdentifier("fdecfabf-769a-4926-852f-857a43c2f0d7")]
    public class GameSystemLoader : uFrame.Kernel.SystemLoader
    {
        /// <summary>
        /// Adds GameSystem, the class whose handler overrides supply this system's behaviour.
        /// </summary>
        public override void Load()
        {
			this.AddSystem<GameSystem>();
           
        }
    }
}
