// Stand-in for DOTween (DG.Tweening): tweens and sequences that advance with the engine stand-in's frames; only the members the game calls.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public enum LoopType { Restart, Yoyo, Incremental }
    public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd, LocalAxisAdd }
    public enum PathType { Linear, CatmullRom }
    public enum PathMode { Ignore, Full3D, TopDown2D, Sidescroller2D }
    // Unset means the default ease (OutQuad).
    public enum Ease { Unset, Linear, OutSine, OutQuad, InBack, OutBack }

    public abstract class Tween
    {
        internal object target;
        internal float delay, delayDone, duration, position;
        internal int loops = 1, lastLoop;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal bool speedBased, started, playing = true, active = true, complete;
        internal Sequence parent;
        internal readonly int createdFrame;
        internal TweenCallback onStart, onUpdate, onComplete;

        protected Tween()
        {
            createdFrame = Time.frameCount;
            DOTweenRunner.Add(this);
        }

        internal float FullDuration => loops < 0 ? float.PositiveInfinity : duration * loops;
        internal bool TargetDestroyed => target is UnityEngine.Object o && o == null;

        // Reads the start values (the first time the tween plays, after its delay).
        internal abstract void Startup();
        // Shows the state at time t (0..duration) of loop number loop.
        internal abstract void Render(int loop, float t);

        internal void EnsureStarted()
        {
            if (started) return;
            started = true;
            Startup();
            onStart?.Invoke();
        }

        // Frame step of a tween that is not inside a sequence.
        internal void Advance(float dt)
        {
            if (!playing) return;
            if (delayDone < delay)
            {
                delayDone += dt;
                if (delayDone < delay) return;
                dt = delayDone - delay;
            }
            EnsureStarted();
            Goto(position + dt);
        }

        // Moves to time pos counted over all loops; fires OnUpdate and, at the end of the last loop, OnComplete.
        internal void Goto(float pos)
        {
            position = pos;
            bool done = loops >= 0 && pos >= FullDuration;
            int loop = done ? loops - 1 : duration > 0 ? (int)(pos / duration) : 0;
            Render(loop, done ? duration : pos - loop * duration);
            lastLoop = loop;
            if (!active) return;
            onUpdate?.Invoke();
            if (done && active && !complete)
            {
                complete = true;
                playing = false;
                onComplete?.Invoke();
            }
        }

        // Back to the start state, ready to play again (a looping sequence restarting its children).
        internal virtual void Rewind()
        {
            if (started) Render(0, 0f);
            position = 0f;
            lastLoop = 0;
            complete = false;
            playing = true;
        }

        internal virtual void Stop()
        {
            active = false;
            playing = false;
        }

        internal static float Evaluate(Ease ease, float t)
        {
            const float s = 1.70158f;
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.OutSine: return (float)Math.Sin(t * Math.PI / 2);
                case Ease.InBack: return t * t * ((s + 1) * t - s);
                case Ease.OutBack: t -= 1; return t * t * ((s + 1) * t + s) + 1;
                default: return 1 - (1 - t) * (1 - t);
            }
        }
    }

    public abstract class Tweener : Tween
    {
    }

    // A tween of one value from its start (read by the getter) to an end value.
    internal class ValueTweener<T> : Tweener
    {
        readonly Func<T> getter;
        readonly Action<T> setter;
        readonly Func<T, T, float, T> lerp;
        readonly Func<T, T, float> distance;
        T start, end;

        internal ValueTweener(Func<T> getter, Action<T> setter, T end, float duration, Func<T, T, float, T> lerp, Func<T, T, float> distance)
        {
            this.getter = getter;
            this.setter = setter;
            this.end = end;
            this.duration = duration;
            this.lerp = lerp;
            this.distance = distance;
        }

        internal override void Startup()
        {
            start = getter();
            if (speedBased) duration = duration > 0 ? distance(start, end) / duration : 0f;
        }

        internal override void Render(int loop, float t)
        {
            float f = duration > 0 ? t / duration : 1f;
            if (loopType == LoopType.Yoyo && loop % 2 == 1) f = 1 - f;
            float e = Evaluate(ease, f);
            setter(lerp(start, end, loopType == LoopType.Incremental ? loop + e : e));
        }
    }

    public sealed class Sequence : Tween
    {
        class Item { public float at; public Tween tween; public TweenCallback callback; public bool fired; }

        readonly List<Item> items = new List<Item>();
        float lastStart;

        internal Sequence() { ease = Ease.Linear; }

        Sequence Add(float at, Tween t, TweenCallback callback)
        {
            if (t != null)
            {
                t.parent = this;
                // A nested tween with infinite loops has an infinite FullDuration, which makes the
                // whole sequence endless here; DOTween changes such nested loops to 1.
                duration = Math.Max(duration, at + t.delay + t.FullDuration);
            }
            items.Add(new Item { at = at, tween = t, callback = callback });
            return this;
        }

        public Sequence Append(Tween t) { lastStart = duration; return Add(duration, t, null); }
        public Sequence Join(Tween t) => Add(lastStart, t, null);
        public Sequence AppendInterval(float interval) { lastStart = duration; duration += interval; return this; }
        public Sequence AppendCallback(TweenCallback callback) { lastStart = duration; return Add(duration, null, callback); }
        public Sequence InsertCallback(float at, TweenCallback callback) { duration = Math.Max(duration, at); return Add(at, null, callback); }

        internal override void Startup() { }

        /// <summary>
        /// The sequence's own ease is never applied, because time goes to the children unchanged;
        /// SetEase on a sequence has no effect here, while DOTween eases the whole sequence
        /// timeline.
        /// </summary>
        internal override void Render(int loop, float t)
        {
            if (loop != lastLoop)
            {
                PlayTo(duration);
                for (int i = items.Count - 1; i >= 0; i--)
                {
                    items[i].fired = false;
                    items[i].tween?.Rewind();
                }
            }
            PlayTo(loopType == LoopType.Yoyo && loop % 2 == 1 ? duration - t : t);
        }

        void PlayTo(float t)
        {
            foreach (var item in items)
            {
                if (!active) return;
                if (item.callback != null)
                {
                    if (!item.fired && t >= item.at)
                    {
                        item.fired = true;
                        item.callback();
                    }
                    continue;
                }
                var tw = item.tween;
                float local = t - item.at - tw.delay;
                if (!tw.active || tw.complete || local < 0) continue;
                if (tw.TargetDestroyed) { tw.Stop(); continue; }
                tw.EnsureStarted();
                tw.Goto(Math.Min(local, tw.FullDuration));
            }
        }

        internal override void Rewind()
        {
            base.Rewind();
            foreach (var item in items)
            {
                item.fired = false;
                item.tween?.Rewind();
            }
        }

        internal override void Stop()
        {
            base.Stop();
            foreach (var item in items) item.tween?.Stop();
        }
    }

    // Hidden object whose Update advances every tween that is not inside a sequence.
    internal sealed class DOTweenRunner : MonoBehaviour
    {
        static DOTweenRunner instance;
        readonly List<Tween> tweens = new List<Tween>();

        internal static DOTweenRunner Instance
        {
            get
            {
                if (instance == null)
                {
                    var go = new GameObject("[DOTween]");
                    UnityEngine.Object.DontDestroyOnLoad(go);
                    instance = go.AddComponent<DOTweenRunner>();
                }
                return instance;
            }
        }

        internal static void Add(Tween t) => Instance.tweens.Add(t);

        internal static void KillTarget(object target)
        {
            foreach (var t in Instance.tweens)
                if (t.parent == null && t.active && ReferenceEquals(t.target, target)) t.Kill();
        }

        void Update()
        {
            float dt = Time.deltaTime;
            int frame = Time.frameCount;
            foreach (var t in tweens.ToArray())
            {
                if (!t.active || t.parent != null || t.createdFrame == frame) continue;
                if (t.TargetDestroyed) { t.Stop(); continue; }
                try
                {
                    t.Advance(dt);
                }
                catch (Exception e)
                {
                    // As DOTween's safe mode: a tween that fails (e.g. its object is gone) is dropped.
                    Debug.LogWarning("DOTween: tween dropped after an error: " + e.Message);
                    t.Stop();
                }
                // Every finished tween is killed here, as DOTween does with its default autoKill.
                // No setting keeps it alive, so Play cannot restart it afterwards.
                if (t.complete) t.Stop();
            }
            tweens.RemoveAll(t => !t.active || t.parent != null);
        }
    }
}
