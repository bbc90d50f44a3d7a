/*
 * Stat for the number of day sleeps with no norm: an int with an optional date, held by the
 * sleep-stats base and labelled with the localized day-sleep-count text.
 */
using BabySleepTracker.Data.Models.Db.StatsSettings;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Models.Stats.Base;

namespace BabySleepTracker.Models.Stats.SleepStats;

public sealed class DaySleepCountStats : IntSleepStatsBase
{
	public DaySleepCountStats(int innerValue, DateTime date)
		: base(innerValue, date) { }

	public DaySleepCountStats(int innerValue)
		: base(innerValue) { }

	public override string Text => LocalizationHelper.GetShortStatsLocalization(ShortReviewStatsTypeEnum.DaySleepCount);
}
