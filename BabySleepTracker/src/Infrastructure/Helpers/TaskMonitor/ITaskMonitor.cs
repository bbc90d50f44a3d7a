/*
 * Wraps a Task and exposes its status as flags plus its exception details and an optional name.
 * Start and CancelCallbacks are the only actions.
 */
using System;
using System.Threading.Tasks;

namespace BabySleepTracker.Infrastructure.Helpers.TaskMonitor
{
    public interface ITaskMonitor
    {
        Task Task { get; }
        /// <summary>
        /// TaskCompleted is a separate Task from the watched Task.
        /// </summary>
        Task TaskCompleted { get; }
        TaskStatus Status { get; }
        bool IsNotStarted { get; }
        bool IsCompleted { get; }
        bool IsNotCompleted { get; }
        bool IsSuccessfullyCompleted { get; }
        bool IsCanceled { get; }
        bool IsFaulted { get; }
        string Name { get; }
        bool HasName { get; }
        AggregateException Exception { get; }
        Exception InnerException { get; }
        string ErrorMessage { get; }

        void Start();
        void CancelCallbacks();
    }

    /// <summary>
    /// Adds Result; the out parameter makes the interface covariant in TResult.
    /// </summary>
    public interface ITaskMonitor<out TResult> : ITaskMonitor
    {
        TResult Result { get; }
    }
}
