/*
 * Empty stat value: Value is null, status None and calculation Sum. It is optionally dated and
 * never active.
 */
using BabySleepTracker.Models.Stats.Base;

namespace BabySleepTracker.Models.Stats.StatsValues;

public sealed class ZeroStatsValue : StatsValueBase<object>
{
	public ZeroStatsValue()
		: base(null, NormStatusEnum.None, StatsCalculationTypeEnum.Sum) { }

	public ZeroStatsValue(DateTime date)
		: base(date, null, NormStatusEnum.None, StatsCalculationTypeEnum.Sum) { }

	public override bool IsActive => false;
}
