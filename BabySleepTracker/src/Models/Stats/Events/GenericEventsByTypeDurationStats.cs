/*
 * A TimeSpan stat whose label is built once, at construction, from the period and the category's
 * Text.
 */
using System;
using System.Runtime.CompilerServices;
using BabySleepTracker.Data.Models.Db.StatsSettings;
using BabySleepTracker.Data.Models.Dto.Events;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Models.Stats.Base;
using Xamarin.Forms;
using XamarinForms.Core.Helpers;

namespace BabySleepTracker.Models.Stats.Events;

public sealed class GenericEventsByTypeDurationStats : TimeSpanStatsBase
{
    public GenericEventsByTypeDurationStats(TimeSpan innerValue, EventsStatsPeriodEnum period, EventCategoryDto category)
        : base(innerValue)
    {
        // category must be non-null because its Text is read here; later changes to the category
        // do not reach the label.
        Text = LocalizationHelper.GetEventStatsLocalization((int)period, category.Text);
    }

    public override string Text { get; }
}
