/*
 * Routes login, update, pet-update, game start and game over messages, changes of the md5 value,
 * and UpdateMeEvent to overridable handlers in UserSystemBase, alongside extension helpers for
 * reaching the Me manager. Setup registers the Me manager first and then subscribes.
 * UpdatePetsMsg, LoginMsg and UpdateMsg are fanned out once to each enabled Me component.
 * GameOverEvent, GameStartEvent and UpdateMeEvent are forwarded once with no component, and an md5
 * change is checked against the Me registered for the firing entity. All handlers have empty
 * bodies, and the loader adds a UserSystem to the kernel.
 */
namespace GAME{
	using System;
	using System.Collections.Generic;
	using UnityEngine;
	using uFrame.ECS;
	using uFrame.Kernel;
	using UniRx;
	using UnityEngine.EventSystems;
/// <summary>
/// Neither helper caches its result. Both call RegisterComponent&lt;Me&gt;(0) on every call, and
/// MeComponents returns that manager's Components.
/// </summary>
public static class UserModuleExtensions{
        
		public static uFrame.ECS.IEcsComponentManagerOf<Me> MeManager (this uFrame.ECS.IEcsSystem system)
	    {
	        return system.ComponentSystem.RegisterComponent<Me>(0);
	    }
	    public static List<Me> MeComponents(this uFrame.ECS.IEcsSystem system)
	    {
	        return system.ComponentSystem.RegisterComponent<Me>(0).Components;
	    }
	}
public  class UserSystemBase : uFrame.ECS.EcsSystem {
        
        private uFrame.ECS.IEcsComponentManagerOf<Me> _MeManager ;
        public uFrame.ECS.IEcsComponentManagerOf<Me> MeManager { get {return _MeManager;} set {_MeManager = value;} }
    	
    	/// <summary>
        /// Fires whe the system is created.
        /// </summary>
        public override void Setup()
    	{
    		base.Setup();
            // MeManager is assigned before any subscription because three filters loop over
            // MeManager.Components and the md5 filter indexes MeManager.
            MeManager = this.ComponentSystem.RegisterComponent<Me>(22);
    		var UserSystemMeUpdatePetsMsgFilterSubscription0 = OnEvent<UpdatePetsMsg>().Subscribe(a=>{UserSystemMeUpdatePetsMsgFilter(a);}); this.DisposeWith(UserSystemMeUpdatePetsMsgFilterSubscription0);
    		var UserSystemMeLoginMsgFilterSubscription1 = OnEvent<LoginMsg>().Subscribe(a=>{UserSystemMeLoginMsgFilter(a);}); this.DisposeWith(UserSystemMeLoginMsgFilterSubscription1);
    		var UserSystemGameOverEventFilterSubscription2 = OnEvent<GameOverEvent>().Subscribe(a=>{UserSystemGameOverEventFilter(a);}); this.DisposeWith(UserSystemGameOverEventFilterSubscription2);
    		var UserSystemMeUpdateMsgFilterSubscription3 = OnEvent<UpdateMsg>().Subscribe(a=>{UserSystemMeUpdateMsgFilter(a);}); this.DisposeWith(UserSystemMeUpdateMsgFilterSubscription3);
    		var UserSystemGameStartEventFilterSubscription4 = OnEvent<GameStartEvent>().Subscribe(a=>{UserSystemGameStartEventFilter(a);}); this.DisposeWith(UserSystemGameStartEventFilterSubscription4);
// Hooks UserSystemMeMD5ChangedFilter to the md5Observable of Me components. Unlike the OnEvent
// subscriptions around it, nothing from this call is passed to DisposeWith.
this.PropertyChangedEvent<Me, string>( Group=>Group.md5Observable , UserSystemMeMD5ChangedFilter, null, true);
    		var UserSystemUpdateMeEventFilterSubscription5 = OnEvent<UpdateMeEvent>().Subscribe(a=>{UserSystemUpdateMeEventFilter(a);}); this.DisposeWith(UserSystemUpdateMeEventFilterSubscription5);
    	}
    	
    	protected virtual void UserSystemMeUpdatePetsMsgHandler( UpdatePetsMsg data, Me group) { 
        }
        protected void UserSystemMeUpdatePetsMsgFilter (UpdatePetsMsg data)
        {
    		// With two enabled Me components, one UpdatePetsMsg calls the handler twice, once with
    		// each. A disabled component is skipped, and with no components the message is
    		// ignored.
    		var components = MeManager.Components;
    		for (int index = 0; index < components.Count; index++)
    		{
    		    if(!components[index].Enabled)
                {    
                    continue; 
                }   
    		    UserSystemMeUpdatePetsMsgHandler(data, components[index]);
    		}
        }
    	
    	protected virtual void UserSystemMeLoginMsgHandler( LoginMsg data, Me group) { 
        }
        protected void UserSystemMeLoginMsgFilter (LoginMsg data)
        {
    		var components = MeManager.Components;
    		for (int index = 0; index < components.Count; index++)
    		{
    		    if(!components[index].Enabled)
                {    
                    continue; 
                }   
    		    UserSystemMeLoginMsgHandler(data, components[index]);
    		}
        }
    	
    	protected virtual void UserSystemGameOverEventHandler( GameOverEvent data) { 
        }
        /// <summary>
        /// GameOverEvent has no entity filter, so its handler runs once per event even when no Me
        /// component exists.
        /// </summary>
        protected void UserSystemGameOverEventFilter (GameOverEvent data)
        {
            UserSystemGameOverEventHandler(data);
        }
    	
    	protected virtual void UserSystemMeUpdateMsgHandler( UpdateMsg data, Me group) { 
        }
        protected void UserSystemMeUpdateMsgFilter (UpdateMsg data)
        {
    		var components = MeManager.Components;
    		for (int index = 0; index < components.Count; index++)
    		{
    		    if(!components[index].Enabled)
                {    
                    continue; 
                }   
    		    UserSystemMeUpdateMsgHandler(data, components[index]);
    		}
        }
    	
    	protected virtual void UserSystemGameStartEventHandler( GameStartEvent data) { 
        }
        protected void UserSystemGameStartEventFilter (GameStartEvent data)
        {
            UserSystemGameStartEventHandler(data);
        }
    	
    	protected virtual void UserSystemMeMD5Changed ( Me data, Me group, PropertyChangedEvent<string> value ) { 
        }
        protected void UserSystemMeMD5ChangedFilter(Me data, PropertyChangedEvent<string> value)
        {
            // The md5 change comes from a Me, so the component is looked up by its EntityId. A
            // missing or disabled entry ends the call before UserSystemMeMD5Changed is reached.
            var group = MeManager[data.EntityId];
            if (group == null)
            {
                return;   
            }
            if (!group.Enabled)
            {
                return;   
            }
            UserSystemMeMD5Changed( data , group , value);
        }
    	
    	protected virtual void UserSystemUpdateMeEventHandler( UpdateMeEvent data) { 
        }
        protected void UserSystemUpdateMeEventFilter (UpdateMeEvent data)
        {
            UserSystemUpdateMeEventHandler(data);
        }
}

    [uFrame.Attributes.uFrameIdentifier("15b1423b-e452-48c3-8f54-e0c95613ff9b")]
    public class UserSystemLoader : uFrame.Kernel.SystemLoader
    {
        public override void Load()
        {
			// Load adds a UserSystem to the kernel; UserSystemBase itself is not added here.
			this.AddSystem<UserSystem>();
        }
    }
}
