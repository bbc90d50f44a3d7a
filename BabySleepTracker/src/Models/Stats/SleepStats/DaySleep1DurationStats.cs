/*
 * Two TimeSpan stats, one for DaySleep1Duration and one for DaySleep1Start; each forwards an
 * optional date to TimeSpanStatsBase and fetches its label on every read.
 */
using System;
using BabySleepTracker.Data.Models.Db.StatsSettings;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Models.Stats.Base;
using Xamarin.Forms;
using XamarinForms.Core.Helpers;

namespace BabySleepTracker.Models.Stats.SleepStats
{
    public sealed class DaySleep1DurationStats : TimeSpanStatsBase
    {
        public DaySleep1DurationStats(TimeSpan innerValue)
            : base(innerValue)
        {
        }

        public DaySleep1DurationStats(TimeSpan innerValue, DateTime date)
            : base(innerValue, date)
        {
        }

        public override string Text => LocalizationHelper.GetShortStatsLocalization(ShortReviewStatsTypeEnum.DaySleep1Duration);
    }

    /// <summary>
    /// Same shape as the duration stat above; only the ShortReviewStatsTypeEnum member used for the
    /// label differs, and the value is still held as a TimeSpan.
    /// </summary>
    public sealed class DaySleep1StartStats : TimeSpanStatsBase
    {
        public DaySleep1StartStats(TimeSpan innerValue)
            : base(innerValue)
        {
        }

        public DaySleep1StartStats(TimeSpan innerValue, DateTime date)
            : base(innerValue, date)
        {
        }

        public override string Text => LocalizationHelper.GetShortStatsLocalization(ShortReviewStatsTypeEnum.DaySleep1Start);
    }
}
