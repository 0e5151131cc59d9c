// Stand-in for DOTween (DG.Tweening): tweens run on the engine stand-in's frame time. Setters are
// driven from the start value to the end value with the ease, after the delay, for the loops
// (-1 = forever, Restart / Yoyo / Incremental); ids and targets serve Kill / Pause / Play;
// sequences place tweens, intervals and callbacks on one timeline; OnUpdate, OnStepComplete and
// OnComplete fire as the time passes them; a tween whose update or callback throws is killed with a
// warning, as safe mode does.
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);
}


namespace DG.Tweening
{
    public delegate void TweenCallback();
    public enum LoopType { Restart, Yoyo, Incremental }
    public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd, LocalAxisAdd }
    public enum PathType { Linear, CatmullRom }
    public enum PathMode { Ignore, Full3D, TopDown2D, Sidescroller2D }
    public enum UpdateType { Normal, Late, Fixed, Manual }
    public enum AxisConstraint { None = 0, X = 2, Y = 4, Z = 8, W = 16 }
    public enum Ease
    {
        Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic,
        InQuart, OutQuart, InOutQuart, InQuint, OutQuint, InOutQuint, InExpo, OutExpo, InOutExpo,
        InCirc, OutCirc, InOutCirc, InElastic, OutElastic, InOutElastic, InBack, OutBack, InOutBack,
        InBounce, OutBounce, InOutBounce, Flash, InFlash, OutFlash, InOutFlash
    }

    static class Easing
    {
        public static float Apply(Ease e, float t)
        {
            const float s = 1.70158f;
            switch (e)
            {
                case Ease.Linear: return t;
                case Ease.InSine: return 1 - Mathf.Cos(t * Mathf.PI / 2);
                case Ease.OutSine: return Mathf.Sin(t * Mathf.PI / 2);
                case Ease.InOutSine: return -(Mathf.Cos(Mathf.PI * t) - 1) / 2;
                case Ease.InQuad: return t * t;
                case Ease.OutQuad: return 1 - (1 - t) * (1 - t);
                case Ease.InOutQuad: return t < 0.5f ? 2 * t * t : 1 - Mathf.Pow(-2 * t + 2, 2) / 2;
                case Ease.InCubic: return t * t * t;
                case Ease.OutCubic: return 1 - Mathf.Pow(1 - t, 3);
                case Ease.InOutCubic: return t < 0.5f ? 4 * t * t * t : 1 - Mathf.Pow(-2 * t + 2, 3) / 2;
                case Ease.InQuart: return t * t * t * t;
                case Ease.OutQuart: return 1 - Mathf.Pow(1 - t, 4);
                case Ease.InOutQuart: return t < 0.5f ? 8 * t * t * t * t : 1 - Mathf.Pow(-2 * t + 2, 4) / 2;
                case Ease.InQuint: return t * t * t * t * t;
                case Ease.OutQuint: return 1 - Mathf.Pow(1 - t, 5);
                case Ease.InOutQuint: return t < 0.5f ? 16 * t * t * t * t * t : 1 - Mathf.Pow(-2 * t + 2, 5) / 2;
                case Ease.InExpo: return t == 0 ? 0 : Mathf.Pow(2, 10 * t - 10);
                case Ease.OutExpo: return t == 1 ? 1 : 1 - Mathf.Pow(2, -10 * t);
                case Ease.InOutExpo: return t == 0 || t == 1 ? t : t < 0.5f ? Mathf.Pow(2, 20 * t - 10) / 2 : (2 - Mathf.Pow(2, -20 * t + 10)) / 2;
                case Ease.InCirc: return 1 - Mathf.Sqrt(1 - t * t);
                case Ease.OutCirc: return Mathf.Sqrt(1 - (t - 1) * (t - 1));
                case Ease.InBack: return (s + 1) * t * t * t - s * t * t;
                case Ease.OutBack: return 1 + (s + 1) * Mathf.Pow(t - 1, 3) + s * Mathf.Pow(t - 1, 2);
                case Ease.InOutBack:
                    const float s2 = s * 1.525f;
                    return t < 0.5f ? Mathf.Pow(2 * t, 2) * ((s2 + 1) * 2 * t - s2) / 2 : (Mathf.Pow(2 * t - 2, 2) * ((s2 + 1) * (t * 2 - 2) + s2) + 2) / 2;
                case Ease.OutBounce: return Bounce(t);
                case Ease.InBounce: return 1 - Bounce(1 - t);
                case Ease.InOutBounce: return t < 0.5f ? (1 - Bounce(1 - 2 * t)) / 2 : (1 + Bounce(2 * t - 1)) / 2;
                case Ease.OutElastic: return t == 0 || t == 1 ? t : Mathf.Pow(2, -10 * t) * Mathf.Sin((t * 10 - 0.75f) * (2 * Mathf.PI) / 3) + 1;
                case Ease.InElastic: return t == 0 || t == 1 ? t : -Mathf.Pow(2, 10 * t - 10) * Mathf.Sin((t * 10 - 10.75f) * (2 * Mathf.PI) / 3);
                // InOutCirc, InOutElastic, Unset and all the Flash eases fall through to OutQuad
                // in this stub. DOTween has its own curves for each of them.
                default: return 1 - (1 - t) * (1 - t); // DOTween's default ease is OutQuad
            }
        }
        static float Bounce(float t)
        {
            const float n = 7.5625f, d = 2.75f;
            if (t < 1 / d) return n * t * t;
            if (t < 2 / d) { t -= 1.5f / d; return n * t * t + 0.75f; }
            if (t < 2.5 / d) { t -= 2.25f / d; return n * t * t + 0.9375f; }
            t -= 2.625f / d; return n * t * t + 0.984375f;
        }
    }

    public abstract class Tween
    {
        /// <summary>Its target was destroyed (safe mode then kills it, with no callbacks).</summary>
        internal virtual bool TargetGone { get { var o = target as UnityEngine.Object; return !ReferenceEquals(o, null) && o == null; } }
        public object id;
        public object target;
        public float timeScale = 1;
        internal float duration, delay, position, delayDone;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal Ease ease = Ease.OutQuad;
        internal bool relative, speedBased, started, completed, playing = true, active = true, autoKill = true, inSequence;
        internal UpdateType updateType = UpdateType.Normal;
        internal bool independent;
        int stepsDone;
        internal TweenCallback onComplete, onUpdate, onStepComplete, onStart, onKill, onPlay, onPause;

        internal float FullDuration { get { return loops < 0 ? float.PositiveInfinity : duration * loops; } }

        internal void Startup()
        {
            if (started) return;
            started = true;
            OnStartup();
            if (onStart != null) onStart();
        }
        internal virtual void OnStartup() { }
        internal abstract void Apply(int loopIndex, float t);

        /// <summary>Moves the tween to an absolute time (without its delay), firing the callbacks passed.</summary>
        internal void Goto(float pos)
        {
            if (!active) return;
            Startup();
            if (!active) return;
            position = pos;
            float full = FullDuration;
            bool done = pos >= full - 1e-6f;
            int loopIndex; float inLoop;
            if (duration <= 0f) { loopIndex = Math.Max(loops, 1) - 1; inLoop = 1f; done = loops >= 0; }
            else if (done) { loopIndex = loops - 1; inLoop = 1f; }
            else { loopIndex = (int)(pos / duration); inLoop = (pos - loopIndex * duration) / duration; }
            Apply(loopIndex, inLoop);
            if (!active) return;
            if (onUpdate != null) onUpdate();
            int steps = done ? Math.Max(loops, 1) : duration > 0 ? (int)(pos / duration) : 0;
            while (stepsDone < steps && active) { stepsDone++; if (onStepComplete != null) onStepComplete(); }
            if (done && !completed && active)
            {
                completed = true;
                if (onComplete != null) onComplete();
                if (autoKill && !inSequence) Kill(false);
            }
        }

        internal void Update(float dt)
        {
            if (!active || !playing || completed) return;
            dt *= timeScale;
            if (delayDone < delay)
            {
                delayDone += dt;
                if (delayDone < delay) return;
                dt = delayDone - delay;
            }
            Goto(position + dt);
        }

        internal void ResetToStart()
        {
            position = 0; delayDone = 0; stepsDone = 0; completed = false;
        }

        public void Kill(bool complete = false)
        {
            if (!active) return;
            if (complete && !completed) { Goto(FullDuration == float.PositiveInfinity ? duration : FullDuration); }
            if (!active) return;
            active = false;
            DOTween.Remove(this);
            if (onKill != null) onKill();
        }
        public void Pause() { if (playing && onPause != null) onPause(); playing = false; }
        public void Play() { if (!playing && onPlay != null) onPlay(); playing = true; }
        public void PlayForward() { Play(); }
        public void TogglePause() { if (playing) Pause(); else Play(); }
        /// <summary>
        /// Clearing started means the next update reads the start value from the getter again and
        /// fires OnStart again. For a finished tween that can be the end value, giving a tween from
        /// the end to the end. DOTween keeps the first start value and fires OnStart only once.
        /// </summary>
        public void Restart() { ResetToStart(); started = false; playing = true; }
        public void Rewind() { ResetToStart(); if (started) Apply(0, 0); playing = false; }
        public void Complete() { if (active && !completed) Goto(FullDuration == float.PositiveInfinity ? duration : FullDuration); }
        public void Goto(float to, bool andPlay) { Goto(to); playing = andPlay; }
        public bool IsPlaying() { return active && playing && !completed; }
        public bool IsActive() { return active; }
        public bool IsComplete() { return completed; }
        public float Duration(bool includeLoops = true) { return includeLoops ? FullDuration : duration; }
        /// <summary>
        /// includeLoops is ignored here, so the time across all loops is always returned. DOTween
        /// returns the time within the current loop when it is false.
        /// </summary>
        public float Elapsed(bool includeLoops = true) { return position; }
        public int CompletedLoops() { return stepsDone; }
        /// <summary>
        /// With includeLoops false this clamps to 1 after the first loop: at position 2.5 with
        /// duration 1 it gives 1. DOTween gives the current loop's share, 0.5.
        /// </summary>
        public float ElapsedPercentage(bool includeLoops = true) { float d = includeLoops ? FullDuration : duration; return d > 0 ? Mathf.Clamp01(position / d) : 1; }
    }

    public abstract class Tweener : Tween { }

    /// <summary>A tween of one value through a getter and a setter.</summary>
    public class TweenerCore<T> : Tweener
    {
        readonly DOGetter<T> getter;
        readonly DOSetter<T> setter;
        readonly Func<T, T, float, T> lerp;
        readonly Func<T, T, T> add, sub;
        readonly Func<T, float> length;
        internal T startValue, endValue, changeValue;
        readonly T givenEnd;

        internal TweenerCore(DOGetter<T> getter, DOSetter<T> setter, T end, float duration, Func<T, T, float, T> lerp, Func<T, T, T> add, Func<T, T, T> sub, Func<T, float> length)
        {
            this.getter = getter; this.setter = setter; givenEnd = end; this.duration = duration;
            this.lerp = lerp; this.add = add; this.sub = sub; this.length = length;
        }

        internal override void OnStartup()
        {
            startValue = getter();
            endValue = relative ? add(startValue, givenEnd) : givenEnd;
            changeValue = sub(endValue, startValue);
            if (speedBased) duration = duration > 0 ? length(changeValue) / duration : 0;
        }

        internal override void Apply(int loopIndex, float t)
        {
            if (loopType == LoopType.Yoyo && loopIndex % 2 == 1) t = 1 - t;
            float e = Easing.Apply(ease, t);
            T from = startValue;
            if (loopType == LoopType.Incremental) for (int i = 0; i < loopIndex; i++) from = add(from, changeValue);
            setter(lerp(from, add(from, changeValue), e));
        }
    }

    /// <summary>A tween that computes its value from the time alone (paths, shakes, additive moves).</summary>
    internal class ActionTweener : Tweener
    {
        readonly Action start;
        readonly Action<float> apply;
        internal ActionTweener(float duration, Action start, Action<float> apply) { this.duration = duration; this.start = start; this.apply = apply; }
        internal override void OnStartup() { if (start != null) start(); }
        internal override void Apply(int loopIndex, float t)
        {
            if (loopType == LoopType.Yoyo && loopIndex % 2 == 1) t = 1 - t;
            apply(Easing.Apply(ease, t));
        }
    }

    public sealed class Sequence : Tween
    {
        readonly List<KeyValuePair<float, Tween>> items = new List<KeyValuePair<float, Tween>>();
        readonly List<KeyValuePair<float, TweenCallback>> callbacks = new List<KeyValuePair<float, TweenCallback>>();
        float lastAppendStart, seqPos = -1;

        internal Sequence() { ease = Ease.Linear; }

        internal override bool TargetGone { get { return base.TargetGone || items.Any(i => i.Value.TargetGone); } }

        float Place(float at, Tween t)
        {
            DOTween.Remove(t);
            t.inSequence = true;
            if (t.loops < 0) t.loops = 1;
            at += t.delay;
            t.delay = 0;
            items.Add(new KeyValuePair<float, Tween>(at, t));
            duration = Math.Max(duration, at + t.FullDuration);
            return at;
        }
        public Sequence Append(Tween t) { lastAppendStart = duration; Place(duration, t); return this; }
        public Sequence Join(Tween t) { Place(lastAppendStart, t); return this; }
        public Sequence Insert(float at, Tween t) { Place(at, t); return this; }
        public Sequence Prepend(Tween t)
        {
            float d = t.FullDuration + t.delay;
            for (int i = 0; i < items.Count; i++) items[i] = new KeyValuePair<float, Tween>(items[i].Key + d, items[i].Value);
            for (int i = 0; i < callbacks.Count; i++) callbacks[i] = new KeyValuePair<float, TweenCallback>(callbacks[i].Key + d, callbacks[i].Value);
            duration += d; lastAppendStart += d;
            Place(0, t);
            return this;
        }
        public Sequence AppendInterval(float interval) { lastAppendStart = duration; duration += interval; return this; }
        public Sequence PrependInterval(float interval) { return Prepend(new ActionTweener(interval, null, x => { })); }
        public Sequence AppendCallback(TweenCallback cb) { callbacks.Add(new KeyValuePair<float, TweenCallback>(duration, cb)); return this; }
        public Sequence InsertCallback(float at, TweenCallback cb) { callbacks.Add(new KeyValuePair<float, TweenCallback>(at, cb)); duration = Math.Max(duration, at); return this; }

        internal override void Apply(int loopIndex, float t)
        {
            // The sequence's own ease is never applied; its timeline always runs linearly. DOTween
            // eases a sequence's timeline when SetEase is called on it.
            float local = t * duration;
            if (loopType == LoopType.Yoyo && loopIndex % 2 == 1) local = duration - local;
            float from = seqPos;
            if (loopIndex > lastLoop) { from = -1; lastLoop = loopIndex; foreach (var kv in items) kv.Value.ResetToStart(); }
            foreach (var kv in items.ToArray())
            {
                if (!active) return;
                Tween child = kv.Value;
                float childPos = local - kv.Key;
                if (childPos < 0 && !child.started) continue;
                if (child.completed && childPos >= child.FullDuration) continue;
                child.Goto(Mathf.Clamp(childPos, 0, child.FullDuration));
            }
            foreach (var kv in callbacks.ToArray())
                if (active && kv.Key > from && kv.Key <= local + 1e-6f) kv.Value();
            seqPos = local;
        }
        int lastLoop;
    }

    /// <summary>Runs the tweens every frame, as DOTween's own component does.</summary>
    public class DOTweenComponent : MonoBehaviour
    {
        void Update() { DOTween.Tick(UpdateType.Normal, Time.deltaTime, Time.unscaledDeltaTime); }
        void LateUpdate() { DOTween.Tick(UpdateType.Late, Time.deltaTime, Time.unscaledDeltaTime); }
        void FixedUpdate() { DOTween.Tick(UpdateType.Fixed, Time.fixedDeltaTime, Time.fixedDeltaTime); }
    }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static DOTweenComponent runner;
        public static float timeScale = 1;
        public static Ease defaultEaseType = Ease.OutQuad;

        internal static T Add<T>(T t, object target) where T : Tween
        {
            t.target = target;
            t.ease = t is Sequence ? Ease.Linear : defaultEaseType;
            if (runner == null)
            {
                var go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                runner = go.AddComponent<DOTweenComponent>();
            }
            tweens.Add(t);
            return t;
        }
        internal static void Remove(Tween t) { tweens.Remove(t); }

        internal static void Tick(UpdateType type, float dt, float unscaled)
        {
            foreach (var t in tweens.ToArray())
            {
                if (t.updateType != type || !t.active) continue;
                if (t.TargetGone) { t.Kill(false); continue; }
                try { t.Update((t.independent ? unscaled : dt) * timeScale); }
                catch (Exception e) { Debug.LogWarning("DOTween safe mode: a tween's update or callback threw and the tween was killed: " + e.Message); t.Kill(false); }
            }
        }

        public static IEnumerable<Tween> Playing { get { return tweens.Where(t => t.playing && t.active); } }

        static bool Matches(Tween t, object targetOrId) { return Equals(t.id, targetOrId) || Equals(t.target, targetOrId); }

        public static Sequence Sequence() { return Add(new Sequence(), null); }
        public static int Kill(object targetOrId, bool complete = false)
        {
            var list = tweens.Where(t => Matches(t, targetOrId)).ToList();
            foreach (var t in list) t.Kill(complete);
            return list.Count;
        }
        public static int KillAll(bool complete = false) { var l = tweens.ToList(); foreach (var t in l) t.Kill(complete); return l.Count; }
        public static int Pause(object targetOrId) { var l = tweens.Where(t => Matches(t, targetOrId)).ToList(); foreach (var t in l) t.Pause(); return l.Count; }
        public static int Play(object targetOrId) { var l = tweens.Where(t => Matches(t, targetOrId)).ToList(); foreach (var t in l) t.Play(); return l.Count; }
        public static int Complete(object targetOrId) { var l = tweens.Where(t => Matches(t, targetOrId)).ToList(); foreach (var t in l) t.Complete(); return l.Count; }
        /// <summary>
        /// A paused tween counts as not tweening here, and the stub has no second parameter.
        /// DOTween's IsTweening, by default, counts any active tween, paused or not.
        /// </summary>
        public static bool IsTweening(object targetOrId) { return tweens.Any(t => Matches(t, targetOrId) && t.playing); }
        public static int TotalPlayingTweens() { return tweens.Count(t => t.playing); }

        public static TweenerCore<float> To(DOGetter<float> g, DOSetter<float> s, float end, float duration)
        {
            return Add(new TweenerCore<float>(g, s, end, duration, (a, b, t) => a + (b - a) * t, (a, b) => a + b, (a, b) => a - b, Math.Abs), null);
        }
        public static TweenerCore<int> To(DOGetter<int> g, DOSetter<int> s, int end, float duration)
        {
            return Add(new TweenerCore<int>(g, s, end, duration, (a, b, t) => (int)Math.Round(a + (b - a) * (double)t), (a, b) => a + b, (a, b) => a - b, a => Math.Abs(a)), null);
        }
        public static TweenerCore<long> To(DOGetter<long> g, DOSetter<long> s, long end, float duration)
        {
            return Add(new TweenerCore<long>(g, s, end, duration, (a, b, t) => (long)Math.Round(a + (b - a) * (double)t), (a, b) => a + b, (a, b) => a - b, a => Math.Abs(a)), null);
        }
        public static TweenerCore<Vector2> To(DOGetter<Vector2> g, DOSetter<Vector2> s, Vector2 end, float duration)
        {
            return Add(new TweenerCore<Vector2>(g, s, end, duration, (a, b, t) => a + (b - a) * t, (a, b) => a + b, (a, b) => a - b, a => a.magnitude), null);
        }
        public static TweenerCore<Vector3> To(DOGetter<Vector3> g, DOSetter<Vector3> s, Vector3 end, float duration)
        {
            return Add(new TweenerCore<Vector3>(g, s, end, duration, Vector3.LerpUnclamped, (a, b) => a + b, (a, b) => a - b, a => a.magnitude), null);
        }
        public static TweenerCore<Color> To(DOGetter<Color> g, DOSetter<Color> s, Color end, float duration)
        {
            return Add(new TweenerCore<Color>(g, s, end, duration, (a, b, t) => a + (b - a) * t, (a, b) => a + b, (a, b) => a - b, a => 1f), null);
        }
        internal static Tweener Action(object target, float duration, Action start, Action<float> apply)
        {
            return Add(new ActionTweener(duration, start, apply), target);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetId<T>(this T t, object id) where T : Tween { t.id = id; return t; }
        public static T SetTarget<T>(this T t, object target) where T : Tween { t.target = target; return t; }
        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops == 0 ? 1 : loops; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType type) where T : Tween { t.loops = loops == 0 ? 1 : loops; t.loopType = type; return t; }
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T SetAutoKill<T>(this T t, bool autoKill = true) where T : Tween { t.autoKill = autoKill; return t; }
        public static T SetSpeedBased<T>(this T t, bool speedBased = true) where T : Tween { t.speedBased = speedBased; return t; }
        public static T SetRelative<T>(this T t, bool relative = true) where T : Tween { t.relative = relative; return t; }
        public static T SetUpdate<T>(this T t, UpdateType type) where T : Tween { t.updateType = type; return t; }
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.independent = isIndependentUpdate; return t; }
        public static T SetUpdate<T>(this T t, UpdateType type, bool isIndependentUpdate) where T : Tween { t.updateType = type; t.independent = isIndependentUpdate; return t; }
        /// <summary>Turns the target to look ahead along a path tween (kept; paths orient in DOPath).</summary>
        public static T SetLookAt<T>(this T t, float lookAhead) where T : Tween { return t; }
        public static T OnComplete<T>(this T t, TweenCallback cb) where T : Tween { t.onComplete = cb; return t; }
        public static T OnUpdate<T>(this T t, TweenCallback cb) where T : Tween { t.onUpdate = cb; return t; }
        public static T OnStepComplete<T>(this T t, TweenCallback cb) where T : Tween { t.onStepComplete = cb; return t; }
        public static T OnStart<T>(this T t, TweenCallback cb) where T : Tween { t.onStart = cb; return t; }
        public static T OnKill<T>(this T t, TweenCallback cb) where T : Tween { t.onKill = cb; return t; }
        public static T OnPlay<T>(this T t, TweenCallback cb) where T : Tween { t.onPlay = cb; return t; }
        public static T OnPause<T>(this T t, TweenCallback cb) where T : Tween { t.onPause = cb; return t; }
    }
}
