// Stand-in for the Unity engine (plain): MonoBehaviour with coroutines and Invoke, and the frame
// loop the host runs (Start, FixedUpdate, Update, coroutines, LateUpdate, then the destroys of the
// frame, in Unity's order). Time is simulated: each frame advances it by the host's delta.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class YieldInstruction { }

    public class Coroutine : YieldInstruction
    {
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal MonoBehaviour owner;
        internal string methodName;
        internal bool done;
        internal object waitFor;
        internal float waitUntil;
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting { get { return !predicate(); } }
    }

    public class AsyncOperation : YieldInstruction
    {
        public virtual bool isDone { get; internal set; }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) { return PlayerLoop.Start(this, routine, null); }

        public Coroutine StartCoroutine(string methodName)
        {
            var m = FindMethod(GetType(), methodName, 0);
            return PlayerLoop.Start(this, (IEnumerator)m.Invoke(this, null), methodName);
        }

        /// <summary>Stops only the coroutines started by this name on this behaviour.</summary>
        public void StopCoroutine(string methodName)
        {
            foreach (var c in PlayerLoop.coroutines.Where(c => c.owner == this && c.methodName == methodName)) c.done = true;
        }

        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }

        public void StopAllCoroutines()
        {
            foreach (var c in PlayerLoop.coroutines.Where(c => c.owner == this)) c.done = true;
        }

        /// <summary>
        /// The delay runs as an ordinary coroutine of this behaviour, so StopAllCoroutines cancels
        /// a pending Invoke here; in Unity, Invoke is separate from coroutines and only
        /// CancelInvoke stops it.
        /// </summary>
        public void Invoke(string methodName, float time)
        {
            StartCoroutine(InvokeRoutine(methodName, time));
        }

        IEnumerator InvokeRoutine(string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            Message(methodName);
        }
    }

    /// <summary>
    /// The host's side of the engine: one call of RunFrame is one frame. Application.Quit() ends Run.
    /// </summary>
    public static class PlayerLoop
    {
        internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Object> destroyQueue = new List<Object>();

        internal static void Track(Behaviour b) { if (!behaviours.Contains(b)) behaviours.Add(b); }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string name)
        {
            var c = new Coroutine { owner = owner, methodName = name };
            c.stack.Push(routine);
            coroutines.Add(c);
            Step(c);
            return c;
        }

        static bool Waiting(Coroutine c)
        {
            switch (c.waitFor)
            {
                case WaitForSeconds _: return Time.time < c.waitUntil;
                case Coroutine other: return !other.done;
                case AsyncOperation op: return !op.isDone;
                default: return false;
            }
        }

        static void Step(Coroutine c)
        {
            c.waitFor = null;
            while (!c.done)
            {
                var top = c.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); c.done = true; break; }
                if (!more)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0) c.done = true;
                    continue;
                }
                var y = top.Current;
                if (y is IEnumerator nested && !(y is CustomYieldInstruction)) { c.stack.Push(nested); continue; }
                if (y is CustomYieldInstruction custom) { c.stack.Push(custom); return; }
                c.waitFor = y;
                if (y is WaitForSeconds w) c.waitUntil = Time.time + w.seconds;
                return;
            }
        }

        static void Call(string message)
        {
            foreach (var b in behaviours.ToList())
                if (b.isActiveAndEnabled && b.started) b.Message(message);
        }

        /// <summary>Behaviours enabled since the last call start, as Unity does before each update pass.</summary>
        static void StartPending()
        {
            List<Behaviour> pending;
            while ((pending = behaviours.Where(b => !b.started && b.isActiveAndEnabled).ToList()).Count > 0)
                foreach (var b in pending) { b.started = true; b.Message("Start"); }
        }

        public static void RunFrame(float deltaTime = 0.02f)
        {
            Time.Advance(deltaTime);
            behaviours.RemoveAll(b => b.destroyed);
            StartPending();
            // FixedUpdate is called exactly once per frame here, whatever deltaTime is; Unity
            // calls it on its fixed timestep, so zero, one or several times in a frame.
            Call("FixedUpdate");
            Call("Update");
            foreach (var c in coroutines.ToList())
            {
                if (c.done) continue;
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { c.done = true; continue; }
                if (!Waiting(c)) Step(c);
            }
            coroutines.RemoveAll(c => c.done);
            StartPending();
            Call("LateUpdate");
            Input.EndFrame();
            while (destroyQueue.Count > 0)
            {
                var list = destroyQueue.ToList();
                destroyQueue.Clear();
                foreach (var o in list) Object.DestroyImmediate(o);
            }
        }

        /// <summary>Runs frames of deltaTime real seconds until Application.Quit() is called.</summary>
        public static void Run(float deltaTime = 0.02f)
        {
            while (!Application.quitting)
            {
                RunFrame(deltaTime);
                System.Threading.Thread.Sleep((int)(deltaTime * 1000));
            }
        }

        /// <summary>
        /// Ends a run, as leaving play mode does: every object not kept by DontDestroyOnLoad is destroyed,
        /// coroutines stop, and time scale and quitting start over.
        /// </summary>
        public static void Reset()
        {
            foreach (var go in GameObject.all.Where(g => g.transform.parent == null && !g.kept).ToList()) Object.DestroyImmediate(go);
            coroutines.Clear();
            destroyQueue.Clear();
            behaviours.RemoveAll(b => b.destroyed);
            Time.timeScale = 1f;
            Application.quitting = false;
        }

        /// <summary>Sends OnApplicationPause to every behaviour, as Unity does when the app is paused or resumed.</summary>
        public static void Pause(bool paused)
        {
            foreach (var b in behaviours.ToList()) if (b.isActiveAndEnabled) b.Message("OnApplicationPause", paused);
        }
    }
}
