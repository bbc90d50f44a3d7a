/*
 * Adds a sleep norm and the child's current age to a stat, and makes derived types decide the norm
 * status. MinValue and MaxValue default to zero for both int and TimeSpan, so until they are
 * overridden the range is empty.
 */
using BabySleepTracker.Models.Dto.Norms;

namespace BabySleepTracker.Models.Common.Stats.Base;

public abstract class StatsWithNormBase<T>
    : StatsBase<T>, IStatsWithNorm
{
    /// <summary>
    /// Re-declared abstract so each norm-aware type must compute its own status rather than inherit
    /// None.
    /// </summary>
    protected abstract override NormStatusEnum NormStatus { get; }

    protected StatsWithNormBase(T innerValue, SleepNormDto norm, int currentAge, DateTime date)
        : base(innerValue, date)
    {
        Norm = norm;
        CurrentAge = currentAge;
    }

    protected StatsWithNormBase(T innerValue, SleepNormDto norm, int currentAge)
        : base(innerValue)
    {
        Norm = norm;
        CurrentAge = currentAge;
    }

    public int CurrentAge { get; }

    public SleepNormDto Norm { get; }

    public virtual T MinValue => default!;

    public virtual T MaxValue => default!;

    /// <inheritdoc />
    public virtual bool IsActive => true;
}
