using System;
using System.Threading.Tasks;
using BabySleepTracker.Infrastructure.Services;

namespace BabySleepTracker.Infrastructure.Extensions
{
    public static class TaskExtensions
    {
        /// <summary>
        /// Runs the task without awaiting it. A failure is logged and handed to callback, if any,
        /// so it never goes unobserved.
        /// </summary>
        public static async void FireAndForget(this Task task, Action<Exception> callback = null)
        {
            try
            {
                await task;
            }
            catch (Exception e)
            {
                LogService.Current.Error(e);
                callback?.Invoke(e);
            }
        }
    }
}
