// Stands in for the phone platform: the UI ("main") thread with its message queue and timers, and the
// synchronization context that brings async continuations back to it.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.ExceptionServices;
using System.Threading;

namespace PhoneStandIn
{
    /// <summary>One thread that runs posted work in order, fires timers, and after each drained batch runs a
    /// "frame" pass (the platform's layout/appearing pass). Tracks when it last did something, for idleness.</summary>
    internal sealed class MainLoop : IDisposable
    {
        private sealed class LoopTimer
        {
            public TimeSpan Interval;
            public Func<bool> Callback;
            public long DueMs;
            public bool Fired;
            public bool CountsAsActivity;
        }

        private readonly object gate = new object();
        private readonly Queue<Action> queue = new Queue<Action>();
        private readonly List<LoopTimer> timers = new List<LoopTimer>();
        private readonly Stopwatch clock = Stopwatch.StartNew();
        private readonly Thread thread;
        private readonly MainContext context;
        private bool stopping, busy, framePending;
        private long lastActivityMs;

        /// <summary>Runs on the main thread whenever the queue has drained; returns true if it changed anything.</summary>
        public Func<bool> Frame;
        public Action<Exception> Error;

        public MainLoop()
        {
            context = new MainContext(this);
            thread = new Thread(Run) { IsBackground = true, Name = "phone-main" };
            thread.Start();
        }

        public long NowMs => clock.ElapsedMilliseconds;
        public long LastActivityMs { get { lock (gate) { return lastActivityMs; } } }
        public bool IsMainThread => Thread.CurrentThread == thread;

        /// <summary>Nothing queued or running, no frame pass due, and no timer waiting for its first tick within 5 s
        /// (a one-shot delay is work still to come; a timer that has ticked before is a repeating one).</summary>
        public bool IsQuiet
        {
            get
            {
                lock (gate)
                {
                    if (queue.Count > 0 || busy || framePending) return false;
                    foreach (var t in timers)
                    {
                        if ((!t.Fired || t.CountsAsActivity) && t.DueMs - NowMs <= 5000) return false;
                    }
                    return true;
                }
            }
        }

        public void Touch() { lock (gate) { lastActivityMs = NowMs; } }

        public void Post(Action action)
        {
            lock (gate)
            {
                if (stopping) return;
                queue.Enqueue(action);
                lastActivityMs = NowMs;
                Monitor.PulseAll(gate);
            }
        }

        public void StartTimer(TimeSpan interval, Func<bool> callback, bool countsAsActivity = false)
        {
            lock (gate)
            {
                if (stopping) return;
                timers.Add(new LoopTimer { Interval = interval, Callback = callback, DueMs = NowMs + (long)interval.TotalMilliseconds, CountsAsActivity = countsAsActivity });
                lastActivityMs = NowMs;
                Monitor.PulseAll(gate);
            }
        }

        /// <summary>Runs the function on the main thread and waits for its result (inline when already there);
        /// throws TimeoutException if the main thread has not run it within the timeout (time during which
        /// <paramref name="excused"/> holds does not count).</summary>
        public T Invoke<T>(Func<T> function, int timeoutMs = Timeout.Infinite, Func<bool> excused = null)
        {
            if (IsMainThread) return function();
            T result = default(T);
            Exception error = null;
            using (var done = new ManualResetEventSlim())
            {
                Post(() =>
                {
                    try { result = function(); }
                    catch (Exception ex) { error = ex; }
                    finally { done.Set(); }
                });
                long start = NowMs;
                while (!done.Wait(100))
                {
                    lock (gate) { if (stopping) throw new ObjectDisposedException("phone"); }
                    if (excused != null && excused()) start = NowMs;
                    if (timeoutMs != Timeout.Infinite && NowMs - start > timeoutMs) throw new TimeoutException("the main thread did not respond");
                }
            }
            if (error != null) ExceptionDispatchInfo.Capture(error).Throw();
            return result;
        }

        private void Run()
        {
            SynchronizationContext.SetSynchronizationContext(context);
            while (true)
            {
                Action item = null;
                LoopTimer timer = null;
                bool frame = false;
                lock (gate)
                {
                    while (true)
                    {
                        if (stopping) return;
                        if (queue.Count > 0) { item = queue.Dequeue(); break; }
                        long now = NowMs, wait = -1;
                        foreach (var t in timers)
                        {
                            if (t.DueMs <= now) { timer = t; break; }
                            long left = t.DueMs - now;
                            if (wait < 0 || left < wait) wait = left;
                        }
                        if (timer != null) { timers.Remove(timer); break; }
                        if (framePending) { framePending = false; frame = true; break; }
                        Monitor.Wait(gate, wait < 0 ? Timeout.Infinite : (int)Math.Min(wait, int.MaxValue));
                    }
                    busy = true;
                }
                bool activity = item != null;
                try
                {
                    if (item != null) item();
                    else if (frame) activity = Frame != null && Frame();
                    else
                    {
                        activity = !timer.Fired || timer.CountsAsActivity;
                        timer.Fired = true;
                        if (timer.Callback())
                        {
                            lock (gate)
                            {
                                timer.DueMs = NowMs + Math.Max(1, (long)timer.Interval.TotalMilliseconds);
                                if (!stopping) timers.Add(timer);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    activity = true;
                    Error?.Invoke(ex);
                }
                lock (gate)
                {
                    busy = false;
                    if (activity) { lastActivityMs = NowMs; framePending = true; }
                    else if (!frame && timer != null) framePending = true;
                }
            }
        }

        public void Dispose()
        {
            lock (gate)
            {
                stopping = true;
                queue.Clear();
                timers.Clear();
                Monitor.PulseAll(gate);
            }
            if (!IsMainThread) thread.Join(2000);
        }

        /// <summary>Posts continuations back onto the main loop, as the platform's UI context does.</summary>
        private sealed class MainContext : SynchronizationContext
        {
            private readonly MainLoop loop;
            public MainContext(MainLoop loop) { this.loop = loop; }
            public override void Post(SendOrPostCallback d, object state) { loop.Post(() => d(state)); }
            public override void Send(SendOrPostCallback d, object state) { loop.Invoke(() => { d(state); return 0; }); }
            public override SynchronizationContext CreateCopy() { return this; }
        }
    }
}
