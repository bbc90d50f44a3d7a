/*
 * Rates an integer stat against a norm range. The norm counts only when MinValue or MaxValue is
 * positive; a value of zero or below is never rated and stays None. Otherwise the value falls
 * below, inside or above the range.
 */
using BabySleepTracker.Models.Dto.Norms;

namespace BabySleepTracker.Models.Common.Stats.Base;

public abstract class IntStatsWithNormBase
    : StatsWithNormBase<int>
{
    protected override NormStatusEnum NormStatus
    {
        get
        {
            var status = NormStatusEnum.None;

            // With MinValue 2 and MaxValue 4: 1 gives Less, 2 to 4 give Equal because both bounds
            // are inclusive, and 5 gives Great.
            if (IsActive && InnerValue > 0)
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

    /// <summary>
    /// Takes age before norm, the reverse of the base order, and swaps them back when forwarding.
    /// </summary>
    protected IntStatsWithNormBase(int innerValue, int currentAge, SleepNormDto norm, DateTime date)
        : base(innerValue, norm, currentAge, date)
    { }

    protected IntStatsWithNormBase(int innerValue, int currentAge, SleepNormDto norm)
        : base(innerValue, norm, currentAge)
    { }

    /// <inheritdoc />
    public override bool IsActive => MinValue > 0 || MaxValue > 0;
}
