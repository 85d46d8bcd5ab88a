// Stands in for UnityEngine.Component, Behaviour and MonoBehaviour: components, their lifecycle calls, coroutines and Invoke.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();

        internal override void DestroyNow()
        {
            // Destroying a Transform does nothing here, with no message, while Unity refuses it
            // and logs an error.
            if (this is Transform) return;
            Lifecycle.Destroyed(this);
            gameObject.components.Remove(this);
            destroyed = true;
        }
    }

    public class Behaviour : Component
    {
        internal bool _enabled = true, awoken, live, started;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                if (value) Lifecycle.Wake(this);
                else Lifecycle.Disable(this, false);
            }
        }
        public bool isActiveAndEnabled => _enabled && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Lifecycle.Run(this, routine, null);
        public Coroutine StartCoroutine(string methodName) => Lifecycle.Run(this, Lifecycle.Call(this, methodName) as IEnumerator, methodName);
        public void StopCoroutine(IEnumerator routine) => Lifecycle.Stop(this, c => c.Root == routine);
        public void StopCoroutine(string methodName) => Lifecycle.Stop(this, c => c.Method == methodName);
        public void StopAllCoroutines() => Lifecycle.Stop(this, c => true);
        /// <summary>
        /// A method name that is not found is ignored here without a message, while Unity logs an
        /// error for it.
        /// </summary>
        public void Invoke(string methodName, float time) => EngineHost.Later(time, () => Lifecycle.Call(this, methodName), this);
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour Owner;
        internal string Method;
        internal IEnumerator Root;
        internal readonly Stack<IEnumerator> Stack = new Stack<IEnumerator>();
        internal object Wait;
        internal double WaitUntil;
        internal int ReadyFrame;
        internal bool Done;
    }

    // Calls lifecycle methods by name, whatever their access, and runs the coroutines.
    internal static class Lifecycle
    {
        static readonly Dictionary<(Type, string), MethodInfo> _methods = new Dictionary<(Type, string), MethodInfo>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();

        internal static object Call(Behaviour b, string name)
        {
            var key = (b.GetType(), name);
            if (!_methods.TryGetValue(key, out var m))
                for (var t = b.GetType(); t != null && m == null; t = t.BaseType)
                    m = _methods[key] = t.GetMethod(name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            try { return m?.Invoke(b, null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
        }

        // Outside EngineHost.Build and Instantiate, on live objects that are not prefabs.
        static bool Alive(GameObject go) => !go.prefab && EngineHost.deferring == 0 && go.activeInHierarchy;

        internal static void Added(Component c) { if (c is Behaviour b) Wake(b); }

        // Awake once, then OnEnable when enabled.
        internal static void Wake(Behaviour b)
        {
            if (b.destroyed || !Alive(b.gameObject)) return;
            if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
            if (b._enabled && !b.live && b.gameObject.activeInHierarchy) { b.live = true; Call(b, "OnEnable"); }
        }

        internal static void Disable(Behaviour b, bool stopCoroutines)
        {
            if (stopCoroutines) Stop(b, c => true);
            if (b.live) { b.live = false; Call(b, "OnDisable"); }
        }

        internal static void ActiveChanged(GameObject go, bool active)
        {
            foreach (var b in go.components.OfType<Behaviour>().ToArray())
                if (active) Wake(b); else Disable(b, true);
            foreach (var child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) ActiveChanged(child.gameObject, active);
        }

        internal static void WakeAll(IEnumerable<GameObject> made)
        {
            foreach (var go in made.ToArray())
                foreach (var b in go.components.OfType<Behaviour>().ToArray()) Wake(b);
        }

        internal static void Destroyed(Component c)
        {
            if (!(c is Behaviour b)) return;
            Disable(b, true);
            EngineHost.CancelLater(b);
            if (b.awoken) Call(b, "OnDestroy");
        }

        internal static Coroutine Run(MonoBehaviour owner, IEnumerator routine, string method)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { Owner = owner, Method = method, Root = routine };
            co.Stack.Push(routine);
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void Stop(Behaviour owner, Func<Coroutine, bool> match)
        {
            foreach (var co in coroutines.Where(c => c.Owner == (object)owner && match(c)).ToArray()) Finish(co);
        }

        static void Finish(Coroutine co) { co.Done = true; coroutines.Remove(co); }

        static bool Waiting(Coroutine co)
        {
            return co.ReadyFrame > EngineHost.frame || co.Wait is WaitForSeconds && EngineHost.clock < co.WaitUntil
                || co.Wait is Coroutine other && !other.Done || co.Wait is AsyncOperation op && !op.isDone;
        }

        internal static void Tick()
        {
            foreach (var co in coroutines.ToArray())
                if (!co.Done && !Waiting(co)) Advance(co);
        }

        // Runs to the next yield: a nested enumerator runs at once; anything else is waited on from the next frame.
        static void Advance(Coroutine co)
        {
            while (!co.Done)
            {
                var top = co.Stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); Finish(co); return; }
                if (co.Done) return;
                if (!more)
                {
                    co.Stack.Pop();
                    if (co.Stack.Count == 0) Finish(co);
                }
                else if (top.Current is IEnumerator nested) co.Stack.Push(nested);
                else
                {
                    co.Wait = top.Current;
                    co.ReadyFrame = EngineHost.frame + 1;
                    if (co.Wait is WaitForSeconds w) co.WaitUntil = EngineHost.clock + w.seconds;
                    return;
                }
            }
        }
    }
}
