/*
 * A TimeSpan stat for the NightSleep1Duration entry; both constructors, with or without a date,
 * pass their arguments straight to TimeSpanStatsBase.
 */
using System;
using BabySleepTracker.Data.Models.Db.StatsSettings;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Models.Stats.Base;
using Xamarin.Forms;
using XamarinForms.Core.Helpers;

namespace BabySleepTracker.Models.Stats.SleepStats
{
    public sealed class NightSleep1DurationStats : TimeSpanStatsBase
    {
        public NightSleep1DurationStats(TimeSpan innerValue)
            : base(innerValue)
        {
        }

        public NightSleep1DurationStats(TimeSpan innerValue, DateTime date)
            : base(innerValue, date)
        {
        }

        /// <summary>
        /// Fetched through LocalizationHelper on every read, never cached.
        /// </summary>
        public override string Text => LocalizationHelper.GetShortStatsLocalization(ShortReviewStatsTypeEnum.NightSleep1Duration);
    }
}
