/*
 * Stat for the number of day sleeps, compared against the age norm. The base receives the count,
 * the age and the SleepNormDto. This class supplies the range from the norm's day-sleep count
 * bounds, and a missing bound becomes 0; for example, a null minimum and a maximum of 4 give a
 * range of 0 to 4.
 */
using BabySleepTracker.Data.Models.Db.StatsSettings;
using BabySleepTracker.Data.Models.Dto.Norms;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Models.Stats.Base;

namespace BabySleepTracker.Models.Stats.SleepStats;

public sealed class DaySleepCountWithNormStats : IntStatsWithNormBase
{
	public DaySleepCountWithNormStats(int innerValue, int currentAge, SleepNormDto currentNorm, DateTime date)
		: base(innerValue, currentAge, currentNorm, date) { }

	/// <summary>
	/// This overload takes the norm before the age, but still passes the age first to the base.
	/// </summary>
	public DaySleepCountWithNormStats(int innerValue, SleepNormDto currentNorm, int currentAge)
		: base(innerValue, currentAge, currentNorm) { }

	public override string Text => LocalizationHelper.GetShortStatsLocalization(ShortReviewStatsTypeEnum.DaySleepCount);

	public override int MinValue => Norm.DaySleepCountMin.GetValueOrDefault();

	public override int MaxValue => Norm.DaySleepCountMax.GetValueOrDefault();
}
