// Stand-in for Unity's Awaitable and its main-thread SynchronizationContext (engine): called members only.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Threading;

namespace UnityEngine
{
    /// <summary>
    /// Something to await: a frame, seconds, the end of the frame, or an `async Awaitable` method.
    /// The waits may start on any thread; the engine completes them on the main thread during a
    /// Step and the continuation runs there.
    /// </summary>
    [AsyncMethodBuilder(typeof(AwaitableAsyncMethodBuilder))]
    public class Awaitable
    {
        // Waiting awaitables with the frame (next frame) or scaled time (seconds) they wait for.
        private static readonly List<(Awaitable awaitable, double at)> _nextFrame = new List<(Awaitable, double)>();
        private static readonly List<(Awaitable awaitable, double at)> _seconds = new List<(Awaitable, double)>();
        private static readonly List<(Awaitable awaitable, double at)> _endOfFrame = new List<(Awaitable, double)>();
        private static readonly object _waitLock = new object();

        private readonly object _lock = new object();
        private Action _continuation;
        private ExceptionDispatchInfo _error;
        private CancellationTokenRegistration _registration;
        internal Action _moveNext;

        public bool IsCompleted { get; private set; }

        public Awaiter GetAwaiter() => new Awaiter(this);

        public static Awaitable NextFrameAsync(CancellationToken cancellationToken = default)
        {
            var awaitable = Pending(cancellationToken);
            lock (_waitLock) _nextFrame.Add((awaitable, Time.frameCount));
            return awaitable;
        }

        public static Awaitable WaitForSecondsAsync(float seconds, CancellationToken cancellationToken = default)
        {
            var awaitable = Pending(cancellationToken);
            lock (_waitLock) _seconds.Add((awaitable, Time.time + seconds));
            return awaitable;
        }

        public static Awaitable EndOfFrameAsync(CancellationToken cancellationToken = default)
        {
            var awaitable = Pending(cancellationToken);
            lock (_waitLock) _endOfFrame.Add((awaitable, 0));
            return awaitable;
        }

        /// <summary>Completed at once on the main thread; from another thread, resumes in the next Step.</summary>
        public static Awaitable MainThreadAsync()
        {
            var awaitable = new Awaitable();
            if (EngineHost.IsMainThread) awaitable.SetResult();
            else EngineHost.Context.Post(_ => awaitable.SetResult(), null);
            return awaitable;
        }

        private static Awaitable Pending(CancellationToken token)
        {
            var awaitable = new Awaitable();
            if (token.CanBeCanceled)
            {
                awaitable._registration = token.Register(() =>
                {
                    var error = ExceptionDispatchInfo.Capture(new OperationCanceledException(token));
                    if (EngineHost.IsMainThread) awaitable.Complete(error);
                    else EngineHost.Context.Post(_ => awaitable.Complete(error), null);
                });
            }
            return awaitable;
        }

        internal static void ResumeNextFrame() => Resume(_nextFrame, e => e.at < Time.frameCount);

        internal static void ResumeSeconds() => Resume(_seconds, e => e.at <= Time.time);

        internal static void ResumeEndOfFrame() => Resume(_endOfFrame, _ => true);

        internal static void ClearAll()
        {
            lock (_waitLock)
            {
                _nextFrame.Clear();
                _seconds.Clear();
                _endOfFrame.Clear();
            }
        }

        private static void Resume(List<(Awaitable awaitable, double at)> waiting, Predicate<(Awaitable awaitable, double at)> ready)
        {
            List<(Awaitable awaitable, double at)> due;
            lock (_waitLock)
            {
                due = waiting.FindAll(ready);
                waiting.RemoveAll(ready);
            }
            foreach (var entry in due) entry.awaitable.SetResult();
        }

        internal void SetResult() => Complete(null);

        internal void SetException(Exception exception) => Complete(ExceptionDispatchInfo.Capture(exception));

        private void Complete(ExceptionDispatchInfo error)
        {
            Action continuation;
            lock (_lock)
            {
                if (IsCompleted) return;
                IsCompleted = true;
                _error = error;
                continuation = _continuation;
                _continuation = null;
            }
            _registration.Dispose();
            continuation?.Invoke();
        }

        private void OnCompleted(Action continuation)
        {
            lock (_lock)
            {
                if (!IsCompleted)
                {
                    // Several continuations can be chained on one instance here, and all of them
                    // run when it completes; Unity pools its Awaitable instances and supports
                    // awaiting each one only once.
                    _continuation += continuation;
                    return;
                }
            }
            if (EngineHost.IsMainThread) continuation();
            else EngineHost.Context.Post(_ => continuation(), null);
        }

        public readonly struct Awaiter : ICriticalNotifyCompletion
        {
            private readonly Awaitable _awaitable;

            internal Awaiter(Awaitable awaitable) => _awaitable = awaitable;

            public bool IsCompleted => _awaitable.IsCompleted;

            public void OnCompleted(Action continuation) => _awaitable.OnCompleted(continuation);

            public void UnsafeOnCompleted(Action continuation) => _awaitable.OnCompleted(continuation);

            public void GetResult() => _awaitable._error?.Throw();
        }

        /// <summary>Builds the Awaitable an `async Awaitable` method returns.</summary>
        public struct AwaitableAsyncMethodBuilder
        {
            private Awaitable _awaitable;

            public static AwaitableAsyncMethodBuilder Create() => new AwaitableAsyncMethodBuilder { _awaitable = new Awaitable() };

            public Awaitable Task => _awaitable;

            public void Start<TStateMachine>(ref TStateMachine stateMachine) where TStateMachine : IAsyncStateMachine => stateMachine.MoveNext();

            public void SetStateMachine(IAsyncStateMachine stateMachine) { }

            public void SetResult() => _awaitable.SetResult();

            public void SetException(Exception exception) => _awaitable.SetException(exception);

            public void AwaitOnCompleted<TAwaiter, TStateMachine>(ref TAwaiter awaiter, ref TStateMachine stateMachine)
                where TAwaiter : INotifyCompletion where TStateMachine : IAsyncStateMachine
            {
                awaiter.OnCompleted(MoveNextOf(ref stateMachine));
            }

            public void AwaitUnsafeOnCompleted<TAwaiter, TStateMachine>(ref TAwaiter awaiter, ref TStateMachine stateMachine)
                where TAwaiter : ICriticalNotifyCompletion where TStateMachine : IAsyncStateMachine
            {
                awaiter.UnsafeOnCompleted(MoveNextOf(ref stateMachine));
            }

            private Action MoveNextOf<TStateMachine>(ref TStateMachine stateMachine) where TStateMachine : IAsyncStateMachine
            {
                if (_awaitable._moveNext == null)
                {
                    IAsyncStateMachine boxed = stateMachine;
                    _awaitable._moveNext = boxed.MoveNext;
                }
                return _awaitable._moveNext;
            }
        }
    }

    /// <summary>
    /// The main thread's SynchronizationContext: posts from any thread run on the main thread in the
    /// next Step (what is posted while the queue runs waits for the Step after).
    /// </summary>
    internal sealed class MainThreadContext : SynchronizationContext
    {
        private readonly object _lock = new object();
        private List<(SendOrPostCallback callback, object state)> _queue = new List<(SendOrPostCallback, object)>();

        /// <summary>
        /// Send is not overridden, so it keeps the base SynchronizationContext behaviour and runs
        /// the callback at once on the calling thread. Unity's own context runs it on the main
        /// thread instead.
        /// </summary>
        public override void Post(SendOrPostCallback d, object state)
        {
            lock (_lock) _queue.Add((d, state));
        }

        public override SynchronizationContext CreateCopy() => this;

        internal void Pump()
        {
            List<(SendOrPostCallback callback, object state)> work;
            lock (_lock)
            {
                work = _queue;
                _queue = new List<(SendOrPostCallback, object)>();
            }
            foreach (var (callback, state) in work)
            {
                try
                {
                    callback(state);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }
    }
}
