// Stand-in for the uFrame kernel (small working replacement, written from the game's calls): the
// kernel that loads the systems, the event bus, disposal with a system, and the scene service.
extern alias rx;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Rx = rx::System.Reactive.Subjects;

namespace uFrame.Attributes
{
    [AttributeUsage(AttributeTargets.Class)] public class uFrameIdentifierAttribute : Attribute { public uFrameIdentifierAttribute(string id) { } }
    [AttributeUsage(AttributeTargets.Class)] public class ComponentIdAttribute : Attribute { public ComponentIdAttribute(int id) { } }
    [AttributeUsage(AttributeTargets.Class)] public class EventIdAttribute : Attribute { public EventIdAttribute(int id) { } }
    [AttributeUsage(AttributeTargets.Class)] public class uFrameForceRebuildAttribute : Attribute { public uFrameForceRebuildAttribute(int n) { } }
}

namespace uFrame.IOC { public class Bindings { } }

namespace uFrame.Kernel
{
    public interface IDisposableContainer
    {
        List<IDisposable> Disposer { get; }
    }

    public interface ISystemFixedUpdate
    {
        void SystemFixedUpdate();
    }

    public interface IScene
    {
        string Name { get; set; }
    }

    public enum SceneState { Loading, Loaded, Unloaded }

    public class SceneLoaderEvent
    {
        public SceneState State { get; set; }
        public IScene SceneRoot { get; set; }
        public string Name { get; set; }
    }

    /// <summary>
    /// Delivers an event to the subscribers of its runtime type. On the main thread it is delivered at
    /// once; from another thread it is held until ExecPublish runs on the main thread.
    /// </summary>
    public class EventAggregator
    {
        readonly Dictionary<Type, (object subject, Action<object> deliver)> subjects = new Dictionary<Type, (object, Action<object>)>();
        readonly ConcurrentQueue<object> held = new ConcurrentQueue<object>();
        readonly int mainThread = Environment.CurrentManagedThreadId;

        public IObservable<T> GetEvent<T>()
        {
            if (!subjects.TryGetValue(typeof(T), out var entry))
            {
                var subject = new Rx.Subject<T>();
                subjects[typeof(T)] = entry = (subject, o => subject.OnNext((T)o));
            }
            return (IObservable<T>)entry.subject;
        }

        public void Publish(object evt)
        {
            if (Environment.CurrentManagedThreadId != mainThread) { held.Enqueue(evt); return; }
            if (subjects.TryGetValue(evt.GetType(), out var entry)) entry.deliver(evt);
        }

        public void ExecPublish()
        {
            while (held.TryDequeue(out var evt)) Publish(evt);
        }
    }

    public class uFrameComponent : MonoBehaviour, IDisposableContainer
    {
        readonly List<IDisposable> disposer = new List<IDisposable>();
        public List<IDisposable> Disposer { get { return disposer; } }

        public IObservable<TEvent> OnEvent<TEvent>() { return uFrameKernel.EventAggregator.GetEvent<TEvent>(); }
        public void Publish<TEvent>(TEvent evt) { uFrameKernel.EventAggregator.Publish(evt); }
        public virtual void KernelLoaded() { }

        protected virtual void OnDestroy()
        {
            foreach (var d in disposer) d.Dispose();
            disposer.Clear();
        }
    }

    public class SystemServiceMonoBehavior : uFrameComponent
    {
        public virtual void Setup() { }
        public virtual void Loaded() { }
    }

    public class SystemLoader : MonoBehaviour
    {
        public virtual void Load() { }

        /// <summary>Adds the system beside this loader, under the kernel.</summary>
        public T AddSystem<T>() where T : SystemServiceMonoBehavior
        {
            return gameObject.AddComponent<T>();
        }
    }

    /// <summary>
    /// On start it runs Load on every SystemLoader under it, then Setup, then Loaded on every system,
    /// then KernelLoaded on every uFrameComponent.
    /// </summary>
    public class uFrameKernel : MonoBehaviour
    {
        public static uFrameKernel Instance { get; private set; }
        public static bool IsKernelLoaded { get; private set; }
        public static EventAggregator EventAggregator { get; private set; } = new EventAggregator();
        internal static event Action kernelLoaded;
        readonly List<SystemServiceMonoBehavior> services = new List<SystemServiceMonoBehavior>();

        void Awake()
        {
            Instance = this;
            IsKernelLoaded = false;
            EventAggregator = new EventAggregator();
        }

        void Start()
        {
            foreach (var loader in gameObject.Hierarchy().SelectMany(g => g.GetComponents<SystemLoader>()).ToList())
                loader.Load();
            services.AddRange(gameObject.Hierarchy().SelectMany(g => g.GetComponents<SystemServiceMonoBehavior>()));
            foreach (var s in services) s.Setup();
            foreach (var s in services) s.Loaded();
            IsKernelLoaded = true;
            foreach (var c in FindObjectsOfType<uFrameComponent>()) c.KernelLoaded();
            var loaded = kernelLoaded;
            kernelLoaded = null;
            loaded?.Invoke();
        }

        void FixedUpdate()
        {
            foreach (var s in services.OfType<ISystemFixedUpdate>().ToList()) s.SystemFixedUpdate();
        }
    }

    public class SceneRoot : MonoBehaviour, IScene
    {
        public string Name { get { return gameObject.name; } set { gameObject.name = value; } }
    }

    /// <summary>
    /// Loads scenes additively, one at a time: a scene's objects are made in one frame, and wake when
    /// all are made, and it counts as loaded in the next, once they have started. Unity would read a
    /// scene file; here a scene is a root GameObject named after it, filled by the content the host
    /// has registered for that name.
    /// </summary>
    public class SceneManagementService : SystemServiceMonoBehavior
    {
        public static readonly Dictionary<string, Action<GameObject>> SceneContent = new Dictionary<string, Action<GameObject>>();
        public List<IScene> LoadedScenes { get; set; } = new List<IScene>();
        public List<object> ScenesQueue { get; set; } = new List<object>();

        public void LoadScene(string name)
        {
            if (ScenesQueue.Contains(name) || LoadedScenes.Any(s => s.Name == name)) return;
            ScenesQueue.Add(name);
        }

        SceneRoot loading;

        public void UnloadScene(string name)
        {
            var scene = LoadedScenes.FirstOrDefault(s => s.Name == name) ?? (loading && loading.Name == name ? loading : null);
            if (scene == loading) loading = null;
            ScenesQueue.Remove(name);
            if (scene == null) return;
            LoadedScenes.Remove(scene);
            DestroyImmediate(((SceneRoot)scene).gameObject);
            Publish(new SceneLoaderEvent { State = SceneState.Unloaded, SceneRoot = scene, Name = name });
        }

        void Update()
        {
            if (loading)
            {
                var root = loading;
                loading = null;
                ScenesQueue.Remove(root.Name);
                LoadedScenes.Add(root);
                Publish(new SceneLoaderEvent { State = SceneState.Loaded, SceneRoot = root, Name = root.Name });
                return;
            }
            if (ScenesQueue.Count == 0) return;
            var name = (string)ScenesQueue[0];
            Publish(new SceneLoaderEvent { State = SceneState.Loading, Name = name });
            var go = new GameObject(name);
            go.SetActive(false);
            loading = go.AddComponent<SceneRoot>();
            if (SceneContent.TryGetValue(name, out var content)) content(go);
            go.SetActive(true);
        }
    }
}

/// <summary>Ends a subscription together with its system.</summary>
public static class DisposableContainerExtensions
{
    public static IDisposable DisposeWith(this IDisposable disposable, uFrame.Kernel.IDisposableContainer container)
    {
        container.Disposer.Add(disposable);
        return disposable;
    }

    public static void DisposeWith(this uFrame.Kernel.IDisposableContainer container, IDisposable disposable)
    {
        container.Disposer.Add(disposable);
    }
}
