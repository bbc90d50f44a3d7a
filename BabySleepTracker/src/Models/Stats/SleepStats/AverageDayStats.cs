/*
 * Stat for average daytime sleep duration. It passes a TimeSpan and an optional date to the shared
 * base and labels itself with the localized average-day-sleep text.
 */
using BabySleepTracker.Data.Models.Db.StatsSettings;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Models.Stats.Base;

namespace BabySleepTracker.Models.Stats.SleepStats;

public sealed class AverageDayStats : TimeSpanStatsBase
{
	public AverageDayStats(TimeSpan innerValue, DateTime date)
		: base(innerValue, date) { }

	public AverageDayStats(TimeSpan innerValue)
		: base(innerValue) { }

	public override string Text => LocalizationHelper.GetShortStatsLocalization(ShortReviewStatsTypeEnum.AverageDaySleepDuration);
}
