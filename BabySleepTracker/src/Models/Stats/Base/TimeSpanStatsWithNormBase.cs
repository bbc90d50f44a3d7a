/*
 * Rates a TimeSpan stat against a norm range. The norm counts only if MinValue or MaxValue passes
 * IsGreatThanZero. A value that fails that check stays None. Others are compared against inclusive
 * bounds, giving Less, Equal or Great. Unlike the int variant, constructors take norm before age,
 * matching the base.
 */
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Models.Dto.Norms;

namespace BabySleepTracker.Models.Common.Stats.Base;

public abstract class TimeSpanStatsWithNormBase
    : StatsWithNormBase<TimeSpan>
{
    protected override NormStatusEnum NormStatus
    {
        get
        {
            var status = NormStatusEnum.None;

            // With an active norm of 1h to 3h: 30 min gives Less, 1h and 3h give Equal because the
            // bounds are inclusive, and 4h gives Great.
            if (IsActive && InnerValue.IsGreatThanZero())
            {
                if (InnerValue < MinValue)
                {
                    status = NormStatusEnum.Less;
                }
                else if (InnerValue > MaxValue)
                {
                    status = NormStatusEnum.Great;
                }
                else
                {
                    status = NormStatusEnum.Equal;
                }
            }

            return status;
        }
    }

    protected TimeSpanStatsWithNormBase(
        TimeSpan innerValue, SleepNormDto norm, int currentAge, DateTime date)
        : base(innerValue, norm, currentAge, date)
    { }

    protected TimeSpanStatsWithNormBase(TimeSpan innerValue, SleepNormDto norm, int currentAge)
        : base(innerValue, norm, currentAge)
    { }

    /// <inheritdoc />
    public override bool IsActive => MinValue.IsGreatThanZero()
        || MaxValue.IsGreatThanZero();
}
