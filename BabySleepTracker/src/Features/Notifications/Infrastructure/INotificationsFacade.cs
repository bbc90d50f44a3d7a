/*
 * Runs notification processing for one child id, either for regular sleeps or for planned future
 * sleeps, asynchronously.
 */
using System.Threading.Tasks;

namespace BabySleepTracker.Features.Notifications.Infrastructure
{
    public interface INotificationsFacade
    {
        Task ProcessRegularSleepAsync(string childId);
        Task ProcessFutureSleepAsync(string childId);
    }
}
