/*
 * Stat for day sleep duration, compared against the age norm. The base receives the TimeSpan, the
 * SleepNormDto, the age and an optional date. This class supplies the allowed range from the
 * norm's day-sleep duration bounds.
 */
using BabySleepTracker.Data.Models.Db.StatsSettings;
using BabySleepTracker.Data.Models.Dto.Norms;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Models.Stats.Base;

namespace BabySleepTracker.Models.Stats.SleepStats;

public sealed class DaySleepWithNormStats : TimeSpanStatsWithNormBase
{
	/// <summary>
	/// The dated overload takes the age before the norm, but both overloads pass the norm before
	/// the age to the base, the reverse of the count-with-norm stats.
	/// </summary>
	public DaySleepWithNormStats(TimeSpan innerValue, int currentAge, SleepNormDto currentNorm, DateTime date)
		: base(innerValue, currentNorm, currentAge, date)
	{ }

	public DaySleepWithNormStats(TimeSpan innerValue, SleepNormDto currentNorm, int currentAge)
		: base(innerValue, currentNorm, currentAge)
	{ }

	public override string Text => LocalizationHelper.GetShortStatsLocalization(ShortReviewStatsTypeEnum.DaySleepDuration);

	public override TimeSpan MinValue => Norm.DaySleepDurationMin;

	public override TimeSpan MaxValue => Norm.DaySleepDurationMax;
}
