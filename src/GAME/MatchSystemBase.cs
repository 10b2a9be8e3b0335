/*
 * Subscribes to GetDataMsg during Setup and passes each message, unfiltered, to an empty virtual
 * handler that subclasses override. MatchSystemLoader adds MatchSystem to the kernel.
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
public class MatchSystemBase : EcsSystem
{
public override void Setup()
{
base.Setup();
this.OnEvent<GetDataMsg>().Subscribe(a => { MatchSystemGetDataMsgFilter(a); }).DisposeWith(this);
}
protected virtual void MatchSystemGetDataMsgHandler(GetDataMsg data)
{
}
protected void MatchSystemGetDataMsgFilter(GetDataMsg data)
{
this.MatchSystemGetDataMsgHandler(data);
}
}
#region SystemLoader
[uFrameIdentifier("aaead7bd-d2ec-4276-a62d-b60071265bf4")]
public class MatchSystemLoader : SystemLoader {
public override void Load()
{
this.AddSystem<MatchSystem>();
}
}
#endregion
}
