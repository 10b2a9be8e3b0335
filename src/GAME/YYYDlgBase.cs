/*
 * Connects the shake dialog's events to overridable handlers. Setup registers the LeftTimes and
 * YYYCoinLabel components and the PayYYYButton group, then subscribes a filter to each source:
 * component-created streams, changes of LeftTimes.times, GetRewardMsg and ShakeDispatcher.
 * Created, changed and shake filters look up the entity's entry and continue only if it exists and
 * is enabled. GetRewardMsg filters walk every enabled entry of their kind instead, and since there
 * are three separate GetRewardMsg subscriptions, one message reaches the LeftTimes, PayYYYButton
 * and YYYCoinLabel handlers. YYYDlgLoader adds the YYYDlg system to the kernel.
 */
namespace GAME{
	using System;
	using UnityEngine;
	using uFrame.ECS;
	using uFrame.Kernel;
	using UniRx;
/// <summary>
/// Base system for the shake dialog. Setup registers its components, and each event then passes
/// through a filter into an empty virtual handler that YYYDlg overrides.
/// </summary>
public  class YYYDlgBase : uFrame.ECS.EcsSystem {
        
        /// <summary>
        /// Assigned in Setup; every filter indexes it or reads its Components, so no filter can
        /// work before Setup has run.
        /// </summary>
        private uFrame.ECS.IEcsComponentManagerOf<LeftTimes> _LeftTimesManager ;
        public uFrame.ECS.IEcsComponentManagerOf<LeftTimes> LeftTimesManager { get {return _LeftTimesManager;} set {_LeftTimesManager = value;} }
        private uFrame.ECS.IEcsComponentManagerOf<PayYYYButton> _PayYYYButtonManager ;
        public uFrame.ECS.IEcsComponentManagerOf<PayYYYButton> PayYYYButtonManager { get {return _PayYYYButtonManager;} set {_PayYYYButtonManager = value;} }
        private uFrame.ECS.IEcsComponentManagerOf<YYYCoinLabel> _YYYCoinLabelManager ;
        public uFrame.ECS.IEcsComponentManagerOf<YYYCoinLabel> YYYCoinLabelManager { get {return _YYYCoinLabelManager;} set {_YYYCoinLabelManager = value;} }
    	
        /// <summary>
        /// Registration comes before the subscriptions because they read the managers' observables.
        /// </summary>
        public override void Setup()
    	{
    		base.Setup();
            LeftTimesManager = this.ComponentSystem.RegisterComponent<LeftTimes>(42);
            // This manager holds group items, not plain components, so it lists only entities that
            // have both a PayYYYButtonComponent and a VideoAdButton.
            PayYYYButtonManager = this.ComponentSystem.RegisterGroup<PayYYYButtonGroup, PayYYYButton>(0);
            YYYCoinLabelManager = this.ComponentSystem.RegisterComponent<YYYCoinLabel>(28);
    		var YYYDlgLeftTimesCreatedFilterSubscription0 = LeftTimesManager.CreatedObservable.Subscribe(YYYDlgLeftTimesCreatedFilter); this.DisposeWith(YYYDlgLeftTimesCreatedFilterSubscription0);
    		// Subscriptions passed to DisposeWith end with the system.
    		var YYYDlgLeftTimesGetRewardMsgFilterSubscription1 = OnEvent<GetRewardMsg>().Subscribe(a=>{YYYDlgLeftTimesGetRewardMsgFilter(a);}); this.DisposeWith(YYYDlgLeftTimesGetRewardMsgFilterSubscription1);
// Routes each change of a LeftTimes' times value to the times-changed filter, which gets the old
// and new values in the event.
this.PropertyChangedEvent<LeftTimes, int>( Group=>Group.timesObservable , YYYDlgLeftTimesTimesChangedFilter, Group=>Group.times, false);
    		var YYYDlgLeftTimesOnShakeFilterSubscription2 = OnEvent<ShakeDispatcher>().Subscribe(a=>{YYYDlgLeftTimesOnShakeFilter(a);}); this.DisposeWith(YYYDlgLeftTimesOnShakeFilterSubscription2);
    		var YYYDlgPayYYYButtonCreatedFilterSubscription3 = PayYYYButtonManager.CreatedObservable.Subscribe(YYYDlgPayYYYButtonCreatedFilter); this.DisposeWith(YYYDlgPayYYYButtonCreatedFilterSubscription3);
    		var YYYDlgPayYYYButtonRewardMsgFilterSubscription4 = OnEvent<GetRewardMsg>().Subscribe(a=>{YYYDlgPayYYYButtonRewardMsgFilter(a);}); this.DisposeWith(YYYDlgPayYYYButtonRewardMsgFilterSubscription4);
    		var YYYDlgYYYCoinLabelCreatedFilterSubscription5 = YYYCoinLabelManager.CreatedObservable.Subscribe(YYYDlgYYYCoinLabelCreatedFilter); this.DisposeWith(YYYDlgYYYCoinLabelCreatedFilterSubscription5);
    		var YYYDlgYYYCoinLabelGetRewardMsgFilterSubscription6 = OnEvent<GetRewardMsg>().Subscribe(a=>{YYYDlgYYYCoinLabelGetRewardMsgFilter(a);}); this.DisposeWith(YYYDlgYYYCoinLabelGetRewardMsgFilterSubscription6);
    	}
    	
    	protected virtual void YYYDlgLeftTimesCreated ( LeftTimes data, LeftTimes group ) { 
        }
        protected void YYYDlgLeftTimesCreatedFilter(LeftTimes data)
        {
            // The created component is looked up again by entity id, so a LeftTimes that is
            // disabled when it is created never reaches the handler.
            var group = LeftTimesManager[data.EntityId];
            if (group == null || !group.Enabled)
            {
                return;   
            }
            YYYDlgLeftTimesCreated( data , group );
        }
    	
    	protected virtual void YYYDlgLeftTimesGetRewardMsgHandler( GetRewardMsg data, LeftTimes group) { 
        }
        /// <summary>
        /// Each enabled LeftTimes gets its own handler call with the same message.
        /// </summary>
        protected void YYYDlgLeftTimesGetRewardMsgFilter (GetRewardMsg data)
        {
    		// Disabled components are skipped; if none are enabled, the message has no effect
    		// here.
    		var components = LeftTimesManager.Components;
    		for (int index = 0; index < components.Count; index++)
    		{
    		    if(!components[index].Enabled)
                {    
                    continue; 
                }   
    		    YYYDlgLeftTimesGetRewardMsgHandler(data, components[index]);
    		}
        }
    	
    	protected virtual void YYYDlgLeftTimesTimesChanged ( LeftTimes data, LeftTimes group, PropertyChangedEvent<int> value ) { 
        }
        protected void YYYDlgLeftTimesTimesChangedFilter(LeftTimes data, PropertyChangedEvent<int> value)
        {
            var group = LeftTimesManager[data.EntityId];
            if (group == null || !group.Enabled)
            {
                return;   
            }
            // The change event is passed through unchanged with the entity's LeftTimes.
            YYYDlgLeftTimesTimesChanged( data , group , value);
        }
    	
    	protected virtual void YYYDlgLeftTimesOnShakeHandler ( ShakeDispatcher data, LeftTimes source ) { 
        }
        /// <summary>
        /// A shake counts only on an entity that also has an enabled LeftTimes.
        /// </summary>
        protected void YYYDlgLeftTimesOnShakeFilter(ShakeDispatcher data)
        {
            // The lookup uses the dispatcher's entity id, so a shake counts only when
            // ShakeDispatcher and LeftTimes are on the same entity.
            var source = LeftTimesManager[data.EntityId];
            if (source == null || !source.Enabled)
            {
                return;   
            }
            YYYDlgLeftTimesOnShakeHandler( data , source );
        }
    	
    	protected virtual void YYYDlgPayYYYButtonCreated ( PayYYYButton data, PayYYYButton group ) { 
        }
        protected void YYYDlgPayYYYButtonCreatedFilter(PayYYYButton data)
        {
            // Null here when the entity lacks either of the group's two components.
            var group = PayYYYButtonManager[data.EntityId];
            if (group == null || !group.Enabled)
            {
                return;   
            }
            YYYDlgPayYYYButtonCreated( data , group );
        }
    	
    	protected virtual void YYYDlgPayYYYButtonRewardMsgHandler( GetRewardMsg data, PayYYYButton group) { 
        }
        protected void YYYDlgPayYYYButtonRewardMsgFilter (GetRewardMsg data)
        {
    		// Each enabled group item gets its own handler call with the same reward message.
    		var components = PayYYYButtonManager.Components;
    		for (int index = 0; index < components.Count; index++)
    		{
    		    if(!components[index].Enabled)
                {    
                    continue; 
                }   
    		    YYYDlgPayYYYButtonRewardMsgHandler(data, components[index]);
    		}
        }
    	
    	protected virtual void YYYDlgYYYCoinLabelCreated ( YYYCoinLabel data, YYYCoinLabel group ) { 
        }
        protected void YYYDlgYYYCoinLabelCreatedFilter(YYYCoinLabel data)
        {
            var group = YYYCoinLabelManager[data.EntityId];
            if (group == null || !group.Enabled)
            {
                return;   
            }
            YYYDlgYYYCoinLabelCreated( data , group );
        }
    	
    	protected virtual void YYYDlgYYYCoinLabelGetRewardMsgHandler( GetRewardMsg data, YYYCoinLabel group) { 
        }
        protected void YYYDlgYYYCoinLabelGetRewardMsgFilter (GetRewardMsg data)
        {
    		// As with the other reward filters, coin labels are handled one by one, and disabled
    		// labels are skipped.
    		var components = YYYCoinLabelManager.Components;
    		for (int index = 0; index < components.Count; index++)
    		{
    		    if(!components[index].Enabled)
                {    
                    continue; 
                }   
    		    YYYDlgYYYCoinLabelGetRewardMsgHandler(data, components[index]);
    		}
        }
}

    [uFrame.Attributes.uFrameIdentifier("49953687-b029-47c1-8d82-680f92520dd0")]
    public class YYYDlgLoader : uFrame.Kernel.SystemLoader
    {
        /// <summary>
        /// Adds the YYYDlg system, so the handlers that run are YYYDlg's overrides of the empty
        /// virtual methods above.
        /// </summary>
        public override void Load()
        {
			this.AddSystem<YYYDlg>();
        }
    }
}
