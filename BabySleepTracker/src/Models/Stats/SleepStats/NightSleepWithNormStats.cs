/*
 * Stat for night sleep duration, compared against the age norm. The base receives the TimeSpan,
 * the SleepNormDto, the age and an optional date. This class supplies the allowed range from the
 * norm's night-sleep duration bounds.
 */
using BabySleepTracker.Data.Models.Db.StatsSettings;
using BabySleepTracker.Data.Models.Dto.Norms;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Models.Stats.Base;

namespace BabySleepTracker.Models.Stats.SleepStats;

public sealed class NightSleepWithNormStats : TimeSpanStatsWithNormBase
{
	/// <summary>
	/// The dated overload takes the age before the norm, but both overloads pass the norm before
	/// the age to the base.
	/// </summary>
	public NightSleepWithNormStats(TimeSpan innerValue, int currentAge, SleepNormDto currentNorm, DateTime date)
		: base(innerValue, currentNorm, currentAge, date)
	{ }

	public NightSleepWithNormStats(TimeSpan innerValue, SleepNormDto currentNorm, int currentAge)
		: base(innerValue, currentNorm, currentAge)
	{ }

	public override string Text => LocalizationHelper.GetShortStatsLocalization(ShortReviewStatsTypeEnum.NightSleepDuration);

	public override TimeSpan MinValue => Norm.NightSleepDurationMin;

	public override TimeSpan MaxValue => Norm.NightSleepDurationMax;
}
