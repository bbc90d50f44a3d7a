/*
 * Record filter for a statistics query: Sleep, Wake or Both.
 */
namespace BabySleepTracker.Infrastructure.Helpers.Statistics;

public enum StatsQueryTypeEnum
{
    Sleep,

    Wake,

    Both
}
