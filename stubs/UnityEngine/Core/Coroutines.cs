// Stand-in for Unity's coroutine types: Coroutine, YieldInstruction, WaitForSeconds(Realtime), WaitForEndOfFrame, WaitForFixedUpdate, WaitUntil/WaitWhile, CustomYieldInstruction, AsyncOperation.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Yield types read by the host's frame loop: Coroutine.Step runs a routine to its next yield
    /// and records the wait, and Ready tests it each pass, with nested enumerators kept on a stack.
    /// </summary>
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float _seconds;
        public WaitForSeconds(float seconds) { _seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        float _until = -1f;
        public float waitTime { get; set; }
        public WaitForSecondsRealtime(float time) { waitTime = time; }
        public override bool keepWaiting
        {
            get
            {
                if (_until < 0) _until = Time.realtimeSinceStartup + waitTime;
                if (Time.realtimeSinceStartup < _until) return true;
                _until = -1f;
                return false;
            }
        }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> _predicate;
        public WaitUntil(Func<bool> predicate) { _predicate = predicate; }
        public override bool keepWaiting => !_predicate();
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> _predicate;
        public WaitWhile(Func<bool> predicate) { _predicate = predicate; }
        public override bool keepWaiting => _predicate();
    }

    public class AsyncOperation : YieldInstruction
    {
        bool _done;
        public virtual bool isDone => _done;
        /// <summary>
        /// Progress jumps straight from 0 to 1 in this stub, unlike Unity, which reports
        /// intermediate values while the operation runs.
        /// </summary>
        public virtual float progress => isDone ? 1f : 0f;
        public event Action<AsyncOperation> completed;

        internal void Complete()
        {
            _done = true;
            completed?.Invoke(this);
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour _owner;
        internal readonly IEnumerator _root;
        internal readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
        internal string _methodName;
        internal bool _done;
        // what it waits for
        internal int _resumeFrame;
        internal float _resumeTime = -1f;
        internal bool _endOfFrame;
        internal object _waitOn;

        internal Coroutine(MonoBehaviour owner, IEnumerator root)
        {
            _owner = owner;
            _root = root;
            _stack.Push(root);
        }

        internal void Stop()
        {
            _done = true;
            _owner?._coroutines.Remove(this);
        }

        internal bool Ready(bool endOfFramePhase)
        {
            if (_done || _endOfFrame != endOfFramePhase) return false;
            if (endOfFramePhase) return true;
            if (Time.frameCount < _resumeFrame) return false;
            if (_resumeTime >= 0 && Time.time + 1e-4f < _resumeTime) return false;
            switch (_waitOn)
            {
                case CustomYieldInstruction cy: return !cy.keepWaiting;
                case AsyncOperation op: return op.isDone;
                case Coroutine c: return c._done;
            }
            return true;
        }

        // Runs the routine until its next yield (or its end).
        internal void Step()
        {
            _resumeTime = -1f; _endOfFrame = false; _waitOn = null;
            while (!_done)
            {
                IEnumerator top = _stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e)
                {
                    EngineHost.LogException(e);
                    Stop();
                    return;
                }
                if (_done) return;
                if (!more)
                {
                    _stack.Pop();
                    if (_stack.Count == 0) { Stop(); return; }
                    continue;
                }
                object y = top.Current;
                _resumeFrame = Time.frameCount + 1;
                switch (y)
                {
                    case null: return;
                    case WaitForSeconds w: _resumeTime = Time.time + w._seconds; return;
                    case WaitForEndOfFrame _: _endOfFrame = true; return;
                    case CustomYieldInstruction cy: _waitOn = cy; _resumeFrame = 0; if (cy.keepWaiting) return; _waitOn = null; continue;
                    case AsyncOperation op: _waitOn = op; _resumeFrame = 0; if (!op.isDone) return; _waitOn = null; continue;
                    case Coroutine c: _waitOn = c; _resumeFrame = 0; if (!c._done) return; _waitOn = null; continue;
                    case IEnumerator nested: _stack.Push(nested); continue;
                    // Any other yielded value, WaitForFixedUpdate included, resumes on the next
                    // frame here, unlike Unity, which resumes a WaitForFixedUpdate after the
                    // fixed-timestep update.
                    default: return;
                }
            }
        }
    }
}
