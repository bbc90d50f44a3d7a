/*
 * Bedtime stat: a TimeSpan with an optional date. It uses the Time calculation type and is
 * labelled with the localized bed-time text.
 */
using BabySleepTracker.Data.Models.Db.StatsSettings;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Models.Stats.Base;

namespace BabySleepTracker.Models.Stats.SleepStats;

public sealed class NightBeginStats : TimeSpanStatsBase
{
	public NightBeginStats(TimeSpan innerValue, DateTime date)
		: base(innerValue, date) { }

	public NightBeginStats(TimeSpan innerValue)
		: base(innerValue) { }

	public override StatsCalculationTypeEnum CalculationType => StatsCalculationTypeEnum.Time;

	public override string Text => LocalizationHelper.GetShortStatsLocalization(ShortReviewStatsTypeEnum.BedTime);
}
