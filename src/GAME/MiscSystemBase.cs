/*
 * Provides hooks for server connection, loading and key input. MiscModuleExtensions lets any
 * IEcsSystem reach the ServerConnector, Connecting and Loading managers, or their component lists,
 * by calling RegisterComponent with id 0. MiscSystemBase registers four managers in Setup. It
 * subscribes to creation of ServerConnector and Connecting components, to key presses and to
 * scene-loading and server-list events. Each of these is passed to an empty virtual handler after
 * the filter picks the enabled components it concerns. MiscSystemLoader adds MiscSystem to the
 * kernel.
 */
using System;
using UnityEngine;
using uFrame.Attributes;
using uFrame.ECS;
using uFrame.Injectio;
using System.Collections.Generic;
using uFrame.Kernel;
using UniRx;

namespace GAME
{
/// <summary>
/// Each helper calls RegisterComponent again on every use instead of keeping the manager, and
/// passes 0. MiscSystemBase registers the same types with 15, 16 and 19.
/// </summary>
public static class MiscModuleExtensions
{
public static IEcsComponentManagerOf<ServerConnector> ServerConnectorManager(this IEcsSystem system)
{
return system.ComponentSystem.RegisterComponent<ServerConnector>(0);
}
public static IEcsComponentManagerOf<Connecting> ConnectingManager(this IEcsSystem system)
{
return system.ComponentSystem.RegisterComponent<Connecting>(0);
}
public static IEcsComponentManagerOf<Loading> LoadingManager(this IEcsSystem system)
{
return system.ComponentSystem.RegisterComponent<Loading>(0);
}
/// <summary>
/// These three return the Components list from a new RegisterComponent call, for callers that only
/// need to iterate the components.
/// </summary>
public static List<ServerConnector> ServerConnectorComponents(this IEcsSystem system)
{
return system.ComponentSystem.RegisterComponent<ServerConnector>(0).Components;
}
public static List<Connecting> ConnectingComponents(this IEcsSystem system)
{
return system.ComponentSystem.RegisterComponent<Connecting>(0).Components;
}
public static List<Loading> LoadingComponents(this IEcsSystem system)
{
return system.ComponentSystem.RegisterComponent<Loading>(0).Components;
}
}

public class MiscSystemBase : EcsSystem
{
private IEcsComponentManagerOf<ServerConnector> _ServerConnectorManager;
private IEcsComponentManagerOf<Connecting> _ConnectingManager;
private IEcsComponentManagerOf<Loading> _LoadingManager;
private IEcsComponentManagerOf<Me> _MeManager;
public IEcsComponentManagerOf<ServerConnector> ServerConnectorManager
		{
			get { return _ServerConnectorManager; }
			set { _ServerConnectorManager = value; }
		}

		public IEcsComponentManagerOf<Connecting> ConnectingManager
		{
			get { return _ConnectingManager; }
			set { _ConnectingManager = value; }
		}

		public IEcsComponentManagerOf<Loading> LoadingManager
		{
			get { return _LoadingManager; }
			set { _LoadingManager = value; }
		}

		public IEcsComponentManagerOf<Me> MeManager
		{
			get { return _MeManager; }
			set { _MeManager = value; }
		}
/// <summary>
/// Managers are assigned before the subscriptions whose filters read them. Me has no creation or
/// broadcast hook and is used only to resolve key presses to an entity.
/// </summary>
public override void Setup()
{
base.Setup();
ServerConnectorManager = this.ComponentSystem.RegisterComponent<ServerConnector>(15);
ConnectingManager = this.ComponentSystem.RegisterComponent<Connecting>(16);
LoadingManager = this.ComponentSystem.RegisterComponent<Loading>(19);
MeManager = this.ComponentSystem.RegisterComponent<Me>(22);
ServerConnectorManager.CreatedObservable.Subscribe(MiscSystemServerConnectorCreatedFilter).DisposeWith(this);
this.OnEvent<KeyDownDispatcher>().Subscribe(a => { MiscSystemMeOnKeyDownFilter(a); }).DisposeWith(this);
this.OnEvent<SceneLoadingEvent>().Subscribe(a => { MiscSystemLoadingSceneLoadingEventFilter(a); }).DisposeWith(this);
ConnectingManager.CreatedObservable.Subscribe(MiscSystemConnectingCreatedFilter).DisposeWith(this);
this.OnEvent<ServerListChangedEvent>().Subscribe(a => { MiscSystemServerConnectorServerListChangedEventFilter(a); }).DisposeWith(this);
}
protected virtual void MiscSystemServerConnectorCreated(ServerConnector data, ServerConnector group)
{
}
/// <summary>
/// Runs when a ServerConnector is created. The hook fires only if the manager holds an enabled
/// entry for that entity, and it receives both the created component and that entry.
/// </summary>
protected void MiscSystemServerConnectorCreatedFilter(ServerConnector data)
{
var source = ServerConnectorManager[data.EntityId];
if(source == null)
{
return;
}
if(!source.Enabled)
{
return;
}
this.MiscSystemServerConnectorCreated(data, source);
}
protected virtual void MiscSystemMeOnKeyDownHandler(KeyDownDispatcher data, Me source)
{
}
protected void MiscSystemMeOnKeyDownFilter(KeyDownDispatcher data)
{
// The Me lookup uses the dispatcher's EntityId, and a null result drops the key press.
var source = MeManager[data.EntityId];
if(source == null)
{
return;
}
if(!source.Enabled)
{
return;
}
this.MiscSystemMeOnKeyDownHandler(data, source);
}
protected virtual void MiscSystemLoadingSceneLoadingEventHandler(SceneLoadingEvent data, Loading group)
{
}
/// <summary>
/// Every enabled Loading component gets the SceneLoadingEvent, so two enabled components mean two
/// handler calls for one event.
/// </summary>
protected void MiscSystemLoadingSceneLoadingEventFilter(SceneLoadingEvent data)
{
var components = LoadingManager.Components;
for (int i = 0; i < components.Count; i++)
{
if (components[i].Enabled)
{
this.MiscSystemLoadingSceneLoadingEventHandler(data, components[i]);
}
	}
}
protected virtual void MiscSystemConnectingCreated(Connecting data, Connecting group)
{
}
/// <summary>
/// Connecting creation uses the same lookup and enabled guard as ServerConnector creation.
/// </summary>
protected void MiscSystemConnectingCreatedFilter(Connecting data)
{
var source = ConnectingManager[data.EntityId];
if(source == null)
{
return;
}
if(!source.Enabled)
{
return;
}
this.MiscSystemConnectingCreated(data, source);
}
protected virtual void MiscSystemServerConnectorServerListChangedEventHandler(ServerListChangedEvent data, ServerConnector group)
{
}
/// <summary>
/// A server-list change is delivered to every enabled ServerConnector, not to one bound to a
/// particular entity.
/// </summary>
protected void MiscSystemServerConnectorServerListChangedEventFilter(ServerListChangedEvent data)
{
var components = ServerConnectorManager.Components;
for (int i = 0; i < components.Count; i++)
{
if (components[i].Enabled)
{
this.MiscSystemServerConnectorServerListChangedEventHandler(data, components[i]);
}
	}
}
}
#region SystemLoader
/// <summary>
/// The identifier attribute tags the loader for uFrame, and Load adds MiscSystem to the kernel.
/// </summary>
[uFrameIdentifier("3138f00a-54d7-4c60-8c64-b2906d1be34c")]
public class MiscSystemLoader : SystemLoader {
public override void Load()
{
this.AddSystem<MiscSystem>();
}
}
#endregion
}
