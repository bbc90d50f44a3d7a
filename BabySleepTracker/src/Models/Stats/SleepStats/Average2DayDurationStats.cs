/*
 * A TimeSpan stat for the Average2DayDuration entry; both constructors, with or without a date,
 * forward unchanged to TimeSpanStatsBase.
 */
using System;
using BabySleepTracker.Data.Models.Db.StatsSettings;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Models.Stats.Base;
using Xamarin.Forms;
using XamarinForms.Core.Helpers;

namespace BabySleepTracker.Models.Stats.SleepStats
{
    public sealed class Average2DayDurationStats : TimeSpanStatsBase
    {
        public Average2DayDurationStats(TimeSpan innerValue, DateTime date)
            : base(innerValue, date)
        {
        }

        public Average2DayDurationStats(TimeSpan innerValue)
            : base(innerValue)
        {
        }

        /// <summary>
        /// The label is looked up on every read rather than stored.
        /// </summary>
        public override string Text => LocalizationHelper.GetShortStatsLocalization(ShortReviewStatsTypeEnum.Average2DayDuration);
    }
}
