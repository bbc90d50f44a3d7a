/*
 * Time divider in the sleep list. It stores one timestamp and formats its time of day as a bold
 * hint label, adding the offset when needed. The text is rebuilt on every read rather than cached.
 */
using System;
using BabySleepTracker.Infrastructure.Factories;
using BabySleepTracker.Infrastructure.Helpers;
using Xamarin.Forms;

namespace BabySleepTracker.Features.Sleeps.SleepList.ViewModels.Items
{
    public sealed class SleepListTimeItem : SleepListCellItemBase
    {
        public SleepListTimeItem(DateTimeOffset timeStamp)
        {
            _timeStamp = timeStamp;
        }

        private readonly DateTimeOffset _timeStamp;

        public FormattedString TimeString
        {
            get
            {
                var content = new FormattedString();

                var timeString = _timeStamp.TimeOfDay >= TimeSpan.FromHours(24)
                    ? (I18nHelper.Is24Hours ? "24:00" : "12:00 PM")
                    : I18nHelper.Time(_timeStamp.TimeOfDay);

                content.Spans.Add(SpanFactory.Secondary(timeString, FontSizes.Hint, FontAttributes.Bold));

                if (NeedShowUtc())
                {
                    var timezone = _timeStamp.Offset.TimeZoneToString();
                    content.Spans.Add(SpanFactory.Secondary(" (" + timezone + ")", FontSizes.Hint, FontAttributes.Bold));
                }

                return content;
            }
        }

        /// <summary>
        /// The offset is shown when device and app offsets differ or when the timestamp's offset is
        /// not the selected one.
        /// </summary>
        private bool NeedShowUtc() => TimeZoneHelper.IsDifferentOffsetOnDeviceAndApp ||
                                      _timeStamp.Offset != TimeZoneHelper.SelectedOffset;
    }
}
