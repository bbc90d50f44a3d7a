/*
 * Stat for wake-up time: a TimeSpan with an optional date. Its calculation type is overridden to
 * Time instead of the base's, and it is labelled with the localized awakening-time text.
 */
using BabySleepTracker.Data.Models.Db.StatsSettings;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Models.Stats.Base;

namespace BabySleepTracker.Models.Stats.SleepStats;

public sealed class AwakeningTimeStats : TimeSpanStatsBase
{
	public AwakeningTimeStats(TimeSpan innerValue, DateTime date)
		: base(innerValue, date) { }

	public AwakeningTimeStats(TimeSpan innerValue)
		: base(innerValue) { }

	public override StatsCalculationTypeEnum CalculationType => StatsCalculationTypeEnum.Time;

	public override string Text => LocalizationHelper.GetShortStatsLocalization(ShortReviewStatsTypeEnum.AwakeningTime);
}
