/*
 * Night sleep duration stat whose stats type is chosen by the caller. It forwards the type, the
 * TimeSpan and an optional date to the generic base and overrides nothing.
 */
using BabySleepTracker.Data.Models.Db.StatsSettings;

namespace BabySleepTracker.Models.Stats.SleepStats;

public sealed class NightSleepDurationGenericStats : SleepGenericStatsBase
{
	public NightSleepDurationGenericStats(ShortReviewStatsTypeEnum statsType, TimeSpan innerValue)
		: base(statsType, innerValue)
	{ }

	public NightSleepDurationGenericStats(ShortReviewStatsTypeEnum statsType, TimeSpan innerValue, DateTime date)
		: base(statsType, innerValue, date) { }
}
