/*
 * Stat for the number of night sleeps with no norm: an int with an optional date, held by the
 * sleep-stats base and labelled with the localized night-sleep-count text.
 */
using BabySleepTracker.Data.Models.Db.StatsSettings;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Models.Stats.Base;

namespace BabySleepTracker.Models.Stats.SleepStats;

public sealed class NightSleepCountStats : IntSleepStatsBase
{
	public NightSleepCountStats(int innerValue, DateTime date)
		: base(innerValue, date) { }

	public NightSleepCountStats(int innerValue)
		: base(innerValue) { }

	public override string Text => LocalizationHelper.GetShortStatsLocalization(ShortReviewStatsTypeEnum.NightSleepCount);
}
