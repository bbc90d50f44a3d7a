/*
 * Label that shows today's date, centered, as a bold two-digit day above the current culture's
 * abbreviated month name. The text is built once in the constructor, so it stays the same if the
 * date changes while the label is alive.
 */
using BabySleepTracker.Infrastructure.Factories;
using BabySleepTracker.Infrastructure.Helpers;
using System.Globalization;
using Xamarin.Forms;
using Xamarin.CommunityToolkit.Markup;

namespace BabySleepTracker.Infrastructure.Controls
{
    public sealed class DateTimeNowLabel : Label
    {
        public DateTimeNowLabel()
        {
            this.TextCenter();

            var formattedString = new FormattedString();

            formattedString.Spans.Add(SpanFactory.Primary(NodaTimeHelper.Today.ToString("dd"), FontSizes.Hint, FontAttributes.Bold));
            formattedString.Spans.Add(new LineBreak());

            // Month is 1-based, the range GetAbbreviatedMonthName expects.
            var monthName = CultureInfo.CurrentCulture.DateTimeFormat.GetAbbreviatedMonthName(NodaTimeHelper.Today.Month);

            formattedString.Spans.Add(SpanFactory.Secondary(monthName, FontSizes.Smallest, FontAttributes.Bold));

            FormattedText = formattedString;
        }
    }
}
