// Stand-in for Android's main thread: a single-threaded loop that runs posted work and timers, and is the
// SynchronizationContext of that thread (so await resumes on it).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace Android.OS
{
    public sealed class Looper
    {
        public static Looper MainLooper { get; private set; }

        readonly Thread Thread;
        readonly Queue<Action> Work = new Queue<Action>();
        readonly List<(long Due, long Order, Action Action)> Timers = new List<(long, long, Action)>();
        readonly Stopwatch Clock = Stopwatch.StartNew();
        long Order;

        Looper() { Thread = Thread.CurrentThread; }

        /// <summary>Makes the calling thread the main thread.</summary>
        public static void PrepareMainLooper()
        {
            MainLooper = new Looper();
            SynchronizationContext.SetSynchronizationContext(new LooperSynchronizationContext(MainLooper));
        }

        public bool IsCurrentThread => Thread.CurrentThread == Thread;

        public void Post(Action action)
        {
            lock (Work) { Work.Enqueue(action); Monitor.PulseAll(Work); }
        }

        public void PostDelayed(Action action, TimeSpan delay)
        {
            lock (Work) { Timers.Add((Clock.ElapsedMilliseconds + (long)delay.TotalMilliseconds, Order++, action)); Monitor.PulseAll(Work); }
        }

        /// <summary>Runs one piece of due work; false when none is due.</summary>
        bool Run_One()
        {
            Action next = null;
            lock (Work)
            {
                if (Work.Count > 0) next = Work.Dequeue();
                else
                {
                    long now = Clock.ElapsedMilliseconds;
                    int best = -1;
                    for (int i = 0; i < Timers.Count; i++)
                        if (Timers[i].Due <= now && (best < 0 || Timers[i].Due < Timers[best].Due || (Timers[i].Due == Timers[best].Due && Timers[i].Order < Timers[best].Order))) best = i;
                    if (best >= 0) { next = Timers[best].Action; Timers.RemoveAt(best); }
                }
            }
            if (next == null) return false;
            try { next(); }
            catch (Exception ex)
            {
                // On Android this would end the process; here the handlers hear of it and the loop goes on.
                if (!Android.Runtime.AndroidEnvironment.RaiseThrowable(ex)) Console.Error.WriteLine("[crash] " + ex);
            }
            return true;
        }

        void Wait_For_Work(int milliseconds)
        {
            lock (Work) { if (Work.Count == 0 && milliseconds > 0) Monitor.Wait(Work, milliseconds); }
        }

        /// <summary>Runs the loop for the given time (timers fire as they fall due).</summary>
        public void RunFor(TimeSpan time)
        {
            long end = Clock.ElapsedMilliseconds + (long)time.TotalMilliseconds;
            while (Clock.ElapsedMilliseconds < end)
                if (!Run_One()) Wait_For_Work((int)Math.Min(10, end - Clock.ElapsedMilliseconds));
        }

        /// <summary>Runs until nothing has been due for Settle (work of other threads may still post), at most Limit.</summary>
        public void RunUntilIdle(int Settle_Milliseconds = 150, int Limit_Milliseconds = 15000)
        {
            long end = Clock.ElapsedMilliseconds + Limit_Milliseconds;
            long quiet_since = Clock.ElapsedMilliseconds;
            while (Clock.ElapsedMilliseconds < end)
            {
                if (Run_One()) { quiet_since = Clock.ElapsedMilliseconds; continue; }
                if (Clock.ElapsedMilliseconds - quiet_since >= Settle_Milliseconds) return;
                Wait_For_Work(5);
            }
        }
    }

    sealed class LooperSynchronizationContext : SynchronizationContext
    {
        readonly Looper Looper;
        public LooperSynchronizationContext(Looper looper) { Looper = looper; }
        public override void Post(SendOrPostCallback d, object state) => Looper.Post(() => d(state));

        public override void Send(SendOrPostCallback d, object state)
        {
            if (Looper.IsCurrentThread) { d(state); return; }
            using (var done = new ManualResetEventSlim())
            {
                Looper.Post(() => { try { d(state); } finally { done.Set(); } });
                done.Wait();
            }
        }

        public override SynchronizationContext CreateCopy() => this;
    }
}
