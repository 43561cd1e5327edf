// Stand-in for Unity's coroutines, yield instructions, AsyncOperation and Invoke (engine): called members only.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    /// <summary>Resumes the coroutine after the given scaled seconds, no earlier than the next frame.</summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float _seconds;

        public WaitForSeconds(float seconds) => _seconds = seconds;
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    /// <summary>Yielded from a coroutine: checked every frame until keepWaiting is false.</summary>
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current => null;

        public bool MoveNext() => keepWaiting;

        public virtual void Reset() { }
    }

    public sealed class WaitForSecondsRealtime : CustomYieldInstruction
    {
        private double _until = -1;

        public WaitForSecondsRealtime(float time) => waitTime = time;

        public float waitTime { get; set; }

        public override bool keepWaiting
        {
            get
            {
                if (_until < 0) _until = Time.realtimeSinceStartup + waitTime;
                bool wait = Time.realtimeSinceStartup < _until;
                if (!wait) _until = -1;
                return wait;
            }
        }
    }

    /// <summary>
    /// A running routine. Nested IEnumerators run inside it; it waits on null (next frame),
    /// WaitForSeconds, WaitForEndOfFrame, another Coroutine or an AsyncOperation.
    /// </summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal static readonly List<Coroutine> Running = new List<Coroutine>();

        internal readonly MonoBehaviour _owner;
        private readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
        private object _wait;
        private int _waitFrame;
        private double _waitUntil;
        internal bool _done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            _owner = owner;
            _stack.Push(routine);
        }

        /// <summary>Runs the routine until its next wait, or its end.</summary>
        internal void Advance()
        {
            while (!_done && _stack.Count > 0)
            {
                IEnumerator top = _stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e, _owner);
                    break;
                }
                if (!more)
                {
                    _stack.Pop();
                    continue;
                }
                if (top.Current is IEnumerator nested)
                {
                    _stack.Push(nested);
                    continue;
                }
                _wait = top.Current;
                _waitFrame = Time.frameCount;
                if (_wait is WaitForSeconds seconds) _waitUntil = Time.time + seconds._seconds;
                return;
            }
            _done = true;
        }

        private bool Ready(bool endOfFrame)
        {
            switch (_wait)
            {
                case WaitForEndOfFrame _:
                    return endOfFrame;
                case Coroutine other:
                    return !endOfFrame && other._done;
                case AsyncOperation operation:
                    return !endOfFrame && operation.isDone;
                case WaitForSeconds _:
                    return !endOfFrame && Time.frameCount > _waitFrame && Time.time >= _waitUntil;
                default:
                    return !endOfFrame && Time.frameCount > _waitFrame;
            }
        }

        /// <summary>Resumes the waiting coroutines: after Update, or at the end of the frame.</summary>
        internal static void RunAll(bool endOfFrame)
        {
            foreach (var coroutine in Running.ToArray())
            {
                if (coroutine._done) continue;
                if (coroutine._owner == null || !coroutine._owner.gameObject.activeInHierarchy) coroutine._done = true;
                else if (coroutine.Ready(endOfFrame)) coroutine.Advance();
            }
            Running.RemoveAll(c => c._done);
        }
    }

    /// <summary>
    /// An operation that finishes later (scene load, web request). Awaitable, yieldable from a coroutine;
    /// a completed handler added after it is done runs at once. Stand-ins call Complete() on the main thread.
    /// </summary>
    public class AsyncOperation : YieldInstruction
    {
        private Action<AsyncOperation> _completed;
        private Awaitable _awaitable;

        public bool isDone { get; private set; }

        public float progress { get; internal set; }

        public bool allowSceneActivation { get; set; } = true;

        public event Action<AsyncOperation> completed
        {
            add
            {
                if (isDone) value(this);
                else _completed += value;
            }
            remove => _completed -= value;
        }

        public Awaitable.Awaiter GetAwaiter()
        {
            if (_awaitable == null)
            {
                _awaitable = new Awaitable();
                if (isDone) _awaitable.SetResult();
            }
            return _awaitable.GetAwaiter();
        }

        internal void Complete()
        {
            if (isDone) return;
            isDone = true;
            progress = 1f;
            Action<AsyncOperation> handlers = _completed;
            _completed = null;
            try
            {
                handlers?.Invoke(this);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            _awaitable?.SetResult();
        }
    }

    /// <summary>Pending Invoke / InvokeRepeating calls, run after Update in scaled time.</summary>
    internal sealed class Invocation
    {
        internal static readonly List<Invocation> All = new List<Invocation>();

        internal MonoBehaviour Owner;
        internal string Name;
        internal double Due;
        internal float Rate;
        internal bool Cancelled;

        internal static void Add(MonoBehaviour owner, string name, float delay, float rate)
        {
            All.Add(new Invocation { Owner = owner, Name = name, Due = Time.time + delay, Rate = rate });
        }

        internal static void Cancel(MonoBehaviour owner, string name)
        {
            foreach (var i in All.Where(i => i.Owner == owner && (name == null || i.Name == name))) i.Cancelled = true;
        }

        internal static void RunDue()
        {
            foreach (var i in All.ToArray())
            {
                if (i.Cancelled || Time.time < i.Due) continue;
                if (i.Owner == null)
                {
                    i.Cancelled = true;
                    continue;
                }
                if (i.Rate > 0f) i.Due = Math.Max(i.Due + i.Rate, Time.time);
                else i.Cancelled = true;
                var method = Messages.Find(i.Owner.GetType(), i.Name);
                if (method == null) Debug.LogError($"Trying to Invoke method: {i.Owner.GetType().Name}.{i.Name} couldn't be called.");
                else Messages.Call(i.Owner, method);
            }
            All.RemoveAll(i => i.Cancelled);
        }
    }
}
