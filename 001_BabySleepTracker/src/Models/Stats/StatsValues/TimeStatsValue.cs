/*
 * TimeSpan stat value, optionally dated, that defaults to no norm status and Sum calculation.
 * IsActive delegates to the IsGreatThanZero extension on the stored time.
 */
using BabySleepTracker.Data.Infrastructure.Extensions;
using BabySleepTracker.Models.Stats.Base;

namespace BabySleepTracker.Models.Stats.StatsValues;

public sealed class TimeStatsValue : StatsValueBase<TimeSpan>
{
	public TimeStatsValue(TimeSpan time, NormStatusEnum normStatus = NormStatusEnum.None, StatsCalculationTypeEnum calculationType = StatsCalculationTypeEnum.Sum)
		: base(time, normStatus, calculationType) { }

	public TimeStatsValue(DateTime date, TimeSpan time, NormStatusEnum normStatus = NormStatusEnum.None, StatsCalculationTypeEnum calculationType = StatsCalculationTypeEnum.Sum)
		: base(date, time, normStatus, calculationType) { }

	public override bool IsActive => Value.IsGreatThanZero();
}
