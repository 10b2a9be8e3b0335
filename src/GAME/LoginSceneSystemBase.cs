/*
 * Wires login-scene events and component creation to overridable handler hooks. Setup registers a
 * manager for each component type the scene uses. It then subscribes to four events and to
 * LoginButton creation, and ties every subscription to the system through DisposeWith. Each
 * subscription calls a filter. The filter either passes the event straight to its empty virtual
 * handler or first picks out the enabled components it concerns. Subclasses supply behaviour by
 * overriding those handlers, and LoginSceneSystemLoader adds LoginSceneSystem to the kernel.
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
/// <summary>
/// The manager fields stay null until Setup assigns them. Every filter reads one of them, so the
/// filters only work once Setup has run.
/// </summary>
public class LoginSceneSystemBase : EcsSystem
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
/// Managers are registered before any subscription because the filters and the CreatedObservable
/// call dereference them. LoginButton is registered as a group through LoginButtonGroup, and the
/// other types as single components under the ids given.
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
// Each event reaches its hook once per publication, and DisposeWith ends the subscription together
// with the system.
this.OnEvent<LoginMsg>().Subscribe(a => { LoginSceneSystemLoginButtonLoginMsgFilter(a); }).DisposeWith(this);
this.OnEvent<CheckVersionMsg>().Subscribe(a => { LoginSceneSystemCheckVersionMsgFilter(a); }).DisposeWith(this);
this.OnEvent<NetworkConnectEvent>().Subscribe(a => { LoginSceneSystemNetworkConnectEventFilter(a); }).DisposeWith(this);
this.OnEvent<LoginCmd>().Subscribe(a => { LoginSceneSystemLoginCmdFilter(a); }).DisposeWith(this);
LoginButtonManager.CreatedObservable.Subscribe(LoginSceneSystemLoginButtonCreatedFilter).DisposeWith(this);
}
protected virtual void LoginSceneSystemLoginButtonLoginMsgHandler(LoginMsg data, LoginButton group)
{
}
/// <summary>
/// Fans one LoginMsg out to every enabled LoginButton. With three buttons, one of them disabled,
/// the handler runs twice; with none registered it never runs.
/// </summary>
protected void LoginSceneSystemLoginButtonLoginMsgFilter(LoginMsg data)
{
var components = LoginButtonManager.Components;
for (int i = 0; i < components.Count; i++)
{
if (components[i].Enabled)
{
this.LoginSceneSystemLoginButtonLoginMsgHandler(data, components[i]);
}
	}
}
protected virtual void LoginSceneSystemCheckVersionMsgHandler(CheckVersionMsg data)
{
}
/// <summary>
/// CheckVersionMsg, NetworkConnectEvent and LoginCmd are passed through unfiltered, one handler
/// call per event, with no component involved.
/// </summary>
protected void LoginSceneSystemCheckVersionMsgFilter(CheckVersionMsg data)
{
this.LoginSceneSystemCheckVersionMsgHandler(data);
}
protected virtual void LoginSceneSystemNetworkConnectEventHandler(NetworkConnectEvent data)
{
}
protected void LoginSceneSystemNetworkConnectEventFilter(NetworkConnectEvent data)
{
this.LoginSceneSystemNetworkConnectEventHandler(data);
}
protected virtual void LoginSceneSystemLoginCmdHandler(LoginCmd data)
{
}
protected void LoginSceneSystemLoginCmdFilter(LoginCmd data)
{
this.LoginSceneSystemLoginCmdHandler(data);
}
protected virtual void LoginSceneSystemLoginButtonCreated(LoginButton data, LoginButton group)
{
}
/// <summary>
/// Looks up the manager's entry for the new component's entity. The hook is called only when that
/// entry exists and is enabled, so a LoginButton created disabled never reaches it.
/// </summary>
protected void LoginSceneSystemLoginButtonCreatedFilter(LoginButton data)
{
var source = LoginButtonManager[data.EntityId];
// The cast to object makes this a plain reference check, so no == overload on the component type
// takes part.
if((object)source == null)
{
return;
}
if(!source.Enabled)
{
return;
}
this.LoginSceneSystemLoginButtonCreated(data, source);
}
}
#region SystemLoader
/// <summary>
/// The identifier attribute tags the loader for uFrame, and Load adds LoginSceneSystem to the
/// kernel's systems.
/// </summary>
[uFrameIdentifier("ad8b4bd0-86bc-4247-a1df-91899bbac200")]
public class LoginSceneSystemLoader : SystemLoader {
public override void Load()
{
this.AddSystem<LoginSceneSystem>();
}
}
#endregion
}
