/*
 * Stand-in for the phone's main (UI) thread: one work queue and a list of timers that the host
 * pumps on a single thread, the way the Android looper runs the app. Work posted from other
 * threads waits here until the host pumps. The timers follow the dispatcher's clock, which runs
 * with real time and can be moved forward by a test.
 */
using System.Diagnostics;

namespace BabySleepTracker.Host;

public sealed class MainThreadDispatcher
{
    private readonly object _gate = new();
    private readonly Queue<Action> _queue = new();
    private readonly List<(TimeSpan Due, TimeSpan Interval, Func<bool> Callback)> _timers = new();
    private readonly Stopwatch _clock = Stopwatch.StartNew();
    private TimeSpan _skipped;
    private Thread _thread;

    /// <summary>
    /// The process has one main thread, as a phone has: every session runs on this dispatcher,
    /// so a timer that the app started once (and keeps a static flag for) keeps running.
    /// </summary>
    public static MainThreadDispatcher Main { get; } = new();

    private MainThreadDispatcher()
    {
        _thread = Thread.CurrentThread;
        Context = new DispatcherContext(this);
    }

    /// <summary>The dispatcher's clock: real time since start plus what Advance added.</summary>
    public TimeSpan Now
    {
        get { lock (_gate) return _clock.Elapsed + _skipped; }
    }

    /// <summary>How far Advance has moved the clock ahead of real time.</summary>
    public TimeSpan Skipped
    {
        get { lock (_gate) return _skipped; }
    }

    public SynchronizationContext Context { get; }

    /// <summary>The thread the app runs on: the one that pumps (or last pumped) this dispatcher.</summary>
    public bool IsMainThread => Thread.CurrentThread == _thread;

    /// <summary>Called for an exception that escapes a work item (on a phone it would end the app).</summary>
    public Action<Exception> OnError { get; set; } = e => Console.Error.WriteLine(e);

    /// <summary>Called after the queue runs empty, before the dispatcher waits.</summary>
    public Action OnQueueDrained { get; set; }

    public void Post(Action action)
    {
        lock (_gate)
        {
            _queue.Enqueue(action);
            Monitor.PulseAll(_gate);
        }
    }

    public void StartTimer(TimeSpan interval, Func<bool> callback)
    {
        lock (_gate)
        {
            _timers.Add((_clock.Elapsed + _skipped + interval, interval, callback));
            Monitor.PulseAll(_gate);
        }
    }

    /// <summary>Moves the clock forward, so that timers due within that time fire on the next pump.</summary>
    public void Advance(TimeSpan time)
    {
        lock (_gate)
        {
            _skipped += time;
            Monitor.PulseAll(_gate);
        }
    }

    /// <summary>Runs a piece of work as the main thread, on the calling thread; its exceptions go to the caller.</summary>
    public T RunHere<T>(Func<T> work)
    {
        var previousContext = SynchronizationContext.Current;
        _thread = Thread.CurrentThread;
        SynchronizationContext.SetSynchronizationContext(Context);
        try
        {
            return work();
        }
        finally
        {
            SynchronizationContext.SetSynchronizationContext(previousContext);
        }
    }

    /// <summary>
    /// Runs queued work and due timers on the calling thread until nothing has run for
    /// <paramref name="quiet"/> (work started on other threads gets that long to post back),
    /// or until <paramref name="budget"/> is spent. Returns false when the budget ran out.
    /// </summary>
    public bool RunUntilIdle(TimeSpan budget, TimeSpan quiet)
    {
        var started = Stopwatch.StartNew();
        var lastWork = TimeSpan.Zero;
        var previousContext = SynchronizationContext.Current;
        _thread = Thread.CurrentThread;
        SynchronizationContext.SetSynchronizationContext(Context);
        try
        {
            while (true)
            {
                if (RunPending())
                {
                    lastWork = started.Elapsed;
                    continue;
                }

                OnQueueDrained?.Invoke();
                if (HasWork())
                {
                    continue;
                }

                if (started.Elapsed - lastWork >= quiet)
                {
                    return true;
                }

                if (started.Elapsed >= budget)
                {
                    return false;
                }

                Wait(quiet - (started.Elapsed - lastWork));
            }
        }
        finally
        {
            SynchronizationContext.SetSynchronizationContext(previousContext);
        }
    }

    /// <summary>Runs what is queued now and the timers that are due. Returns whether anything ran.</summary>
    private bool RunPending()
    {
        var ran = false;
        while (true)
        {
            Action next;
            lock (_gate)
            {
                if (_queue.Count == 0)
                {
                    break;
                }

                next = _queue.Dequeue();
            }

            Run(next);
            ran = true;
        }

        List<(TimeSpan Due, TimeSpan Interval, Func<bool> Callback)> due;
        lock (_gate)
        {
            var now = _clock.Elapsed + _skipped;
            due = _timers.Where(t => t.Due <= now).OrderBy(t => t.Due).ToList();
            _timers.RemoveAll(t => t.Due <= now);
        }

        foreach (var timer in due)
        {
            var again = false;
            Run(() => again = timer.Callback());
            if (again)
            {
                lock (_gate)
                {
                    // A timer that is far behind (after Advance) catches up one interval per pump.
                    _timers.Add((timer.Due + timer.Interval, timer.Interval, timer.Callback));
                }
            }

            ran = true;
        }

        return ran;
    }

    private bool HasWork()
    {
        lock (_gate)
        {
            var now = _clock.Elapsed + _skipped;
            return _queue.Count > 0 || _timers.Any(t => t.Due <= now);
        }
    }

    private void Wait(TimeSpan longest)
    {
        lock (_gate)
        {
            if (_queue.Count > 0)
            {
                return;
            }

            var now = _clock.Elapsed + _skipped;
            foreach (var timer in _timers)
            {
                if (timer.Due - now < longest)
                {
                    longest = timer.Due - now;
                }
            }

            if (longest > TimeSpan.Zero)
            {
                Monitor.Wait(_gate, longest);
            }
        }
    }

    private void Run(Action action)
    {
        try
        {
            action();
        }
        catch (Exception exception)
        {
            OnError?.Invoke(exception);
        }
    }

    /// <summary>What `await` on the main thread uses to come back to it.</summary>
    private sealed class DispatcherContext : SynchronizationContext
    {
        private readonly MainThreadDispatcher _dispatcher;

        public DispatcherContext(MainThreadDispatcher dispatcher) => _dispatcher = dispatcher;

        public override void Post(SendOrPostCallback d, object state) => _dispatcher.Post(() => d(state));

        public override void Send(SendOrPostCallback d, object state)
        {
            if (_dispatcher.IsMainThread)
            {
                d(state);
                return;
            }

            using var done = new ManualResetEventSlim();
            _dispatcher.Post(() =>
            {
                try
                {
                    d(state);
                }
                finally
                {
                    done.Set();
                }
            });
            done.Wait();
        }

        public override SynchronizationContext CreateCopy() => this;
    }
}
