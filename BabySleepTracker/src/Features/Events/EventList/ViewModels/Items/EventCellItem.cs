/*
 * Row model for one event in the event list: it turns an IEvent and the day being viewed into the
 * formatted texts a cell binds to. EventContent, TopTimeText and BottomTimeText are each built on
 * first read and cached in private fields that nothing here clears. Properties they read, such as
 * CategoryText, must therefore be set before the cell first binds. Time zone marks are decided by
 * the two NeedShow helpers, and events crossing midnight may get a split duration from
 * GetMidnightsSpans.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using BabySleepTracker.Infrastructure.Controls;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Factories;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Mixins;
using BabySleepTracker.Infrastructure.Preferences;
using BabySleepTracker.Infrastructure.ViewModels.Items.Base;
using BabySleepTracker.Models.Dto.Events;
using BabySleepTracker.Models.Enums;
using BabySleepTracker.Models.Extensions;
using BabySleepTracker.Resources;
using Xamarin.Forms;

namespace BabySleepTracker.Features.Events.EventList.ViewModels.Items
{
    public sealed class EventCellItem : CellItemBase
    {
        /// <summary>
        /// Day being shown; it is compared with the event start to decide which side of midnight a
        /// cross-day event is reported for.
        /// </summary>
        private readonly DateTime _selectedDate;

        private FormattedString? _eventContent;

        private FormattedString? _topTimeText;

        private FormattedString? _bottomTimeText;

        public IEvent InnerItem { get; }

        public EventCellItem(IEvent innerItem, DateTime selectedDate)
        {
            InnerItem = innerItem;
            _selectedDate = selectedDate;
        }

        public ICommand? TopTimeChangeCommand { get; set; }

        public ICommand? BottomTimeChangeCommand { get; set; }

        public ICommand? StopCommand { get; set; }

        public FormattedString EventContent
        {
            get
            {
                if (_eventContent == null)
                {
                    _eventContent = new FormattedString();

                    // The category, separator and duration all take the colour pair for the
                    // event's time state, so they render alike in light and dark themes.
                    var (timeStateLightTextColor, timeStateDarkTextColor) = Resources.Colors.TextColorForTimeState(InnerItem.TimeState);

                    _eventContent.Spans.Add(SpanFactory.Default(
                        CategoryText,
                        FontSizes.Hint,
                        FontAttributes.Bold,
                        timeStateLightTextColor,
                        timeStateDarkTextColor));

                    // Events without an end get only the category name and no duration.
                    if (InnerItem.End.HasValue)
                    {
                        _eventContent.Spans.Add(
                            SpanFactory.Default(": ",
                                FontSizes.Hint,
                                timeStateLightTextColor: timeStateLightTextColor,
                                timeStateDarkTextColor: timeStateDarkTextColor));

                        var eventStart = InnerItem.Start;
                        var eventEnd = InnerItem.End.Value;

                        // The split view is used only when the event spans two calendar dates and
                        // the preference counts days from midnight; otherwise the whole duration
                        // is shown.
                        if (eventStart.Date != eventEnd.Date &&
                            EventPreferences.EventDayCalculation == EventDayCalculationEnum.FromMidnight)
                        {
                            TimeSpan partlyDuration;
                            string midnightSuffix;

                            // If the viewed day is not the start day, the event is reported as the
                            // part from the end date's TrimTime boundary to the end; on the start
                            // day it is the part from the start up to that boundary. Any viewed
                            // date other than the start date takes this first branch.
                            if (eventStart.Date != _selectedDate.Date)
                            {
                                partlyDuration = TimeSpanHelper.GetDuration(eventEnd.TrimTime(), eventEnd);
                                midnightSuffix = LocalizedResources.AfterMidnight;
                            }
                            else
                            {
                                partlyDuration = TimeSpanHelper.GetDuration(eventStart, eventEnd.TrimTime());
                                midnightSuffix = LocalizedResources.BeforeMidnight;
                            }

                            _eventContent.Spans.AddRange(GetMidnightsSpans(
                                partlyDuration,
                                InnerItem.Duration(),
                                midnightSuffix,
                                (timeStateLightTextColor, timeStateDarkTextColor)));
                        }
                        else
                        {
                            _eventContent.Spans.Add(
                                SpanFactory.Default(
                                    StringManager.GetDurationString(InnerItem.Duration()),
                                    FontSizes.Hint,
                                    timeStateLightTextColor: timeStateLightTextColor,
                                    timeStateDarkTextColor: timeStateDarkTextColor));
                        }
                    }

                    // A non-empty comment goes below the times after a blank line, trimmed and in
                    // italics.
                    if (!string.IsNullOrEmpty(InnerItem.Comment))
                    {
                        _eventContent.Spans.Add(new LineBreak());
                        _eventContent.Spans.Add(new LineBreak());
                        _eventContent.Spans.Add(SpanFactory.Secondary(
                            InnerItem.Comment.Trim(),
                            FontSizes.Hint,
                            FontAttributes.Italic));
                    }
                }

                return _eventContent;
            }
        }

        /// <summary>
        /// Vertical padding: the first row gets double the usual gap (6 instead of 3 on phones, 10
        /// instead of 5 on tablets).
        /// </summary>
        protected override int Top
        {
            get
            {
                if (DeviceHelper.IsPhone)
                {
                    return IsFirst ? 6 : 3;
                }

                return IsFirst ? 10 : 5;
            }
        }

        /// <summary>
        /// The last row gets 68 on both device kinds; other rows use the same gap as Top.
        /// </summary>
        protected override int Bottom
        {
            get
            {
                if (DeviceHelper.IsPhone)
                {
                    return IsLast ? 68 : 3;
                }

                return IsLast ? 68 : 5;
            }
        }

        public int? Order { get; set; }

        public int CategoryId { get; set; }

        /// <summary>
        /// Set by whoever builds the item; null! only silences the nullable warning, so it must be
        /// assigned before EventContent is first read.
        /// </summary>
        public string CategoryText { get; set; } = null!;

        public LightDarkModel CategoryColor { get; set; } = null!;

        public bool IsPast => InnerItem.TimeState != TimeStateEnum.Present;

        /// <summary>
        /// Finished events show their end on top and open ones their start; the zone mark is added
        /// whenever NeedShowTopUtc says so.
        /// </summary>
        public FormattedString TopTimeText
        {
            get
            {
                if (_topTimeText == null)
                {
                    _topTimeText = new FormattedString();

                    var start = InnerItem.Start;

                    if (InnerItem.End.HasValue)
                    {
                        var end = InnerItem.End.Value;

                        _topTimeText.Spans.AddRange(
                            SleepAndEventCellMixin.GetTimeStampSpans(
                                timeStamp: end,
                                selectedDate: _selectedDate,
                                withTimeZone: NeedShowTopUtc()));
                    }
                    else
                    {
                        _topTimeText.Spans.AddRange(
                            SleepAndEventCellMixin.GetTimeStampSpans(
                                timeStamp: start,
                                selectedDate: _selectedDate,
                                withTimeZone: NeedShowTopUtc()));
                    }
                }

                return _topTimeText;
            }
        }

        public bool WithBottomTime => InnerItem.End.HasValue;

        /// <summary>
        /// Holds the start of finished events; for open ones it stays an empty FormattedString, and
        /// WithBottomTime is false.
        /// </summary>
        public FormattedString BottomTimeText
        {
            get
            {
                if (_bottomTimeText == null)
                {
                    _bottomTimeText = new FormattedString();

                    if (InnerItem.End.HasValue)
                    {
                        var start = InnerItem.Start;

                        _bottomTimeText.Spans.AddRange(
                            SleepAndEventCellMixin.GetTimeStampSpans(
                                timeStamp: start,
                                selectedDate: _selectedDate,
                                withTimeZone: NeedShowBottomUtc()));
                    }
                }

                return _bottomTimeText;
            }
        }

        public bool IsLastEvent { get; set; }

        /// <summary>
        /// Requires both that the list marks this item as its last event and that the event itself
        /// allows stopping.
        /// </summary>
        public bool IsStopButtonVisible => IsLastEvent && InnerItem.CanStop();

        /// <summary>
        /// The top time also shows its zone whenever the bottom one does, so both rows stay
        /// consistent. Example: start +02:00, end +03:00, selected offset +02:00 and matching
        /// device offset: bottom is true because the offsets differ, so top is true as well.
        /// </summary>
        private bool NeedShowTopUtc()
        {
            return TimeZoneHelper.IsDifferentOffsetOnDeviceAndApp ||
                   NeedShowBottomUtc() ||
                   InnerItem.Start.Offset != TimeZoneHelper.SelectedOffset;
        }

        /// <summary>
        /// Always false for open events; otherwise true if the device and app offsets differ, the
        /// end offset differs from the start offset, or the start offset differs from the selected
        /// offset.
        /// </summary>
        private bool NeedShowBottomUtc()
        {
            var needShowBottomUtc = false;
            if (InnerItem.End.HasValue)
            {
                needShowBottomUtc =
                    TimeZoneHelper.IsDifferentOffsetOnDeviceAndApp ||
                    InnerItem.End.Value.Offset != InnerItem.Start.Offset ||
                    InnerItem.Start.Offset != TimeZoneHelper.SelectedOffset;
            }

            return needShowBottomUtc;
        }

        /// <summary>
        /// Builds the before/after midnight text: the partial duration recoloured with the time
        /// state colours, then the suffix, a blank line, and a secondary Total line with the full
        /// duration.
        /// </summary>
        private static IEnumerable<Span> GetMidnightsSpans(
            TimeSpan partly,
            TimeSpan total,
            string suffix,
            (Color LightTextColor, Color DarkTextColor) colors)
        {
            var result = new List<Span>();

            var durationSpans = StringManager.GetDurationSpans(partly, FontSizes.Hint, FontSizes.Hint);

            foreach (var span in durationSpans)
            {
                // Recolouring here makes the partial duration follow the event's time state
                // colours in both themes, matching the category span.
                span.SetAppThemeColor(Span.TextColorProperty, colors.LightTextColor, colors.DarkTextColor);
            }

            result.AddRange(durationSpans);

            result.Add(SpanFactory.Primary(" " + suffix, FontSizes.Hint));
            result.Add(new LineBreak(1));
            result.Add(new LineBreak(1));

            result.Add(SpanFactory.Secondary(LocalizedResources.Total + ": " + StringManager.GetDurationString(total, true),
                FontSizes.Hint));

            return result;
        }
    }
}
