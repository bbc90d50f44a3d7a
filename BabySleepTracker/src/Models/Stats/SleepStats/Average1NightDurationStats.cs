/*
 * A TimeSpan stat for the Average1NightDuration entry; the constructor that takes a date and the
 * one without it both forward to TimeSpanStatsBase.
 */
using System;
using BabySleepTracker.Data.Models.Db.StatsSettings;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Models.Stats.Base;
using Xamarin.Forms;
using XamarinForms.Core.Helpers;

namespace BabySleepTracker.Models.Stats.SleepStats
{
    public sealed class Average1NightDurationStats : TimeSpanStatsBase
    {
        public Average1NightDurationStats(TimeSpan innerValue, DateTime date)
            : base(innerValue, date)
        {
        }

        public Average1NightDurationStats(TimeSpan innerValue)
            : base(innerValue)
        {
        }

        /// <summary>
        /// Fetched through LocalizationHelper on every read, never cached.
        /// </summary>
        public override string Text => LocalizationHelper.GetShortStatsLocalization(ShortReviewStatsTypeEnum.Average1NightDuration);
    }
}
