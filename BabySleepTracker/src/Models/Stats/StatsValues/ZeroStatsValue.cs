/*
 * Empty stat value: Value is null, status None and calculation Duration. It is optionally dated and
 * never active.
 */
using BabySleepTracker.Models.Common.Stats.Base;

namespace BabySleepTracker.Models.Common.Stats.StatsValues;

public sealed class ZeroStatsValue : StatsValueBase<object>
{
	public ZeroStatsValue()
		: base(null, NormStatusEnum.None, StatsCalculationTypeEnum.Duration) { }

	public ZeroStatsValue(DateTime date)
		: base(date, null, NormStatusEnum.None, StatsCalculationTypeEnum.Duration) { }

	public override bool IsActive => false;
}
