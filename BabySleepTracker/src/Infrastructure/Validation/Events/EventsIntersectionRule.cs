/*
 * Rule that checks a start, an optional end and an event id against stored event time ranges. The
 * ranges belong to the cached child and cover two days before to two days after today, with the id
 * passed to the repository. It returns a message naming the first overlapping range.
 */
using BabySleepTracker.Infrastructure.Data.Repositories.Children;
using BabySleepTracker.Infrastructure.Data.Repositories.Events;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Validation.Base;
using BabySleepTracker.Models.Common;
using BabySleepTracker.Resources;

namespace BabySleepTracker.Infrastructure.Validation.Events;

public sealed class EventsIntersectionRule : ValidationRuleBase
{
    public override string Validate(params object[] input)
    {
        var start = (DateTimeOffset)input[0];
        var end = (DateTimeOffset?)input[1];
        var id = (int)input[2];
        var dates = DependencyContainer.Current.Resolve<IEventRepository>().GetDateRangesForPeriod(
            ChildrenRepository.Cache.SyncId,
            DateTime.Today.AddDays(-2),
            DateTime.Today.AddDays(2),
            id);

        // With no end, the one-argument IsIntersected overload tests the start alone against each
        // range.
        Func<DateOffsetRange, bool> func;
        if (end.HasValue)
        {
            func = x => x.Start.IsIntersected(x.End, start, end.Value);
        }
        else
        {
            func = x => x.Start.IsIntersected(x.End, start);
        }

        if (dates.Any(x => func.Invoke(x)))
        {
            var d = dates.First(x => func.Invoke(x));
            // The message shows only the clock times of the first clashing range, not its dates.
            var interval = $"{d.Start.Time()} - {d.End.Time()}";
            return string.Format(LocalizedResources.EventEditor_Validation_4, interval);
        }

        return string.Empty;
    }

    public override string ErrorMessage => string.Empty;
}
