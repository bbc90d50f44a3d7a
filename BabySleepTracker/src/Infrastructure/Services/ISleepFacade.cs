using BabySleepTracker.Infrastructure.Permissions;
using BabySleepTracker.Models.Dto.Sleep;

namespace BabySleepTracker.Infrastructure.Services;

/// <summary>
/// Saves and removes sleeps, keeping notifications and sync keys in step.
/// </summary>
public interface ISleepFacade
{
    Task AddSleepAsync(SleepDto sleep, INotificationsPermission permission = null);

    Task UpdateSleepAsync(SleepDto sleep, INotificationsPermission permission = null);

    Task RemoveSleepAsync(SleepDto sleep, INotificationsPermission permission = null);
}
