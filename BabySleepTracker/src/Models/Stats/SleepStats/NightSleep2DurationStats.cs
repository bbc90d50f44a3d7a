/*
 * A TimeSpan stat for the NightSleep2Duration entry; the constructor that takes a date and the one
 * without it both forward to TimeSpanStatsBase.
 */
using System;
using BabySleepTracker.Data.Models.Db.StatsSettings;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Models.Stats.Base;
using Xamarin.Forms;
using XamarinForms.Core.Helpers;

namespace BabySleepTracker.Models.Stats.SleepStats
{
    public sealed class NightSleep2DurationStats : TimeSpanStatsBase
    {
        public NightSleep2DurationStats(TimeSpan innerValue)
            : base(innerValue)
        {
        }

        public NightSleep2DurationStats(TimeSpan innerValue, DateTime date)
            : base(innerValue, date)
        {
        }

        /// <summary>
        /// The label is looked up on every read rather than stored.
        /// </summary>
        public override string Text => LocalizationHelper.GetShortStatsLocalization(ShortReviewStatsTypeEnum.NightSleep2Duration);
    }
}
