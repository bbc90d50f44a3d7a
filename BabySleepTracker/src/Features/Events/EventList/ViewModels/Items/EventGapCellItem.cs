/*
 * Builds the rich text shown in a list row for the gap between two events and supplies that row's
 * top and bottom spacing. The text comes from the gap's duration, colored by its time state. The
 * spacing depends on the device type and on whether the row is first or last.
 */
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.ViewModels.Items.Base;
using BabySleepTracker.Models.Dto.Events;
using BabySleepTracker.Models.Extensions;
using BabySleepTracker.Resources;
using Xamarin.Forms;
using static BabySleepTracker.Infrastructure.Factories.SpanFactory;

namespace BabySleepTracker.Features.Events.EventList.ViewModels.Items
{
    /// <summary>
    /// List row for the gap between two events; its content is built once and cached.
    /// </summary>
    public sealed class EventGapCellItem : CellItemBase
    {
        /// <summary>
        /// Stays null until GapContent is first read. After that the same instance is returned, so
        /// the text is not rebuilt even if the gap's duration or time state changes.
        /// </summary>
        private FormattedString? _gapContent;

        public EventGapCellItem(IEventGap innerItem)
        {
            InnerItem = innerItem;
        }

        public IEventGap InnerItem { get; }

        public FormattedString GapContent
        {
            get
            {
                if (_gapContent == null)
                {
                    _gapContent = new FormattedString();

                    // The light and dark colors are both kept so the text can follow the app theme
                    // instead of using one fixed color.
                    var (timeStateLightTextColor, timeStateDarkTextColor) = Resources.Colors.TextColorForTimeState(InnerItem.TimeState);

                    var duration = InnerItem.Duration();

                    // Gaps under a minute, and zero or negative ones, show a "less than a minute"
                    // text instead of a duration.
                    if (duration.TotalMinutes >= 1)
                    {
                        // Each span returned here gets the time-state theme colors before being
                        // added. Both size arguments are the hint font size.
                        var durationSpans = StringManager.GetDurationSpans(duration, FontSizes.Hint, FontSizes.Hint);

                        foreach (var span in durationSpans)
                        {
                            span.SetAppThemeColor(Span.TextColorProperty, timeStateLightTextColor, timeStateDarkTextColor);
                        }

                        _gapContent.Spans.AddRange(durationSpans);
                    }
                    else
                    {
                        _gapContent.Spans.Add(
                            Default(
                                LocalizedResources.Common_Duration_LessMinute,
                                FontSizes.Hint,
                                timeStateLightTextColor: timeStateLightTextColor,
                                timeStateDarkTextColor: timeStateDarkTextColor));
                    }
                }

                return _gapContent;
            }
        }

        /// <summary>
        /// The first gap gets more top space than the first event row (10 against 6 on phones).
        /// </summary>
        protected override int Top
        {
            get
            {
                if (DeviceHelper.IsPhone)
                {
                    // On phones the first gap gets 10 and the others 3; on other devices these are
                    // 16 and 5.
                    return IsFirst ? 10 : 3;
                }

                return IsFirst ? 16 : 5;
            }
        }

        protected override int Bottom
        {
            get
            {
                if (DeviceHelper.IsPhone)
                {
                    // The last gap gets 68 of bottom space on every device type, while other rows
                    // get 3 on phones and 5 elsewhere.
                    return IsLast ? 68 : 3;
                }

                return IsLast ? 68 : 5;
            }
        }
    }
}
