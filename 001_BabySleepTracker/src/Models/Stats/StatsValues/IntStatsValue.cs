/*
 * Integer stat value, optionally dated, that defaults to no norm status and Sum calculation. It
 * counts as active only when the value is above zero, so 0 and negative values are inactive.
 */
using BabySleepTracker.Models.Stats.Base;

namespace BabySleepTracker.Models.Stats.StatsValues;

public sealed class IntStatsValue : StatsValueBase<int>
{
	public IntStatsValue(int value, NormStatusEnum normStatus = NormStatusEnum.None, StatsCalculationTypeEnum calculationType = StatsCalculationTypeEnum.Sum)
		: base(value, normStatus, calculationType) { }

	public IntStatsValue(DateTime date, int value, NormStatusEnum normStatus = NormStatusEnum.None, StatsCalculationTypeEnum calculationType = StatsCalculationTypeEnum.Sum)
		: base(date, value, normStatus, calculationType) { }

	public override bool IsActive => Value > 0;
}
