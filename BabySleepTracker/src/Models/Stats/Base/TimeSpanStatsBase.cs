/*
 * Fixes the stat value type to TimeSpan and forwards both constructors to StatsBase; without a
 * date, Date stays default.
 */
namespace BabySleepTracker.Models.Common.Stats.Base;

public abstract class TimeSpanStatsBase
    : StatsBase<TimeSpan>
{
    protected TimeSpanStatsBase(TimeSpan innerValue)
        : base(innerValue)
    { }

    protected TimeSpanStatsBase(TimeSpan innerValue, DateTime date)
        : base(innerValue, date)
    { }
}
