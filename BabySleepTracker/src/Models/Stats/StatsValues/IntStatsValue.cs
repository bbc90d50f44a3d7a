/*
 * Integer stat value, optionally dated, that defaults to no norm status and Duration calculation. It
 * counts as active only when the value is above zero, so 0 and negative values are inactive.
 */
using BabySleepTracker.Models.Common.Stats.Base;

namespace BabySleepTracker.Models.Common.Stats.StatsValues;

public sealed class IntStatsValue : StatsValueBase<int>
{
	public IntStatsValue(int value, NormStatusEnum normStatus = NormStatusEnum.None, StatsCalculationTypeEnum calculationType = StatsCalculationTypeEnum.Duration)
		: base(value, normStatus, calculationType) { }

	public IntStatsValue(DateTime date, int value, NormStatusEnum normStatus = NormStatusEnum.None, StatsCalculationTypeEnum calculationType = StatsCalculationTypeEnum.Duration)
		: base(date, value, normStatus, calculationType) { }

	public override bool IsActive => Value > 0;
}
