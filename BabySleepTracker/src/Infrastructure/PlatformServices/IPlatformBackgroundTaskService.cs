/*
 * Runs work as a platform background task, with overloads for synchronous and asynchronous work.
 */
using System;
using System.Threading.Tasks;

namespace BabySleepTracker.Infrastructure.PlatformServices
{
    public interface IPlatformBackgroundTaskService
    {
        void RunBackgroundTask(Action action);
        /// <summary>
        /// Both overloads return void, so the caller cannot await the work.
        /// </summary>
        void RunBackgroundTask(Func<Task> action);
    }
}
