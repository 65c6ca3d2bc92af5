// Stand-in for Android's main Looper: the single UI thread with its message queue; the host and tests post to it and wait for it to go idle.
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Threading;

namespace Android.OS
{
    public sealed class Looper
    {
        static readonly Lazy<Looper> s_main = new Lazy<Looper>(() => new Looper());
        readonly object _lock = new object();
        readonly Queue<Action> _queue = new Queue<Action>();
        readonly List<(DateTime Due, Action Action)> _delayed = new List<(DateTime, Action)>();
        readonly Thread _thread;
        bool _running;
        DateTime _lastWork = DateTime.UtcNow;

        Looper()
        {
            // Android's main looper runs on the process's main thread, but here the loop gets its
            // own background thread, so it ends with the process rather than keeping it alive.
            _thread = new Thread(Loop) { IsBackground = true, Name = "main" };
            _thread.Start();
        }

        public static Looper MainLooper => s_main.Value;

        public bool IsCurrentThread => Thread.CurrentThread == _thread;

        /// <summary>Exceptions that escaped a posted action (on a device they would end the app).</summary>
        public List<Exception> Errors { get; } = new List<Exception>();

        internal event Action ItemDone;

        public void Post(Action action) => PostDelayed(action, TimeSpan.Zero);

        public void PostDelayed(Action action, TimeSpan delay)
        {
            lock (_lock)
            {
                if (delay <= TimeSpan.Zero)
                    _queue.Enqueue(action);
                else
                    _delayed.Add((DateTime.UtcNow + delay, action));
                Monitor.PulseAll(_lock);
            }
        }

        /// <summary>Runs the action on the loop and waits for it; its exception is rethrown here.</summary>
        public void Invoke(Action action)
        {
            if (IsCurrentThread)
            {
                action();
                return;
            }
            Exception error = null;
            using (var done = new ManualResetEventSlim())
            {
                Post(() =>
                {
                    try
                    {
                        action();
                    }
                    catch (Exception ex)
                    {
                        error = ex;
                    }
                    finally
                    {
                        done.Set();
                    }
                });
                done.Wait();
            }
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
        }

        public T Invoke<T>(Func<T> func)
        {
            T result = default;
            Invoke(() => { result = func(); });
            return result;
        }

        /// <summary>
        /// Waits until nothing is queued or running, no delayed action is due within <paramref name="quiet"/>,
        /// and the loop has done no work for <paramref name="quiet"/>. Returns false on timeout.
        /// </summary>
        public bool WaitIdle(TimeSpan quiet, TimeSpan timeout)
        {
            var end = DateTime.UtcNow + timeout;
            lock (_lock)
            {
                while (true)
                {
                    var now = DateTime.UtcNow;
                    var busyUntil = _lastWork + quiet;
                    foreach (var d in _delayed)
                    {
                        if (d.Due < now + quiet && d.Due + quiet > busyUntil)
                            busyUntil = d.Due + quiet;
                    }
                    if (!_running && _queue.Count == 0 && busyUntil <= now)
                        return true;
                    if (now >= end)
                        return false;
                    var wait = (_running || _queue.Count > 0 ? end : (busyUntil < end ? busyUntil : end)) - now;
                    Monitor.Wait(_lock, wait < TimeSpan.FromMilliseconds(1) ? TimeSpan.FromMilliseconds(1) : wait);
                }
            }
        }

        public bool WaitIdle() => WaitIdle(TimeSpan.FromMilliseconds(200), TimeSpan.FromSeconds(30));

        void Loop()
        {
            SynchronizationContext.SetSynchronizationContext(new LooperSynchronizationContext(this));
            while (true)
            {
                Action next;
                lock (_lock)
                {
                    while (true)
                    {
                        var now = DateTime.UtcNow;
                        var first = DateTime.MaxValue;
                        for (var i = 0; i < _delayed.Count; i++)
                        {
                            if (_delayed[i].Due <= now)
                            {
                                _queue.Enqueue(_delayed[i].Action);
                                _delayed.RemoveAt(i--);
                            }
                            else if (_delayed[i].Due < first)
                            {
                                first = _delayed[i].Due;
                            }
                        }
                        if (_queue.Count > 0)
                        {
                            next = _queue.Dequeue();
                            _running = true;
                            break;
                        }
                        if (first == DateTime.MaxValue)
                            Monitor.Wait(_lock);
                        else
                            Monitor.Wait(_lock, first - now);
                    }
                }
                try
                {
                    next();
                    ItemDone?.Invoke();
                }
                catch (Exception ex)
                {
                    lock (Errors)
                        Errors.Add(ex);
                    Console.Error.WriteLine("Unhandled exception on the UI thread: " + ex);
                }
                finally
                {
                    lock (_lock)
                    {
                        _running = false;
                        _lastWork = DateTime.UtcNow;
                        Monitor.PulseAll(_lock);
                    }
                }
            }
        }

        sealed class LooperSynchronizationContext : SynchronizationContext
        {
            readonly Looper _looper;

            public LooperSynchronizationContext(Looper looper)
            {
                _looper = looper;
            }

            public override void Post(SendOrPostCallback d, object state) => _looper.Post(() => d(state));

            public override void Send(SendOrPostCallback d, object state) => _looper.Invoke(() => d(state));

            public override SynchronizationContext CreateCopy() => this;
        }
    }
}
