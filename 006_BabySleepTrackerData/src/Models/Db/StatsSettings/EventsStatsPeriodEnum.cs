/*
 * Six event statistics: a count or a duration, each for total, day or night.
 */
namespace BabySleepTracker.Models.Db.StatsSettings
{
    public enum EventsStatsPeriodEnum
    {
        TotalCount,
        DayCount,
        NightCount,
        TotalDuration,
        DayDuration,
        NightDuration
    }
}
