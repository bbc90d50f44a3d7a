/*
 * Sleep kinds a notification condition can refer to: day, night or future sleep.
 */
namespace BabySleepTracker.Features.Notifications.Models
{
    public enum NotificationConditionSleepTypeEnum
    {
        DaySleep,
        NightSleep,
        FutureSleep
    }
}
