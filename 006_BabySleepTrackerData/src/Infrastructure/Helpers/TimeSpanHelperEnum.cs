/*
 * Time unit choice with two values: Hours, then Days.
 */
namespace BabySleepTracker.Data.Infrastructure.Helpers
{
    public enum TimeSpanHelperEnum
    {
        Hours,
        Days
    }
}
