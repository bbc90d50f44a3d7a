/*
 * Wake-period cell wrapping an IWake. It renders the wake's duration as text colored by its time
 * state, or a less-than-a-minute label. The text is cached on first read, and spacing is larger at
 * the list's first and last positions.
 */
using System.Collections.Generic;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Factories;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Models.Dto.Sleep;
using BabySleepTracker.Models.Extensions;
using BabySleepTracker.Resources;
using Xamarin.Forms;

namespace BabySleepTracker.Features.Sleeps.SleepList.ViewModels.Items
{
    public sealed class WakeCellItem : SleepListCellItemBase
    {
        public IWake InnerItem { get; }

        public WakeCellItem(IWake innerItem)
        {
            InnerItem = innerItem;
        }

        private FormattedString _wakeContent;
        public FormattedString WakeContent => _wakeContent ??= CreateWakeContent();

        protected override int Top =>
            DeviceHelper.IsPhone
                ? IsFirst ? 6 : 3
                : IsFirst ? 10 : 5;

        protected override int Bottom =>
            DeviceHelper.IsPhone
                ? IsLast ? 6 : 3
                : IsLast ? 10 : 5;

        private FormattedString CreateWakeContent()
        {
            var result = new FormattedString();

            // A light/dark color pair: Item1 is used for the light theme and Item2 for the dark
            // theme, in both branches below.
            var colors = Colors.TextColorForTimeState(InnerItem.TimeState);

            var duration = InnerItem.Duration();
            // Any positive duration, even a few seconds, takes the span branch; zero or negative
            // shows the less-than-a-minute label.
            if (duration.TotalMinutes > 0)
            {
                var spans = duration.GetDurationSpans(FontSizes.Hint, FontSizes.Hint);
                foreach (var span in spans)
                    span.SetAppThemeColor(Span.TextColorProperty, colors.Item1, colors.Item2);

                result.Spans.AddRange(spans);
            }
            else
            {
                result.Spans.Add(SpanFactory.Default(LocalizedResources.Common_Duration_LessMinute, FontSizes.Hint, null, colors.Item1, colors.Item2));
            }

            return result;
        }
    }
}
