/*
 * TimeSpan stat value, optionally dated, that defaults to no norm status and Duration calculation.
 * IsActive delegates to the IsGreatThanZero extension on the stored time.
 */
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Models.Common.Stats.Base;

namespace BabySleepTracker.Models.Common.Stats.StatsValues;

public sealed class TimeStatsValue : StatsValueBase<TimeSpan>
{
	public TimeStatsValue(TimeSpan time, NormStatusEnum normStatus = NormStatusEnum.None, StatsCalculationTypeEnum calculationType = StatsCalculationTypeEnum.Duration)
		: base(time, normStatus, calculationType) { }

	public TimeStatsValue(DateTime date, TimeSpan time, NormStatusEnum normStatus = NormStatusEnum.None, StatsCalculationTypeEnum calculationType = StatsCalculationTypeEnum.Duration)
		: base(date, time, normStatus, calculationType) { }

	public override bool IsActive => Value.IsGreatThanZero();
}
