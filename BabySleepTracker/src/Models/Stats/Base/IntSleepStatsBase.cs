/*
 * Fixes the stat value type to int and forwards both constructors, dated or undated, to StatsBase.
 */
namespace BabySleepTracker.Models.Common.Stats.Base;

public abstract class IntSleepStatsBase
    : StatsBase<int>
{
    protected IntSleepStatsBase(int innerValue)
        : base(innerValue)
    { }

    protected IntSleepStatsBase(int innerValue, DateTime date)
        : base(innerValue, date)
    { }
}
