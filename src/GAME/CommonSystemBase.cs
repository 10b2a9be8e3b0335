/*
 * Provides shared UI and scene plumbing: buttons, scene loading, images by URL, number images,
 * visibility and voice. A static extension class lets any system fetch a manager or a component
 * list for these types. CommonSystemBase registers the managers in Setup, then wires three kinds
 * of source to filters: pointer clicks matched by entity id, SceneLoader creation and removal, and
 * property changes on UrlImg, VisibleComponent and ImageNumber. Each filter looks the component up
 * by entity id and drops missing or disabled ones before calling an empty virtual handler. The
 * loader adds the concrete CommonSystem.
 */
namespace GAME
{
    using UniRx;
    using uFrame.ECS;
    using uFrame.Kernel;
    using uFrame.Unity;
    using System;
    using UnityEngine;
    using uFrame;
    using uFrame.Attributes;
    using System.Collections.Generic;
    using uFrame.Serialization;
    
    
    /// <summary>
    /// Each extension method calls RegisterComponent afresh with argument 0 on every call and holds
    /// no state. Callers that need a manager repeatedly can keep the returned value.
    /// </summary>
    public static class CommonModuleExtensions
    {
        
        /// <summary>
        /// Works on any IEcsSystem through its ComponentSystem, so systems outside this module can
        /// reach the ImageNumber manager.
        /// </summary>
        public static uFrame.ECS.IEcsComponentManagerOf<ImageNumber> ImageNumberManager(this uFrame.ECS.IEcsSystem system)
        {
            return system.ComponentSystem.RegisterComponent<ImageNumber>(0);
        }
        
        public static uFrame.ECS.IEcsComponentManagerOf<SceneLoader> SceneLoaderManager(this uFrame.ECS.IEcsSystem system)
        {
            return system.ComponentSystem.RegisterComponent<SceneLoader>(0);
        }
        
        public static uFrame.ECS.IEcsComponentManagerOf<UrlImg> UrlImgManager(this uFrame.ECS.IEcsSystem system)
        {
            return system.ComponentSystem.RegisterComponent<UrlImg>(0);
        }
        
        public static uFrame.ECS.IEcsComponentManagerOf<SwitchSceneButton> SwitchSceneButtonManager(this uFrame.ECS.IEcsSystem system)
        {
            return system.ComponentSystem.RegisterComponent<SwitchSceneButton>(0);
        }
        
        public static uFrame.ECS.IEcsComponentManagerOf<SwitchObjectButton> SwitchObjectButtonManager(this uFrame.ECS.IEcsSystem system)
        {
            return system.ComponentSystem.RegisterComponent<SwitchObjectButton>(0);
        }
        
        public static uFrame.ECS.IEcsComponentManagerOf<VoiceComponent> VoiceComponentManager(this uFrame.ECS.IEcsSystem system)
        {
            return system.ComponentSystem.RegisterComponent<VoiceComponent>(0);
        }
        
        public static uFrame.ECS.IEcsComponentManagerOf<NormalButton> NormalButtonManager(this uFrame.ECS.IEcsSystem system)
        {
            return system.ComponentSystem.RegisterComponent<NormalButton>(0);
        }
        
        public static uFrame.ECS.IEcsComponentManagerOf<VisibleComponent> VisibleComponentManager(this uFrame.ECS.IEcsSystem system)
        {
            return system.ComponentSystem.RegisterComponent<VisibleComponent>(0);
        }
        
        /// <summary>
        /// Returns the Components list of the manager that RegisterComponent yields, the same kind
        /// of list the list-scanning filters iterate.
        /// </summary>
        public static List<ImageNumber> ImageNumberComponents(this uFrame.ECS.IEcsSystem system)
        {
            return system.ComponentSystem.RegisterComponent<ImageNumber>(0).Components;
        }
        
        public static List<SceneLoader> SceneLoaderComponents(this uFrame.ECS.IEcsSystem system)
        {
            return system.ComponentSystem.RegisterComponent<SceneLoader>(0).Components;
        }
        
        public static List<UrlImg> UrlImgComponents(this uFrame.ECS.IEcsSystem system)
        {
            return system.ComponentSystem.RegisterComponent<UrlImg>(0).Components;
        }
        
        public static List<SwitchSceneButton> SwitchSceneButtonComponents(this uFrame.ECS.IEcsSystem system)
        {
            return system.ComponentSystem.RegisterComponent<SwitchSceneButton>(0).Components;
        }
        
        public static List<SwitchObjectButton> SwitchObjectButtonComponents(this uFrame.ECS.IEcsSystem system)
        {
            return system.ComponentSystem.RegisterComponent<SwitchObjectButton>(0).Components;
        }
        
        public static List<VoiceComponent> VoiceComponentComponents(this uFrame.ECS.IEcsSystem system)
        {
            return system.ComponentSystem.RegisterComponent<VoiceComponent>(0).Components;
        }
        
        public static List<NormalButton> NormalButtonComponents(this uFrame.ECS.IEcsSystem system)
        {
            return system.ComponentSystem.RegisterComponent<NormalButton>(0).Components;
        }
        
        public static List<VisibleComponent> VisibleComponentComponents(this uFrame.ECS.IEcsSystem system)
        {
            return system.ComponentSystem.RegisterComponent<VisibleComponent>(0).Components;
        }
    }
    
    /// <summary>
    /// Holds the managers and routes events to virtual handlers. Every filter in this class targets
    /// one entity by id, so none scans a whole list.
    /// </summary>
    public class CommonSystemBase : uFrame.ECS.EcsSystem
    {
        
        /// <summary>
        /// Backing fields for the managers. They are null until Setup runs, and every filter reads
        /// one of them.
        /// </summary>
        private uFrame.ECS.IEcsComponentManagerOf<SceneLoader> _SceneLoaderManager;
        
        private uFrame.ECS.IEcsComponentManagerOf<NormalButton> _NormalButtonManager;
        
        private uFrame.ECS.IEcsComponentManagerOf<SwitchSceneButton> _SwitchSceneButtonManager;
        
        private uFrame.ECS.IEcsComponentManagerOf<SwitchObjectButton> _SwitchObjectButtonManager;
        
        private uFrame.ECS.IEcsComponentManagerOf<ImageNumber> _ImageNumberManager;
        
        private uFrame.ECS.IEcsComponentManagerOf<VisibleComponent> _VisibleComponentManager;
        
        private uFrame.ECS.IEcsComponentManagerOf<UrlImg> _UrlImgManager;
        
        private uFrame.ECS.IEcsComponentManagerOf<VoiceComponent> _VoiceComponentManager;
        
        public uFrame.ECS.IEcsComponentManagerOf<SceneLoader> SceneLoaderManager
        {
            get
            {
                return this._SceneLoaderManager;
            }
            set
            {
                this._SceneLoaderManager = value;
            }
        }
        
        public uFrame.ECS.IEcsComponentManagerOf<NormalButton> NormalButtonManager
        {
            get
            {
                return this._NormalButtonManager;
            }
            set
            {
                this._NormalButtonManager = value;
            }
        }
        
        public uFrame.ECS.IEcsComponentManagerOf<SwitchSceneButton> SwitchSceneButtonManager
        {
            get
            {
                return this._SwitchSceneButtonManager;
            }
            set
            {
                this._SwitchSceneButtonManager = value;
            }
        }
        
        public uFrame.ECS.IEcsComponentManagerOf<SwitchObjectButton> SwitchObjectButtonManager
        {
            get
            {
                return this._SwitchObjectButtonManager;
            }
            set
            {
                this._SwitchObjectButtonManager = value;
            }
        }
        
        public uFrame.ECS.IEcsComponentManagerOf<ImageNumber> ImageNumberManager
        {
            get
            {
                return this._ImageNumberManager;
            }
            set
            {
                this._ImageNumberManager = value;
            }
        }
        
        public uFrame.ECS.IEcsComponentManagerOf<VisibleComponent> VisibleComponentManager
        {
            get
            {
                return this._VisibleComponentManager;
            }
            set
            {
                this._VisibleComponentManager = value;
            }
        }
        
        public uFrame.ECS.IEcsComponentManagerOf<UrlImg> UrlImgManager
        {
            get
            {
                return this._UrlImgManager;
            }
            set
            {
                this._UrlImgManager = value;
            }
        }
        
        public uFrame.ECS.IEcsComponentManagerOf<VoiceComponent> VoiceComponentManager
        {
            get
            {
                return this._VoiceComponentManager;
            }
            set
            {
                this._VoiceComponentManager = value;
            }
        }
        
        /// <summary>
        /// Managers are registered before the subscriptions, because the filters index into them as
        /// soon as an event arrives.
        /// </summary>
        public override void Setup()
        {
            base.Setup();
            this.SceneLoaderManager = base.ComponentSystem.RegisterComponent<SceneLoader>(1);
            this.NormalButtonManager = base.ComponentSystem.RegisterComponent<NormalButton>(11);
            this.SwitchSceneButtonManager = base.ComponentSystem.RegisterComponent<SwitchSceneButton>(111);
            this.SwitchObjectButtonManager = base.ComponentSystem.RegisterComponent<SwitchObjectButton>(22);
            this.ImageNumberManager = base.ComponentSystem.RegisterComponent<ImageNumber>(27);
            this.VisibleComponentManager = base.ComponentSystem.RegisterComponent<VisibleComponent>(10);
            this.UrlImgManager = base.ComponentSystem.RegisterComponent<UrlImg>(15);
            this.VoiceComponentManager = base.ComponentSystem.RegisterComponent<VoiceComponent>(73);
            // PointerClickDispatcher has three subscriptions: SwitchObjectButton, NormalButton and
            // SwitchSceneButton. A single click is checked against all three managers, so an
            // entity carrying two of these button types gets both handlers.
            this.OnEvent<uFrame.ECS.PointerClickDispatcher>().Subscribe(p1 => { this.CommonSystemSwitchObjectButtonPointerClickFilter(p1); }).DisposeWith(this);
            // CreatedObservable emits each newly created SceneLoader. The filter then looks the
            // same entity up again before calling the handler.
            this.SceneLoaderManager.CreatedObservable.Subscribe(p2 => this.CommonSystemSceneLoaderCreatedFilter(p2)).DisposeWith(this);
            // The first lambda selects the observable to watch on each UrlImg, and the third reads
            // the current url. Changes reach the filter with the component and a
            // PropertyChangedEvent<string>.
            this.PropertyChangedEvent((UrlImg Group) =>
            {
                return Group.urlObservable;
            }, this.CommonSystemUrlImgUrlChangedFilter, (UrlImg Group) =>
            {
                return Group.url;
            }, true);
            // Same wiring for VisibleComponent, watching visibleObservable and reading visible as
            // a bool.
            this.PropertyChangedEvent((VisibleComponent Group) =>
            {
                return Group.visibleObservable;
            }, this.CommonSystemVisibleComponentVisibleChangedFilter, (VisibleComponent Group) =>
            {
                return Group.visible;
            }, true);
            this.OnEvent<uFrame.ECS.PointerClickDispatcher>().Subscribe(p3 => { this.CommonSystemNormalButtonPointerClickFilter(p3); }).DisposeWith(this);
            // On removal, the removed component is passed as both arguments straight to the
            // handler, so no manager lookup or Enabled check runs before it.
            this.SceneLoaderManager.RemovedObservable.Subscribe(p4 => { this.SceneLoaderComponentDestroyed(p4, p4); }).DisposeWith(this);
            // Same wiring for ImageNumber, watching numberObservable and reading number as an int.
            this.PropertyChangedEvent((ImageNumber Group) =>
            {
                return Group.numberObservable;
            }, this.CommonSystemImageNumberNumberChangedFilter, (ImageNumber Group) =>
            {
                return Group.number;
            }, true);
            this.OnEvent<uFrame.ECS.PointerClickDispatcher>().Subscribe(p5 => { this.CommonSystemSwitchSceneButtonPointerClickFilter(p5); }).DisposeWith(this);
        }
        
        protected virtual void CommonSystemSwitchObjectButtonPointerClickHandler(uFrame.ECS.PointerClickDispatcher data, SwitchObjectButton source)
        {
        }
        
        /// <summary>
        /// Ignores clicks on entities without an enabled SwitchObjectButton. The other two click
        /// filters apply the same rule to their own type.
        /// </summary>
        protected void CommonSystemSwitchObjectButtonPointerClickFilter(uFrame.ECS.PointerClickDispatcher data)
        {
            SwitchObjectButton source;
            source = this.SwitchObjectButtonManager[data.EntityId];
            if ((source == null))
            {
                return;
            }
            if ((source.Enabled == false))
            {
                return;
            }
            this.CommonSystemSwitchObjectButtonPointerClickHandler(data, source);
        }
        
        protected virtual void CommonSystemSceneLoaderCreated(SceneLoader data, SceneLoader group)
        {
        }
        
        /// <summary>
        /// data is the created component itself. The lookup by its EntityId lets the Enabled check
        /// use the manager's entry.
        /// </summary>
        protected void CommonSystemSceneLoaderCreatedFilter(SceneLoader data)
        {
            SceneLoader group;
            group = this.SceneLoaderManager[data.EntityId];
            if ((group == null))
            {
                return;
            }
            if ((group.Enabled == false))
            {
                return;
            }
            this.CommonSystemSceneLoaderCreated(data, group);
        }
        
        protected virtual void CommonSystemUrlImgUrlChanged(UrlImg data, UrlImg group, PropertyChangedEvent<string> value)
        {
        }
        
        /// <summary>
        /// The property-change filters share this shape: look up the entity's component, drop it if
        /// it is missing or disabled, then forward the PropertyChangedEvent unchanged.
        /// </summary>
        protected void CommonSystemUrlImgUrlChangedFilter(UrlImg data, PropertyChangedEvent<string> value)
        {
            UrlImg group;
            group = this.UrlImgManager[data.EntityId];
            if ((group == null))
            {
                return;
            }
            if ((group.Enabled == false))
            {
                return;
            }
            this.CommonSystemUrlImgUrlChanged(data, group, value);
        }
        
        protected virtual void CommonSystemVisibleComponentVisibleChanged(VisibleComponent data, VisibleComponent group, PropertyChangedEvent<bool> value)
        {
        }
        
        /// <summary>
        /// A change on a disabled VisibleComponent is dropped, so its handler never sees that
        /// value.
        /// </summary>
        protected void CommonSystemVisibleComponentVisibleChangedFilter(VisibleComponent data, PropertyChangedEvent<bool> value)
        {
            VisibleComponent group;
            group = this.VisibleComponentManager[data.EntityId];
            if ((group == null))
            {
                return;
            }
            if ((group.Enabled == false))
            {
                return;
            }
            this.CommonSystemVisibleComponentVisibleChanged(data, group, value);
        }
        
        protected virtual void CommonSystemNormalButtonPointerClickHandler(uFrame.ECS.PointerClickDispatcher data, NormalButton source)
        {
        }
        
        protected void CommonSystemNormalButtonPointerClickFilter(uFrame.ECS.PointerClickDispatcher data)
        {
            NormalButton source;
            source = this.NormalButtonManager[data.EntityId];
            if ((source == null))
            {
                return;
            }
            if ((source.Enabled == false))
            {
                return;
            }
            this.CommonSystemNormalButtonPointerClickHandler(data, source);
        }
        
        /// <summary>
        /// Reached directly from RemovedObservable, with the same component as data and group.
        /// </summary>
        protected virtual void SceneLoaderComponentDestroyed(SceneLoader data, SceneLoader group)
        {
        }
        
        /// <summary>
        /// Applies the same null and Enabled checks as the other filters before calling
        /// SceneLoaderComponentDestroyed. Setup's removal subscription calls the handler directly
        /// instead.
        /// </summary>
        protected void SceneLoaderComponentDestroyedFilter(SceneLoader data)
        {
            SceneLoader group;
            group = this.SceneLoaderManager[data.EntityId];
            if ((group == null))
            {
                return;
            }
            if ((group.Enabled == false))
            {
                return;
            }
            this.SceneLoaderComponentDestroyed(data, group);
        }
        
        protected virtual void CommonSystemImageNumberNumberChanged(ImageNumber data, ImageNumber group, PropertyChangedEvent<int> value)
        {
        }
        
        /// <summary>
        /// For example, when an enabled ImageNumber's number changes, the handler receives that
        /// component twice, as data and as group, together with the
        /// PropertyChangedEvent&lt;int&gt;.
        /// </summary>
        protected void CommonSystemImageNumberNumberChangedFilter(ImageNumber data, PropertyChangedEvent<int> value)
        {
            ImageNumber group;
            group = this.ImageNumberManager[data.EntityId];
            if ((group == null))
            {
                return;
            }
            if ((group.Enabled == false))
            {
                return;
            }
            this.CommonSystemImageNumberNumberChanged(data, group, value);
        }
        
        protected virtual void CommonSystemSwitchSceneButtonPointerClickHandler(uFrame.ECS.PointerClickDispatcher data, SwitchSceneButton source)
        {
        }
        
        /// <summary>
        /// The last of the three click filters, matched on SwitchSceneButton by entity id.
        /// </summary>
        protected void CommonSystemSwitchSceneButtonPointerClickFilter(uFrame.ECS.PointerClickDispatcher data)
        {
            SwitchSceneButton source;
            source = this.SwitchSceneButtonManager[data.EntityId];
            if ((source == null))
            {
                return;
            }
            if ((source.Enabled == false))
            {
                return;
            }
            this.CommonSystemSwitchSceneButtonPointerClickHandler(data, source);
        }
    }
    
    /// <summary>
    /// This object was automatically generated and should not be modified.
    /// </summary>
    [uFrame.Attributes.uFrameIdentifier("cff6de6c-d6b3-4ba1-872a-deb3a5efef5a")]
    public class CommonSystemLoader : uFrame.Kernel.SystemLoader
    {
        
        public override void Load()
        {
            // Adds CommonSystem, whose overrides supply the behaviour for these empty handlers.
            this.AddSystem<CommonSystem>();
        }
    }
}
