/*
 * Two TimeSpan stats, one for DaySleep2Duration and one for DaySleep2Start; each forwards an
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
    public sealed class DaySleep2DurationStats : TimeSpanStatsBase
    {
        public DaySleep2DurationStats(TimeSpan innerValue)
            : base(innerValue)
        {
        }

        public DaySleep2DurationStats(TimeSpan innerValue, DateTime date)
            : base(innerValue, date)
        {
        }

        public override string Text => LocalizationHelper.GetShortStatsLocalization(ShortReviewStatsTypeEnum.DaySleep2Duration);
    }

    /// <summary>
    /// Same shape as the duration stat above; only the ShortReviewStatsTypeEnum member used for the
    /// label differs, and the value is still held as a TimeSpan.
    /// </summary>
    public sealed class DaySleep2StartStats : TimeSpanStatsBase
    {
        public DaySleep2StartStats(TimeSpan innerValue)
            : base(innerValue)
        {
        }

        public DaySleep2StartStats(TimeSpan innerValue, DateTime date)
            : base(innerValue, date)
        {
        }

        public override string Text => LocalizationHelper.GetShortStatsLocalization(ShortReviewStatsTypeEnum.DaySleep2Start);
    }
}
