/*
 * Total duration of the closed events of one category, labelled by its stats key and the category.
 */
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Models.Common.Stats.Base;
using BabySleepTracker.Models.Dto.Events;

namespace BabySleepTracker.Models.Common.Stats.Events;

public sealed class EventsDurationStats : TimeSpanStatsBase
{
    public EventsDurationStats(TimeSpan innerValue, string statsType, EventCategoryDto category)
        : base(innerValue) =>
        Text = L10nHelper.GetEventStatsLocalization(statsType, category.Text);

    public override string Text { get; }
}
