/*
 * Count of events of one category, labelled by its stats key and the category text.
 */
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Models.Common.Stats.Base;

namespace BabySleepTracker.Models.Common.Stats.Events;

public sealed class EventsCountStats : IntSleepStatsBase
{
    public EventsCountStats(int innerValue, string statsType, string categoryText)
        : base(innerValue) =>
        Text = L10nHelper.GetEventStatsLocalization(statsType, categoryText);

    public override string Text { get; }
}
