/*
 * An integer stat whose label is built once, at construction, from the period and the category
 * text.
 */
using BabySleepTracker.Data.Models.Db.StatsSettings;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Models.Stats.Base;
using Xamarin.Forms;
using XamarinForms.Core.Helpers;

namespace BabySleepTracker.Models.Stats.Events;

public sealed class GenericEventsByTypeCountStats : IntSleepStatsBase
{
    public GenericEventsByTypeCountStats(int innerValue, EventsStatsPeriodEnum period, string categoryText)
        : base(innerValue)
    {
        // The period enum is passed as its int value; Text never changes after this.
        Text = LocalizationHelper.GetEventStatsLocalization((int) period, categoryText);
    }

    public override string Text { get; }
}
