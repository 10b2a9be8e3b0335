// Stand-in for uFrame ECS (small working replacement, written from the game's calls): components
// that register with the component system when they start, managers per component type, reactive
// groups, property change events, the blackboard and the pointer dispatchers.
using System;
using System.Collections.Generic;
using System.Linq;
using uFrame.Kernel;
using UnityEngine;

namespace uFrame.ECS
{
    public interface IEcsComponent
    {
        int EntityId { get; }
        bool Enabled { get; }
    }

    public class PropertyChangedEvent<TValue>
    {
        public TValue PreviousValue;
        public TValue CurrentValue;
    }

    public class EcsComponent : uFrameComponent, IEcsComponent
    {
        bool registered;
        public virtual int ComponentId { get { return 0; } }
        public int EntityId { get { return gameObject.GetInstanceID(); } }
        public bool Enabled { get { return isActiveAndEnabled; } }

        /// <summary>Sets the field and passes the change on to the subject, even when the value is the same.</summary>
        public void SetProperty<T>(ref T field, T value, ref PropertyChangedEvent<T> cachedEvent, UniRx.Subject<PropertyChangedEvent<T>> subject)
        {
            var previous = field;
            field = value;
            if (subject == null) return;
            cachedEvent = cachedEvent ?? new PropertyChangedEvent<T>();
            cachedEvent.PreviousValue = previous;
            cachedEvent.CurrentValue = value;
            subject.OnNext(cachedEvent);
        }

        protected virtual void Start()
        {
            if (uFrameKernel.IsKernelLoaded) Register();
            else uFrameKernel.kernelLoaded += Register;
        }

        void Register()
        {
            if (registered || destroyed) return;
            registered = true;
            EcsComponentService.Instance.Add(this);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            if (registered) EcsComponentService.Instance.Remove(this);
        }
    }

    public interface IEcsComponentManagerOf<TComponent>
    {
        List<TComponent> Components { get; }
        TComponent this[int entityId] { get; }
        IObservable<TComponent> CreatedObservable { get; }
        IObservable<TComponent> RemovedObservable { get; }
    }

    interface IEcsComponentManager
    {
        void Add(IEcsComponent component);
        void Remove(IEcsComponent component);
    }

    public class EcsComponentManagerOf<TComponent> : IEcsComponentManagerOf<TComponent>, IEcsComponentManager where TComponent : IEcsComponent
    {
        readonly UniRx.Subject<TComponent> created = new UniRx.Subject<TComponent>();
        readonly UniRx.Subject<TComponent> removed = new UniRx.Subject<TComponent>();
        public List<TComponent> Components { get; } = new List<TComponent>();
        public TComponent this[int entityId] { get { return Components.FirstOrDefault(c => c.EntityId == entityId); } }
        public IObservable<TComponent> CreatedObservable { get { return created; } }
        public IObservable<TComponent> RemovedObservable { get { return removed; } }

        public void Add(IEcsComponent component)
        {
            Components.Add((TComponent)component);
            created.OnNext((TComponent)component);
        }

        public void Remove(IEcsComponent component)
        {
            if (Components.Remove((TComponent)component)) removed.OnNext((TComponent)component);
        }
    }

    /// <summary>An entity that holds all the components a reactive group asks for.</summary>
    public class GroupItem : IEcsComponent
    {
        public int EntityId { get; set; }
        public IEcsComponent[] Parts { get; set; } = new IEcsComponent[0];
        public bool Enabled { get { return Parts.All(p => p.Enabled); } }
    }

    public interface IReactiveGroup
    {
        void Install(IComponentSystem componentSystem);
    }

    /// <summary>
    /// Keeps one item for each entity that holds the group's components: Install names the component
    /// managers to watch, Select builds the item of an entity or returns null when it lacks one.
    /// </summary>
    public abstract class ReactiveGroup<TGroupItem> : EcsComponentManagerOf<TGroupItem>, IReactiveGroup where TGroupItem : GroupItem
    {
        public abstract IEnumerable<IObservable<IEcsComponent>> Watch(IComponentSystem componentSystem);
        public abstract TGroupItem Select(int entityId);

        public void Install(IComponentSystem componentSystem)
        {
            foreach (var changes in Watch(componentSystem))
                changes.Subscribe(new UniRx.ActionObserver<IEcsComponent>(c => Update(c.EntityId)));
        }

        void Update(int entityId)
        {
            var item = this[entityId];
            var match = Select(entityId);
            if (item != null && match == null) Remove(item);
            if (item == null && match != null) Add(match);
        }
    }

    public interface IComponentSystem
    {
        IEcsComponentManagerOf<TComponent> RegisterComponent<TComponent>(uint componentId) where TComponent : IEcsComponent;
        IEcsComponentManagerOf<TGroup> RegisterGroup<TContext, TGroup>(uint componentId) where TContext : ReactiveGroup<TGroup>, new() where TGroup : GroupItem;
    }

    /// <summary>One manager per component type, whatever id it is registered with.</summary>
    public class EcsComponentService : IComponentSystem
    {
        public static EcsComponentService Instance { get; internal set; } = new EcsComponentService();
        readonly Dictionary<Type, IEcsComponentManager> managers = new Dictionary<Type, IEcsComponentManager>();

        IEcsComponentManager Manager(Type type)
        {
            if (!managers.TryGetValue(type, out var m))
                managers[type] = m = (IEcsComponentManager)Activator.CreateInstance(typeof(EcsComponentManagerOf<>).MakeGenericType(type));
            return m;
        }

        public IEcsComponentManagerOf<TComponent> RegisterComponent<TComponent>(uint componentId) where TComponent : IEcsComponent
        {
            return (IEcsComponentManagerOf<TComponent>)Manager(typeof(TComponent));
        }

        public IEcsComponentManagerOf<TGroup> RegisterGroup<TContext, TGroup>(uint componentId) where TContext : ReactiveGroup<TGroup>, new() where TGroup : GroupItem
        {
            if (!managers.TryGetValue(typeof(TGroup), out var m))
            {
                var group = new TContext();
                managers[typeof(TGroup)] = m = group;
                group.Install(this);
            }
            return (IEcsComponentManagerOf<TGroup>)m;
        }

        internal void Add(EcsComponent c) { Manager(c.GetType()).Add(c); }
        internal void Remove(EcsComponent c) { Manager(c.GetType()).Remove(c); }
    }

    public interface IBlackBoardComponent { }

    public interface IBlackBoardSystem
    {
        T Get<T>() where T : EcsComponent, IBlackBoardComponent;
    }

    /// <summary>Returns the one component of a blackboard type, creating it when there is none.</summary>
    public class BlackBoardService : IBlackBoardSystem
    {
        public T Get<T>() where T : EcsComponent, IBlackBoardComponent
        {
            var found = EcsComponentService.Instance.RegisterComponent<T>(0).Components.FirstOrDefault() ?? UnityEngine.Object.FindObjectOfType<T>();
            return found ?? new GameObject(typeof(T).Name).AddComponent<T>();
        }
    }

    public interface IEcsSystem
    {
        IComponentSystem ComponentSystem { get; }
    }

    public class EcsSystem : SystemServiceMonoBehavior, IEcsSystem
    {
        public IComponentSystem ComponentSystem { get { return EcsComponentService.Instance; } }
        public IBlackBoardSystem BlackBoardSystem { get; } = new BlackBoardService();
    }

    public static class EcsSystemExtensions
    {
        /// <summary>
        /// Calls handler on every change of the selected property of every component of the type, those
        /// registered now and those registered later. With getImmediateValue the handler is also called
        /// once with the current value, when a component registers (and, unless ignoreOnLoaded, for the
        /// components already registered).
        /// </summary>
        public static void PropertyChangedEvent<TComponent, TProperty>(this IEcsSystem system,
            Func<TComponent, IObservable<PropertyChangedEvent<TProperty>>> select,
            Action<TComponent, PropertyChangedEvent<TProperty>> handler,
            Func<TComponent, TProperty> getImmediateValue = null, bool ignoreOnLoaded = false) where TComponent : IEcsComponent
        {
            var container = (IDisposableContainer)system;
            Action<TComponent, bool> watch = (c, immediate) =>
            {
                select(c).Subscribe(new UniRx.ActionObserver<PropertyChangedEvent<TProperty>>(e => handler(c, e))).DisposeWith(container);
                if (immediate && getImmediateValue != null)
                    handler(c, new PropertyChangedEvent<TProperty> { CurrentValue = getImmediateValue(c) });
            };
            var manager = system.ComponentSystem.RegisterComponent<TComponent>(0);
            foreach (var c in manager.Components.ToList()) watch(c, !ignoreOnLoaded);
            manager.CreatedObservable.Subscribe(new UniRx.ActionObserver<TComponent>(c => watch(c, true))).DisposeWith(container);
        }
    }

    public class EcsDispatcher : EcsComponent
    {
        protected void Dispatch() { Publish((object)this); }
    }

    /// <summary>Unity's input system calls OnPointerClick on the entity the player clicks.</summary>
    public class PointerClickDispatcher : EcsDispatcher { public void OnPointerClick() { Dispatch(); } }
    public class PointerDownDispatcher : EcsDispatcher { public void OnPointerDown() { Dispatch(); } }
    public class PointerUpDispatcher : EcsDispatcher { public void OnPointerUp() { Dispatch(); } }
    public class PointerExitDispatcher : EcsDispatcher { public void OnPointerExit() { Dispatch(); } }
}
