/*
 * Day sleep start stat. It forwards a caller-chosen stats type, a TimeSpan and an optional date to
 * the generic base, and sets its calculation type to Time.
 */
using BabySleepTracker.Data.Models.Db.StatsSettings;
using BabySleepTracker.Models.Stats.Base;

namespace BabySleepTracker.Models.Stats.SleepStats;

public sealed class DaySleepStartGenericStats : SleepGenericStatsBase
{
	public DaySleepStartGenericStats(ShortReviewStatsTypeEnum statsType, TimeSpan innerValue)
		: base(statsType, innerValue)
	{ }

	public DaySleepStartGenericStats(ShortReviewStatsTypeEnum statsType, TimeSpan innerValue, DateTime date)
		: base(statsType, innerValue, date) { }

	public override StatsCalculationTypeEnum CalculationType => StatsCalculationTypeEnum.Time;
}
