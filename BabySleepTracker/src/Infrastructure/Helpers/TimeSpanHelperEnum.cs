/*
 * Units for time span helpers: hours or days.
 */
namespace BabySleepTracker.Infrastructure.Helpers
{
    public enum TimeSpanHelperEnum
    {
        Hours,
        Days
    }
}
