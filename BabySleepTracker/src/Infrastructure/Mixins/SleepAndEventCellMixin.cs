/*
 * Builds the text spans for a record's time stamp in a list cell. It always adds the bold time,
 * adds the UTC offset in parentheses when asked, and adds a smaller short day-month suffix when
 * the stamp falls on a different date than the selected one.
 */
using System;
using System.Collections.Generic;
using BabySleepTracker.Infrastructure.Factories;
using BabySleepTracker.Infrastructure.Helpers;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Mixins;

public static class SleepAndEventCellMixin
{
    public static IEnumerable<Span> GetTimeStampSpans(DateTimeOffset timeStamp, DateTime selectedDate, bool withTimeZone)
    {
        var tsSpans = new List<Span>
        {
            SpanFactory.Secondary(I18nHelper.Time(timeStamp), FontSizes.Hint, FontAttributes.Bold)
        };

        if (withTimeZone)
        {
            var timeZone = TimeZoneHelper.TimeZoneToString(timeStamp.Offset);
            
            tsSpans.Add(SpanFactory.Secondary($" ({timeZone})", FontSizes.Hint, FontAttributes.Bold));
        }

        // timeStamp.Date is the date in the stamp's own offset, so 23:30 on the 4th, shown while
        // the 5th is selected, gets the date suffix.
        if (selectedDate.Date != timeStamp.Date)
        {
            var rightDateString = timeStamp.DateTime;
            var rightDate = $", {I18nHelper.DayMonthShort(rightDateString)}";
            tsSpans.Add(SpanFactory.Secondary(rightDate, FontSizes.Smallest));
        }

        return tsSpans;
    }
}
