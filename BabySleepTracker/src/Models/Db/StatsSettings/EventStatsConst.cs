/*
 * Defines string keys for event statistics, total, day and night counts and durations, which are
 * stored in a setting's TypeNew.
 */
using BabySleepTracker.Models.Db.Base;

namespace BabySleepTracker.Models.Db.StatsSettings;

public class EventStatsConst
{
    public const string TotalCount = "es_total_count";
    public const string DayCount = "es_day_count";
    public const string NightCount = "es_night_count";
    public const string TotalDuration = "es_total_duration";
    public const string DayDuration = "es_day_duration";
    public const string NightDuration = "es_night_duration";
}
