// Stand-in for the Unity engine (UnityEngine): the player loop. Script messages are called by
// name as the engine does (Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate, OnDisable,
// OnDestroy), with coroutines, Invoke and Destroy deferred to the frame's end. Whoever plays the engine's part (the
// host or a test) advances it with Engine.Step / Engine.Frames / Engine.Wait.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal sealed class Life { public bool awoken, started, enableCalled; }
        static readonly System.Runtime.CompilerServices.ConditionalWeakTable<MonoBehaviour, Life> lives = new System.Runtime.CompilerServices.ConditionalWeakTable<MonoBehaviour, Life>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<MonoBehaviour> startPending = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
        static readonly List<Action> nextFrame = new List<Action>();
        static readonly List<Component> deferred = new List<Component>();
        static int deferDepth;
        static float fixedAccumulator;
        internal static int fixedCount;
        static readonly Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();

        sealed class InvokeEntry { public MonoBehaviour owner; public string name; public float due, rate; }

        internal static Life LifeOf(MonoBehaviour b) { return lives.GetValue(b, k => new Life()); }

        /// <summary>Frame length used by Frames and Wait.</summary>
        public static float frameTime = 0.02f;

        /// <summary>Forgets every object and timer: a fresh engine, as at the start of a test.</summary>
        public static void Reset()
        {
            foreach (var go in GameObject.all.ToArray()) { go.destroyed = true; foreach (var c in go.components) c.destroyed = true; }
            GameObject.all.Clear(); behaviours.Clear(); startPending.Clear(); coroutines.Clear(); invokes.Clear();
            destroyQueue.Clear(); nextFrame.Clear(); deferred.Clear(); deferDepth = 0;
            fixedAccumulator = 0; fixedCount = 0;
            Time.Reset(); Input.Reset(); SceneManager.Reset(); Resources.Reset(); Application.Reset();
        }

        /// <summary>Runs n frames of frameTime each.</summary>
        public static void Frames(int n) { for (int i = 0; i < n && !Application.hasQuit; i++) Step(frameTime); }

        /// <summary>Lets the given game time pass, frame by frame.</summary>
        public static void Wait(float seconds)
        {
            float end = Time.unscaledTime + seconds;
            while (Time.unscaledTime < end - 1e-5f && !Application.hasQuit) Step(frameTime);
        }

        /// <summary>Queues an action for the start of the next frame (e.g. a message from the device).</summary>
        public static void Post(Action a) { lock (nextFrame) nextFrame.Add(a); }

        /// <summary>One frame of the player loop.</summary>
        public static void Step(float dt)
        {
            Time.BeginFrame(dt);
            Input.BeginFrame();
            Action[] posted;
            lock (nextFrame) { posted = nextFrame.ToArray(); nextFrame.Clear(); }
            foreach (var a in posted) Guard(a);
            RunStarts();
            fixedAccumulator += dt * Time.timeScale;
            // Unity caps a frame's delta with Time.maximumDeltaTime; this stub has no cap, so a
            // large dt passes whole into Time.time and runs as many FixedUpdate passes as fit in
            // it.
            while (fixedAccumulator >= Time.fixedDeltaTime - 1e-6f)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                fixedCount++;
                Time.inFixed = true;
                ForEachActive("FixedUpdate");
                ResumeCoroutines(Coroutine.Kind.Fixed);
                Time.inFixed = false;
            }
            ForEachActive("Update");
            ResumeCoroutines(Coroutine.Kind.Frame);
            RunInvokes();
            ForEachActive("LateUpdate");
            SceneManager.ProcessPending();
            ResumeCoroutines(Coroutine.Kind.EndOfFrame);
            RunDestroys();
        }

        static void Guard(Action a)
        {
            try { a(); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            catch (Exception e) { Debug.LogException(e); }
        }

        static void RunStarts()
        {
            foreach (var b in startPending.ToArray())
            {
                if (b.destroyed) { startPending.Remove(b); continue; }
                if (!b.isActiveAndEnabled) continue;
                startPending.Remove(b);
                Life l = LifeOf(b);
                if (l.started) continue;
                l.started = true;
                CallMessage(b, "Start", null, false);
            }
        }

        static void ForEachActive(string message)
        {
            foreach (var b in behaviours.ToArray())
            {
                if (b.destroyed || !b.isActiveAndEnabled) continue;
                Life l = LifeOf(b);
                if (!l.started)
                {
                    if (!startPending.Contains(b)) continue;
                    startPending.Remove(b); l.started = true; CallMessage(b, "Start", null, false);
                    if (b.destroyed || !b.isActiveAndEnabled) continue;
                }
                CallMessage(b, message, null, false);
            }
        }

        // --- messages ---
        internal static MethodInfo FindMethod(Type type, string name, int argCount)
        {
            string key = type.FullName + ":" + name + ":" + argCount;
            MethodInfo found;
            lock (methodCache)
            {
                if (methodCache.TryGetValue(key, out found)) return found;
            }
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
            {
                foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition) continue;
                    int n = m.GetParameters().Length;
                    if (argCount == -1 ? n == 0 : argCount == 1 ? n <= 1 : n == 0) { found = m; if (n == Math.Max(argCount, 0)) break; }
                }
            }
            lock (methodCache) methodCache[key] = found;
            return found;
        }

        /// <summary>Calls the named message on a script, if it has it; an exception is logged, as the engine does.</summary>
        public static bool CallMessage(Component c, string name, object arg, bool withArg)
        {
            MethodInfo m = FindMethod(c.GetType(), name, withArg ? 1 : 0);
            if (m == null) return false;
            try
            {
                object result = m.Invoke(c, m.GetParameters().Length == 1 ? new[] { arg } : new object[0]);
                if (result is IEnumerator && c is MonoBehaviour) StartCoroutine((MonoBehaviour)c, (IEnumerator)result, null);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            return true;
        }

        /// <summary>Sends a message to every live script (e.g. OnApplicationPause, OnApplicationQuit).</summary>
        public static void SendToAll(string name, object arg, bool withArg)
        {
            foreach (var b in behaviours.ToArray()) if (!b.destroyed) CallMessage(b, name, arg, withArg);
        }

        // --- lifecycle ---
        public static void BeginDeferred() { deferDepth++; }
        public static void EndDeferred()
        {
            if (--deferDepth > 0) return;
            var list = deferred.ToArray();
            deferred.Clear();
            foreach (var c in list) Activate(c as MonoBehaviour);
        }

        internal static void ComponentAdded(Component c)
        {
            var b = c as MonoBehaviour;
            if (b == null) return;
            behaviours.Add(b);
            if (deferDepth > 0 || c.gameObject.isPrefab || c.gameObject.IsAssetTree) { if (deferDepth > 0) deferred.Add(c); return; }
            Activate(b);
        }

        internal static void ComponentAddedFromClone(Component c)
        {
            var b = c as MonoBehaviour;
            if (b == null) return;
            behaviours.Add(b);
            if (c.gameObject.IsAssetTree) return;
            deferred.Add(c);
        }

        static void Activate(MonoBehaviour b)
        {
            if (b == null || b.destroyed || !b.gameObject.activeInHierarchy) return;
            Life l = LifeOf(b);
            if (!l.awoken) { l.awoken = true; CallMessage(b, "Awake", null, false); }
            if (b.destroyed || !b.gameObject.activeInHierarchy) return;
            if (b.enabled && !l.enableCalled) { l.enableCalled = true; CallMessage(b, "OnEnable", null, false); }
            if (!l.started && !startPending.Contains(b)) startPending.Add(b);
        }

        static void Deactivate(MonoBehaviour b)
        {
            Life l = LifeOf(b);
            if (l.enableCalled) { l.enableCalled = false; CallMessage(b, "OnDisable", null, false); }
        }

        internal static void HierarchyActiveChanged(GameObject go, bool active)
        {
            if (deferDepth > 0 && active) { foreach (var b in go.GetComponentsInChildren<MonoBehaviour>(true)) if (!deferred.Contains(b)) deferred.Add(b); return; }
            var list = new List<MonoBehaviour>();
            CollectSubtree(go.transform, list);
            foreach (var b in list)
            {
                if (b.destroyed) continue;
                if (active) { if (b.gameObject.activeInHierarchy) Activate(b); }
                else if (!b.gameObject.activeInHierarchy)
                {
                    Deactivate(b);
                    StopCoroutines(b, x => true);
                }
            }
        }

        static void CollectSubtree(Transform t, List<MonoBehaviour> list)
        {
            foreach (var c in t.gameObject.components) if (c is MonoBehaviour) list.Add((MonoBehaviour)c);
            foreach (var ch in t.children.ToArray()) CollectSubtree(ch, list);
        }

        internal static void EnabledChanged(Behaviour b, bool value)
        {
            var mb = b as MonoBehaviour;
            if (mb == null || mb.destroyed || !mb.gameObject.activeInHierarchy || deferDepth > 0) return;
            if (value) Activate(mb); else Deactivate(mb);
        }

        // --- destruction ---
        internal static void ScheduleDestroy(Object obj, float t)
        {
            destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        /// <summary>Destroys the queued objects whose time has come.</summary>
        static void RunDestroys()
        {
            foreach (var kv in destroyQueue.ToArray())
            {
                if (kv.Value > Time.time + 1e-6f) continue;
                destroyQueue.Remove(kv);
                if (!kv.Key.destroyed) DestroyNow(kv.Key);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            var go = obj as GameObject;
            if (go != null)
            {
                var list = new List<MonoBehaviour>();
                CollectSubtree(go.transform, list);
                if (go.activeInHierarchy) foreach (var b in list) if (!b.destroyed) Deactivate(b);
                foreach (var b in list) if (!b.destroyed && LifeOf(b).awoken) CallMessage(b, "OnDestroy", null, false);
                if (go.transform.parentInternal != null) go.transform.parentInternal.children.Remove(go.transform);
                MarkDestroyed(go.transform);
                return;
            }
            var comp = obj as Component;
            if (comp is Transform) { DestroyNow(comp.gameObject); return; }
            if (comp != null)
            {
                var b = comp as MonoBehaviour;
                if (b != null)
                {
                    if (b.gameObject.activeInHierarchy) Deactivate(b);
                    if (LifeOf(b).awoken) CallMessage(b, "OnDestroy", null, false);
                    Forget(b);
                }
                comp.destroyed = true;
                comp.gameObject.components.Remove(comp);
                return;
            }
            obj.destroyed = true;
        }

        static void MarkDestroyed(Transform t)
        {
            foreach (var ch in t.children.ToArray()) MarkDestroyed(ch);
            GameObject g = t.gameObject;
            g.destroyed = true;
            GameObject.all.Remove(g);
            foreach (var c in g.components) { c.destroyed = true; if (c is MonoBehaviour) Forget((MonoBehaviour)c); }
        }

        static void Forget(MonoBehaviour b)
        {
            behaviours.Remove(b); startPending.Remove(b);
            StopCoroutines(b, x => true);
            invokes.RemoveAll(i => i.owner == (object)b);
        }

        // --- coroutines ---
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null) return null;
            if (owner.destroyed || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine(owner, routine, methodName);
            coroutines.Add(co);
            co.Advance();
            if (co.done) coroutines.Remove(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (var c in coroutines.ToArray())
                if (c.owner == (object)owner && which(c)) { c.done = true; coroutines.Remove(c); }
        }

        static void ResumeCoroutines(Coroutine.Kind phase)
        {
            foreach (var c in coroutines.ToArray())
            {
                if (c.done) { coroutines.Remove(c); continue; }
                if (c.Ready(phase)) c.Advance();
                if (c.done) coroutines.Remove(c);
            }
        }

        // --- invoke ---
        internal static void AddInvoke(MonoBehaviour owner, string name, float time, float rate)
        {
            invokes.Add(new InvokeEntry { owner = owner, name = name, due = Time.time + time, rate = rate });
        }
        internal static void CancelInvoke(MonoBehaviour owner, string name)
        {
            invokes.RemoveAll(i => i.owner == (object)owner && (name == null || i.name == name));
        }
        internal static bool IsInvoking(MonoBehaviour owner, string name)
        {
            return invokes.Any(i => i.owner == (object)owner && (name == null || i.name == name));
        }
        static void RunInvokes()
        {
            foreach (var i in invokes.OrderBy(x => x.due).ToArray())
            {
                if (!invokes.Contains(i) || i.due > Time.time + 1e-6f) continue;
                if (i.owner.destroyed) { invokes.Remove(i); continue; }
                if (i.rate > 0) i.due += i.rate; else invokes.Remove(i);
                if (i.owner.isActiveAndEnabled || i.rate <= 0) CallMessage(i.owner, i.name, null, false);
            }
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForFixedUpdate : YieldInstruction { }
    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
        public int priority { get; set; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal enum Kind { Frame, Fixed, EndOfFrame, Time, Other }
        internal readonly MonoBehaviour owner;
        internal readonly string methodName;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        Kind kind;
        float resumeAt;
        int yieldFrame, yieldFixed;
        object waitOn;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            this.owner = owner; this.methodName = methodName; stack.Push(routine);
        }

        internal bool Holds(IEnumerator e) { return stack.Contains(e); }

        internal bool Ready(Kind phase)
        {
            switch (kind)
            {
                case Kind.Frame: return phase == Kind.Frame && Time.frameCount > yieldFrame;
                case Kind.Time: return phase == Kind.Frame && Time.frameCount > yieldFrame && Time.time >= resumeAt - 1e-5f;
                case Kind.Fixed: return phase == Kind.Fixed && Engine.fixedCount > yieldFixed;
                case Kind.EndOfFrame: return phase == Kind.EndOfFrame;
                default:
                    if (phase != Kind.Frame) return false;
                    var c = waitOn as Coroutine; if (c != null) return c.done;
                    var a = waitOn as AsyncOperation; if (a != null) return a.isDone;
                    return true;
            }
        }

        internal void Advance()
        {
            while (!done)
            {
                if (owner.destroyed) { done = true; return; }
                IEnumerator top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); done = true; return; }
                if (done) return;
                if (!more)
                {
                    stack.Pop();
                    if (stack.Count == 0) { done = true; return; }
                    continue;
                }
                object y = top.Current;
                yieldFrame = Time.frameCount; yieldFixed = Engine.fixedCount; waitOn = null;
                if (y == null) { kind = Kind.Frame; return; }
                if (y is WaitForSeconds) { kind = Kind.Time; resumeAt = Time.time + ((WaitForSeconds)y).seconds; return; }
                if (y is WaitForFixedUpdate) { kind = Kind.Fixed; return; }
                if (y is WaitForEndOfFrame) { kind = Kind.EndOfFrame; return; }
                if (y is IEnumerator) { stack.Push((IEnumerator)y); continue; }
                if (y is Coroutine) { if (((Coroutine)y).done) continue; kind = Kind.Other; waitOn = y; return; }
                if (y is AsyncOperation) { kind = Kind.Other; waitOn = y; return; }
                kind = Kind.Frame;
                return;
            }
        }
    }

    public static class Time
    {
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        /// <summary>
        /// realtimeSinceStartup only advances as frames are stepped, unlike Unity, where it follows
        /// the real clock.
        /// </summary>
        public static float realtimeSinceStartup { get { return unscaledTime; } }
        static float frameDelta;
        internal static bool inFixed;
        public static float deltaTime { get { return inFixed ? fixedDeltaTime : frameDelta; } }
        public static float unscaledDeltaTime { get; private set; }
        /// <summary>
        /// smoothDeltaTime is just the scaled frame delta here, whereas Unity smooths deltaTime
        /// over several frames.
        /// </summary>
        public static float smoothDeltaTime { get { return frameDelta; } }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; private set; }
        public static float timeSinceLevelLoad { get { return time - levelLoadTime; } }
        static float levelLoadTime;
        internal static void LevelLoaded() { levelLoadTime = time; }
        internal static void BeginFrame(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt; unscaledTime += dt;
            frameDelta = dt * timeScale; time += frameDelta;
        }
        internal static void Reset() { time = unscaledTime = frameDelta = 0; frameCount = 0; timeScale = 1; fixedDeltaTime = 0.02f; levelLoadTime = 0; }
    }
}
