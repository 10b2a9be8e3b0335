/*
 * Gives systems access to the DisconnectButton and TNObjectComponent managers and routes two event
 * streams to overridable handlers. The extension methods fetch a manager or its component list on
 * demand. TNetSystemBase instead registers both managers once in Setup and keeps them in
 * properties. A pointer click reaches its handler only when the clicked entity has an enabled
 * DisconnectButton, while a HostChangedEvent reaches its handler once for every enabled
 * TNObjectComponent. Both handlers have empty bodies, so nothing happens unless a subclass
 * overrides them, and the loader adds a TNetSystem to the kernel.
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
/// Nothing is cached here: each helper calls RegisterComponent with argument 0 on every call, and
/// the Components variants return the Components list of the manager that call returns.
/// </summary>
public static class TNetModuleExtensions{
        
		public static uFrame.ECS.IEcsComponentManagerOf<DisconnectButton> DisconnectButtonManager (this uFrame.ECS.IEcsSystem system)
	    {
	        return system.ComponentSystem.RegisterComponent<DisconnectButton>(0);
	    }
		public static uFrame.ECS.IEcsComponentManagerOf<TNObjectComponent> TNObjectComponentManager (this uFrame.ECS.IEcsSystem system)
	    {
	        return system.ComponentSystem.RegisterComponent<TNObjectComponent>(0);
	    }
	    public static List<DisconnectButton> DisconnectButtonComponents(this uFrame.ECS.IEcsSystem system)
	    {
	        return system.ComponentSystem.RegisterComponent<DisconnectButton>(0).Components;
	    }
	    public static List<TNObjectComponent> TNObjectComponentComponents(this uFrame.ECS.IEcsSystem system)
	    {
	        return system.ComponentSystem.RegisterComponent<TNObjectComponent>(0).Components;
	    }
	}
public  class TNetSystemBase : uFrame.ECS.EcsSystem {
        
        private uFrame.ECS.IEcsComponentManagerOf<TNObjectComponent> _TNObjectComponentManager ;
        public uFrame.ECS.IEcsComponentManagerOf<TNObjectComponent> TNObjectComponentManager { get {return _TNObjectComponentManager;} set {_TNObjectComponentManager = value;} }
        
        private uFrame.ECS.IEcsComponentManagerOf<DisconnectButton> _DisconnectButtonManager = null;
        public uFrame.ECS.IEcsComponentManagerOf<DisconnectButton> DisconnectButtonManager { get {return _DisconnectButtonManager;} set {_DisconnectButtonManager = value;} }
    	
    	/// <summary>
        /// Fires whe the system is created.
        /// </summary>
        public override void Setup()
    	{
    		base.Setup();
            // The managers are assigned before the subscriptions below because both filters read
            // these properties, and indexing or reading Components on an unset manager would
            // throw.
            TNObjectComponentManager = this.ComponentSystem.RegisterComponent<TNObjectComponent>(72);
            DisconnectButtonManager = this.ComponentSystem.RegisterComponent<DisconnectButton>(13);
    		// DisposeWith ties each subscription to this system's disposal, so the listeners end
    		// when the system does.
    		var TNetSystemDisconnectButtonPointerClickFilterSubscription0 = OnEvent<uFrame.ECS.PointerClickDispatcher>().Subscribe(a=>{TNetSystemDisconnectButtonPointerClickFilter(a);}); this.DisposeWith(TNetSystemDisconnectButtonPointerClickFilterSubscription0);
    		var TNetSystemTNObjectComponentHostChangedEventFilterSubscription1 = OnEvent<HostChangedEvent>().Subscribe(a=>{TNetSystemTNObjectComponentHostChangedEventFilter(a);}); this.DisposeWith(TNetSystemTNObjectComponentHostChangedEventFilterSubscription1);
    	}
    	
    	protected virtual void TNetSystemDisconnectButtonPointerClickHandler( uFrame.ECS.PointerClickDispatcher data, DisconnectButton source) { 
        }
        protected void TNetSystemDisconnectButtonPointerClickFilter (uFrame.ECS.PointerClickDispatcher data)
        {
            // The click carries only an entity id, so the button component is looked up by that
            // id. A click on an entity without an enabled DisconnectButton stops here.
            var group = DisconnectButtonManager[data.EntityId];
            if (group == null)
            {
                return;   
            }
            if (!group.Enabled)
            {
                return;   
            }
            TNetSystemDisconnectButtonPointerClickHandler(data, group);
        }
    	
    	protected virtual void TNetSystemTNObjectComponentHostChangedEventHandler( HostChangedEvent data, TNObjectComponent group) { 
        }
        protected void TNetSystemTNObjectComponentHostChangedEventFilter (HostChangedEvent data)
        {
    		var components = TNObjectComponentManager.Components;
    		// This is a broadcast to every component. With three TNObjectComponents of which one
    		// is disabled, one HostChangedEvent calls the handler twice. Count is re-read on each
    		// pass of the loop.
    		for (int index = 0; index < components.Count; index++)
    		{
    		    if(!components[index].Enabled)
                {    
                    continue; 
                }   
    		    TNetSystemTNObjectComponentHostChangedEventHandler(data, components[index]);
    		}
        }
}

    [uFrame.Attributes.uFrameIdentifier("1c818793-c122-400f-a549-9d0e63d3ea15")]
    public class TNetSystemLoader : uFrame.Kernel.SystemLoader
    {
        public override void Load()
        {
			this.AddSystem<TNetSystem>();
        }
    }
}
