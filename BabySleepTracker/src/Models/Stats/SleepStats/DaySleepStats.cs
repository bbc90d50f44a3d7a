/*
 * Stat for total day sleep duration with no norm: a TimeSpan with an optional date, labelled with
 * the localized day-sleep-duration text.
 */
using BabySleepTracker.Data.Models.Db.StatsSettings;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Models.Stats.Base;

namespace BabySleepTracker.Models.Stats.SleepStats;

public sealed class DaySleepStats : TimeSpanStatsBase
{
	public DaySleepStats(TimeSpan innerValue, DateTime date)
		: base(innerValue, date) { }

	public DaySleepStats(TimeSpan innerValue)
		: base(innerValue) { }

	public override string Text => LocalizationHelper.GetShortStatsLocalization(ShortReviewStatsTypeEnum.DaySleepDuration);
}
