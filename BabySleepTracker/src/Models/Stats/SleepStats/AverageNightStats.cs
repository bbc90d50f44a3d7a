/*
 * Stat for average night sleep duration. It passes a TimeSpan and an optional date to the shared
 * base and labels itself with the localized average-night-sleep text.
 */
using BabySleepTracker.Data.Models.Db.StatsSettings;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Models.Stats.Base;

namespace BabySleepTracker.Models.Stats.SleepStats;

public sealed class AverageNightStats : TimeSpanStatsBase
{
	public AverageNightStats(TimeSpan innerValue, DateTime date)
		: base(innerValue, date) { }

	public AverageNightStats(TimeSpan innerValue)
		: base(innerValue) { }

	public override string Text => LocalizationHelper.GetShortStatsLocalization(ShortReviewStatsTypeEnum.AverageNightSleepDuration);
}
