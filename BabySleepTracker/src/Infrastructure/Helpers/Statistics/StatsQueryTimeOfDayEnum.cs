/*
 * Time-of-day filter for a statistics query: Day, Night or Both.
 */
namespace BabySleepTracker.Infrastructure.Helpers.Statistics;

public enum StatsQueryTimeOfDayEnum
{
    Day,

    Night,

    Both
}
