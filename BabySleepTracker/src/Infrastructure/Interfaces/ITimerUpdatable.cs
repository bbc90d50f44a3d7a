/*
 * Something a timer can force to refresh; it carries a settable LastDate.
 */
using System;

namespace BabySleepTracker.Infrastructure.Interfaces;

public interface ITimerUpdatable
{
    void ForceRefresh();

    DateTime LastDate { get; set; }
}
