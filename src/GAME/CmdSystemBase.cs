/*
 * Declares a system with no components or subscriptions of its own, plus a loader that adds the
 * concrete CmdSystem to the kernel.
 */
namespace GAME
{
    using UniRx;
    using uFrame.ECS;
    using uFrame.Kernel;
    using uFrame.Unity;
    using UnityEngine;
    using uFrame;
    using uFrame.Attributes;
    using uFrame.Serialization;
    
    
    public class CmdSystemBase : uFrame.ECS.EcsSystem
    {
        
        /// <summary>
        /// Only forwards to the base setup. Nothing is registered or subscribed here.
        /// </summary>
        public override void Setup()
        {
            base.Setup();
        }
    }
    
    /// <summary>
    /// This object was automatically generated and should not be modified.
    /// </summary>
    [uFrame.Attributes.uFrameIdentifier("76b7a8be-8779-47b9-96ae-b582059419a6")]
    public class CmdSystemLoader : uFrame.Kernel.SystemLoader
    {
        
        public override void Load()
        {
            // Adds CmdSystem rather than this base.
            this.AddSystem<CmdSystem>();
        }
    }
}
