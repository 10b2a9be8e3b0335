/*
 * Routes menu-scene events to overridable handlers, using the same set of component managers as
 * the login scene. Setup registers those managers and then subscribes to pointer clicks, scene
 * loads, room joins, logins, and the creation of MyHead and FightLevelButton components, all
 * disposed with the system. Entity-bound events and creations look up one component by EntityId
 * and stop if it is missing or disabled. Broadcast messages visit every enabled
 * MenuSceneComponent. Subclasses act by overriding the empty virtual handlers, and
 * MenuSceneSystemLoader adds MenuSceneSystem.
 */
using System;
using UnityEngine;
using uFrame.Attributes;
using uFrame.ECS;
using uFrame.Injectio;
using uFrame.Kernel;
using UniRx;

namespace GAME
{
public class MenuSceneSystemBase : EcsSystem
{
private IEcsComponentManagerOf<LoginButton> _LoginButtonManager;
private IEcsComponentManagerOf<FightLevelButton> _FightLevelButtonManager;
private IEcsComponentManagerOf<RoomLevelMask> _RoomLevelMaskManager;
private IEcsComponentManagerOf<MyHead> _MyHeadManager;
private IEcsComponentManagerOf<MenuSceneComponent> _MenuSceneComponentManager;
private IEcsComponentManagerOf<PlayerInfoPanel> _PlayerInfoPanelManager;
private IEcsComponentManagerOf<VoiceButton> _VoiceButtonManager;
private IEcsComponentManagerOf<InviteButton> _InviteButtonManager;
private IEcsComponentManagerOf<LoginButtonComponent> _LoginButtonComponentManager;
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
/// Registration must come before the subscriptions because the filters and the CreatedObservable
/// calls read these managers. The ids passed are the same as those in LoginSceneSystemBase.
/// </summary>
public override void Setup()
{
base.Setup();
LoginButtonManager = this.ComponentSystem.RegisterGroup<LoginButtonGroup, LoginButton>(0);
FightLevelButtonManager = this.ComponentSystem.RegisterComponent<FightLevelButton>(46);
RoomLevelMaskManager = this.ComponentSystem.RegisterComponent<RoomLevelMask>(51);
MyHeadManager = this.ComponentSystem.RegisterComponent<MyHead>(50);
MenuSceneComponentManager = this.ComponentSystem.RegisterComponent<MenuSceneComponent>(25);
PlayerInfoPanelManager = this.ComponentSystem.RegisterComponent<PlayerInfoPanel>(43);
VoiceButtonManager = this.ComponentSystem.RegisterComponent<VoiceButton>(24);
InviteButtonManager = this.ComponentSystem.RegisterComponent<InviteButton>(52);
LoginButtonComponentManager = this.ComponentSystem.RegisterComponent<LoginButtonComponent>(34);
this.OnEvent<PointerClickDispatcher>().Subscribe(a => { MenuSceneSystemFightLevelButtonPointerClickFilter(a); }).DisposeWith(this);
// SceneLoadedEvent has two subscribers. This one calls its hook once per event, and the one two
// lines down calls a hook once per enabled MenuSceneComponent, so both run for each scene load.
this.OnEvent<SceneLoadedEvent>().Subscribe(a => { MenuSceneSystemSceneLoadedEventFilter(a); }).DisposeWith(this);
this.OnEvent<JoinRoomMsg>().Subscribe(a => { MenuSceneSystemMenuSceneComponentJoinRoomMsgFilter(a); }).DisposeWith(this);
this.OnEvent<SceneLoadedEvent>().Subscribe(a => { MenuSceneSystemMenuSceneComponentSceneLoadedEventFilter(a); }).DisposeWith(this);
MyHeadManager.CreatedObservable.Subscribe(MenuSceneSystemMyHeadCreatedFilter).DisposeWith(this);
FightLevelButtonManager.CreatedObservable.Subscribe(MenuSceneSystemFightLevelButtonCreatedFilter).DisposeWith(this);
this.OnEvent<LoginMsg>().Subscribe(a => { MenuSceneSystemMenuSceneComponentLoginMsgFilter(a); }).DisposeWith(this);
}
protected virtual void MenuSceneSystemFightLevelButtonPointerClickHandler(PointerClickDispatcher data, FightLevelButton source)
{
}
/// <summary>
/// Every published PointerClickDispatcher arrives here. Clicks on entities without a
/// FightLevelButton stop at the null check, and a disabled button swallows the click.
/// </summary>
protected void MenuSceneSystemFightLevelButtonPointerClickFilter(PointerClickDispatcher data)
{
// The dispatcher's EntityId keys the FightLevelButton lookup.
var source = FightLevelButtonManager[data.EntityId];
if(source == null)
{
return;
}
if(!source.Enabled)
{
return;
}
this.MenuSceneSystemFightLevelButtonPointerClickHandler(data, source);
}
protected virtual void MenuSceneSystemSceneLoadedEventHandler(SceneLoadedEvent data)
{
}
protected void MenuSceneSystemSceneLoadedEventFilter(SceneLoadedEvent data)
{
this.MenuSceneSystemSceneLoadedEventHandler(data);
}
protected virtual void MenuSceneSystemMenuSceneComponentJoinRoomMsgHandler(JoinRoomMsg data, MenuSceneComponent group)
{
}
/// <summary>
/// Calls the hook once per enabled MenuSceneComponent, so with no such component registered a
/// JoinRoomMsg has no effect here.
/// </summary>
protected void MenuSceneSystemMenuSceneComponentJoinRoomMsgFilter(JoinRoomMsg data)
{
var components = MenuSceneComponentManager.Components;
for (int i = 0; i < components.Count; i++)
{
if (components[i].Enabled)
{
this.MenuSceneSystemMenuSceneComponentJoinRoomMsgHandler(data, components[i]);
}
	}
}
protected virtual void MenuSceneSystemMenuSceneComponentSceneLoadedEventHandler(SceneLoadedEvent data, MenuSceneComponent group)
{
}
/// <summary>
/// Uses the same per-component fan-out as the JoinRoomMsg filter and runs alongside the unfiltered
/// SceneLoadedEvent hook.
/// </summary>
protected void MenuSceneSystemMenuSceneComponentSceneLoadedEventFilter(SceneLoadedEvent data)
{
var components = MenuSceneComponentManager.Components;
for (int i = 0; i < components.Count; i++)
{
if (components[i].Enabled)
{
this.MenuSceneSystemMenuSceneComponentSceneLoadedEventHandler(data, components[i]);
}
	}
}
protected virtual void MenuSceneSystemMyHeadCreated(MyHead data, MyHead group)
{
}
/// <summary>
/// Runs for each MyHead creation. The manager's entry for that entity must exist and be enabled, so
/// a MyHead created disabled is not reported here.
/// </summary>
protected void MenuSceneSystemMyHeadCreatedFilter(MyHead data)
{
var source = MyHeadManager[data.EntityId];
if(source == null)
{
return;
}
if(!source.Enabled)
{
return;
}
this.MenuSceneSystemMyHeadCreated(data, source);
}
protected virtual void MenuSceneSystemFightLevelButtonCreated(FightLevelButton data, FightLevelButton group)
{
}
/// <summary>
/// Applies the same guard to FightLevelButton creation. The hook receives both the created
/// component and the manager's entry for its entity.
/// </summary>
protected void MenuSceneSystemFightLevelButtonCreatedFilter(FightLevelButton data)
{
var source = FightLevelButtonManager[data.EntityId];
if(source == null)
{
return;
}
if(!source.Enabled)
{
return;
}
this.MenuSceneSystemFightLevelButtonCreated(data, source);
}
protected virtual void MenuSceneSystemMenuSceneComponentLoginMsgHandler(LoginMsg data, MenuSceneComponent group)
{
}
/// <summary>
/// LoginSceneSystemBase also subscribes to LoginMsg, for its LoginButtons. Here the message goes to
/// each enabled MenuSceneComponent instead.
/// </summary>
protected void MenuSceneSystemMenuSceneComponentLoginMsgFilter(LoginMsg data)
{
var components = MenuSceneComponentManager.Components;
for (int i = 0; i < components.Count; i++)
{
if (components[i].Enabled)
{
this.MenuSceneSystemMenuSceneComponentLoginMsgHandler(data, components[i]);
}
	}
}
}
#region SystemLoader
/// <summary>
/// The identifier attribute tags the loader for uFrame, and Load adds MenuSceneSystem to the
/// kernel.
/// </summary>
[uFrameIdentifier("c21f9fbb-6ba3-47ad-ab0e-128b1670e4c3")]
public class MenuSceneSystemLoader : SystemLoader {
public override void Load()
{
this.AddSystem<MenuSceneSystem>();
}
}
#endregion
}
