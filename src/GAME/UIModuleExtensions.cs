/*
 * Provides extension methods on any IEcsSystem for nine UI component types, with two helpers per
 * type. One helper returns the manager from ComponentSystem.RegisterComponent, and the other
 * returns that manager's Components list. The helpers keep no state, so every call goes back to
 * RegisterComponent with argument 0. LoginButtonComponent and LoginButton are separate types, and
 * each has its own pair of helpers.
 */
namespace GAME{
	using System.Collections.Generic;
	using UnityEngine;
	using uFrame.ECS;
	using uFrame.Kernel;
	using UniRx;
	using UnityEngine.EventSystems;
/// <summary>
/// Every helper takes the system as its this-argument and reads its ComponentSystem. Because each
/// helper calls RegisterComponent itself, it works on any IEcsSystem without that system having
/// registered the type in its own Setup.
/// </summary>
public static class UIModuleExtensions{
        
		public static uFrame.ECS.IEcsComponentManagerOf<LoginButtonComponent> LoginButtonComponentManager (this uFrame.ECS.IEcsSystem system)
	    {
	        return system.ComponentSystem.RegisterComponent<LoginButtonComponent>(0);
	    }
		public static uFrame.ECS.IEcsComponentManagerOf<PlayerInfoPanel> PlayerInfoPanelManager (this uFrame.ECS.IEcsSystem system)
	    {
	        return system.ComponentSystem.RegisterComponent<PlayerInfoPanel>(0);
	    }
		public static uFrame.ECS.IEcsComponentManagerOf<MenuSceneComponent> MenuSceneComponentManager (this uFrame.ECS.IEcsSystem system)
	    {
	        return system.ComponentSystem.RegisterComponent<MenuSceneComponent>(0);
	    }
		public static uFrame.ECS.IEcsComponentManagerOf<MyHead> MyHeadManager (this uFrame.ECS.IEcsSystem system)
	    {
	        return system.ComponentSystem.RegisterComponent<MyHead>(0);
	    }
		public static uFrame.ECS.IEcsComponentManagerOf<InviteButton> InviteButtonManager (this uFrame.ECS.IEcsSystem system)
	    {
	        return system.ComponentSystem.RegisterComponent<InviteButton>(0);
	    }
		public static uFrame.ECS.IEcsComponentManagerOf<VoiceButton> VoiceButtonManager (this uFrame.ECS.IEcsSystem system)
	    {
	        return system.ComponentSystem.RegisterComponent<VoiceButton>(0);
	    }
		public static uFrame.ECS.IEcsComponentManagerOf<RoomLevelMask> RoomLevelMaskManager (this uFrame.ECS.IEcsSystem system)
	    {
	        return system.ComponentSystem.RegisterComponent<RoomLevelMask>(0);
	    }
		public static uFrame.ECS.IEcsComponentManagerOf<FightLevelButton> FightLevelButtonManager (this uFrame.ECS.IEcsSystem system)
	    {
	        return system.ComponentSystem.RegisterComponent<FightLevelButton>(0);
	    }
		/// <summary>
		/// LoginButton gets its own manager, distinct from the LoginButtonComponent helpers at the
		/// top, because the two are different type arguments to RegisterComponent.
		/// </summary>
		public static uFrame.ECS.IEcsComponentManagerOf<LoginButton> LoginButtonManager (this uFrame.ECS.IEcsSystem system)
	    {
	        return system.ComponentSystem.RegisterComponent<LoginButton>(0);
	    }
	    /// <summary>
	    /// Each Components helper repeats its Manager counterpart and then reads Components. For
	    /// example, LoginButtonComponentComponents returns the Components of the manager that
	    /// RegisterComponent&lt;LoginButtonComponent&gt;(0) returns at that call.
	    /// </summary>
	    public static List<LoginButtonComponent> LoginButtonComponentComponents(this uFrame.ECS.IEcsSystem system)
	    {
	        return system.ComponentSystem.RegisterComponent<LoginButtonComponent>(0).Components;
	    }
	    public static List<PlayerInfoPanel> PlayerInfoPanelComponents(this uFrame.ECS.IEcsSystem system)
	    {
	        return system.ComponentSystem.RegisterComponent<PlayerInfoPanel>(0).Components;
	    }
	    public static List<MenuSceneComponent> MenuSceneComponentComponents(this uFrame.ECS.IEcsSystem system)
	    {
	        return system.ComponentSystem.RegisterComponent<MenuSceneComponent>(0).Components;
	    }
	    public static List<MyHead> MyHeadComponents(this uFrame.ECS.IEcsSystem system)
	    {
	        return system.ComponentSystem.RegisterComponent<MyHead>(0).Components;
	    }
	    public static List<InviteButton> InviteButtonComponents(this uFrame.ECS.IEcsSystem system)
	    {
	        return system.ComponentSystem.RegisterComponent<InviteButton>(0).Components;
	    }
	    public static List<VoiceButton> VoiceButtonComponents(this uFrame.ECS.IEcsSystem system)
	    {
	        return system.ComponentSystem.RegisterComponent<VoiceButton>(0).Components;
	    }
	    public static List<RoomLevelMask> RoomLevelMaskComponents(this uFrame.ECS.IEcsSystem system)
	    {
	        return system.ComponentSystem.RegisterComponent<RoomLevelMask>(0).Components;
	    }
	    public static List<FightLevelButton> FightLevelButtonComponents(this uFrame.ECS.IEcsSystem system)
	    {
	        return system.ComponentSystem.RegisterComponent<FightLevelButton>(0).Components;
	    }
	    public static List<LoginButton> LoginButtonComponents(this uFrame.ECS.IEcsSystem system)
	    {
	        return system.ComponentSystem.RegisterComponent<LoginButton>(0).Components;
	    }
	}
}
