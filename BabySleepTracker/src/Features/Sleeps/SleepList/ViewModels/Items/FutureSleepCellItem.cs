/*
 * Wraps a planned future sleep as a list cell, exposing its local start, a night flag, a bold
 * start-time label and a "Rest:" line with the time left until it starts. Both formatted texts are
 * built on first read and cached.
 */
using System;
using BabySleepTracker.Infrastructure.ViewModels.Items.Base;
using BabySleepTracker.Models.Dto.Planning;
using BabySleepTracker.Infrastructure.Helpers;
using Xamarin.Forms;
using BabySleepTracker.Infrastructure.Factories;
using BabySleepTracker.Resources;

namespace BabySleepTracker.Features.Sleeps.SleepList.ViewModels.Items
{
    public sealed class FutureSleepCellItem : CellItemBase
    {
        public FutureSleepDto InnerItem { get; }

        public FutureSleepCellItem(FutureSleepDto innerItem)
        {
            InnerItem = innerItem;
        }

        public DateTime Start => InnerItem.Start.LocalDateTime;
        public bool IsNight => DayTimeHelper.IsNightTime(Start.TimeOfDay);

        private FormattedString _timeText;
        /// <summary>
        /// Built once through ??=, so the label keeps the text formatted at first access.
        /// </summary>
        public FormattedString TimeText => _timeText ??= new FormattedString
        {
            Spans =
            {
                SpanFactory.Secondary(I18nHelper.Time(InnerItem.Start), FontSizes.Hint, FontAttributes.Bold)
            }
        };

        private FormattedString _futureContent;
        public FormattedString FutureContent => _futureContent ??= CreateFutureContent();

        protected override int Bottom => DeviceHelper.OnIdiom(4, 6);

        private FormattedString CreateFutureContent()
        {
            var result = new FormattedString
            {
                Spans =
                {
                    SpanFactory.Secondary($"{LocalizedResources.Rest}: ",FontSizes.Hint)
                }
            };

            // Both number and unit use the hint size. Each span is given themed primary colors, so
            // the countdown stands out from the secondary-styled prefix. DurationTillStart is read
            // only once, so the cached text does not change after that.
            var spans = InnerItem.DurationTillStart.GetDurationSpans(FontSizes.Hint, FontSizes.Hint);
            foreach (var span in spans)
            {
                span.SetAppThemeColor(Span.TextColorProperty, Colors.PrimaryTextLight, Colors.PrimaryTextDark);
                result.Spans.Add(span);
            }

            return result;
        }
    }
}
