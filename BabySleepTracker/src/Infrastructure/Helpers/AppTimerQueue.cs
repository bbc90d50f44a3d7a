/*
 * Holds the timer tasks that screens register while they are shown. A task replaces an earlier
 * one of the same type, and the app's one-second timer runs them all in Order; a failing task is
 * logged and does not stop the others.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BabySleepTracker.Models.Common.Timer;
using BabySleepTracker.Infrastructure.Services;

namespace BabySleepTracker.Infrastructure.Helpers;

public sealed class AppTimerQueue
{
    private readonly List<IAppTimerTask> _tasks = new();

    public void AddTask(IAppTimerTask task)
    {
        RemoveTask(task.GetType());
        _tasks.Add(task);
    }

    public void RemoveTask(Type taskType) => _tasks.RemoveAll(x => x.GetType() == taskType);

    public async Task ExecuteAllAsync()
    {
        foreach (var task in _tasks.OrderBy(x => x.Order ?? int.MaxValue).ToList())
        {
            try
            {
                await task.ExecuteAsync();
            }
            catch (Exception e)
            {
                LogService.Current.Error(e);
            }
        }
    }
}
