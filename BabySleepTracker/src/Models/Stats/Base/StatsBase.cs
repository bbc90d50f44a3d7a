/*
 * Holds a stat's value and an optional date, and turns them into a display value. A TimeSpan
 * becomes a time stats value and an int becomes an integer one, each carrying the norm status and
 * calculation type. Any other value, including a null reference, becomes an empty one. Derived
 * types supply the label and may override the calculation type and norm status.
 */
using BabySleepTracker.Models.Common.Stats.StatsValues;

namespace BabySleepTracker.Models.Common.Stats.Base;

public abstract class StatsBase<T>
    : IStats
{
    protected StatsBase(T innerValue, DateTime date)
        : this(innerValue) =>
        Date = date;

    /// <summary>
    /// Without a date, Date keeps default(DateTime).
    /// </summary>
    protected StatsBase(T innerValue) => InnerValue = innerValue;

    public DateTime Date { get; }

    public T InnerValue { get; }

    public abstract string Text { get; }

    /// <summary>
    /// StatsValueHelper formats Duration with ToSumString and Time with ToTimeString, so overriding
    /// this changes the printed form.
    /// </summary>
    public virtual StatsCalculationTypeEnum CalculationType => StatsCalculationTypeEnum.Duration;

    /// <summary>
    /// None unless a norm-aware subclass computes a status; it flows into every StatsValue built.
    /// </summary>
    protected virtual NormStatusEnum NormStatus => NormStatusEnum.None;

    // The value as the stats widgets show it: time spans and counts, anything else as empty.
    public IStatsValue StatsValue => InnerValue switch
    {
        TimeSpan time => new TimeStatsValue(Date, time, NormStatus, CalculationType),
        int count => new IntStatsValue(Date, count, NormStatus, CalculationType),
        _ => new ZeroStatsValue(Date)
    };
}
