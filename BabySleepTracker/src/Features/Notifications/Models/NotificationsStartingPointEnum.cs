/*
 * Reference points for notification timing: after start, after end, or before start.
 */
namespace BabySleepTracker.Features.Notifications.Models
{
    public enum NotificationsStartingPointEnum
    {
        AfterStart,
        AfterEnd,
        BeforeStart
    }
}
