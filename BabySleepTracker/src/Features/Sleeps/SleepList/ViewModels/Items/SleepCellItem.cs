/*
 * Presents one recorded sleep as a list cell for the day given by currentDate: start and end,
 * night and present flags, place and tag collections, tap commands and three formatted texts.
 * SleepContent picks present or past styling. When days are counted from midnight and the sleep
 * crosses a date boundary, it shows only the part inside the displayed day, labelled before or
 * after midnight, plus the total. TopTimeText and BottomTimeText show the end and start times,
 * clamped to the day's edges in midnight mode, and append the offset when offsets differ. All
 * three texts are built on first read and then cached.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Windows.Input;
using BabySleepTracker.Infrastructure.Controls;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Factories;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Preferences;
using BabySleepTracker.Models.Dto.Sleep;
using BabySleepTracker.Models.Enums;
using BabySleepTracker.Models.Extensions;
using BabySleepTracker.Resources;
using Xamarin.Forms;
using BabySleepTracker.Infrastructure.Mixins;

namespace BabySleepTracker.Features.Sleeps.SleepList.ViewModels.Items
{
    [DebuggerDisplay("{Start} - {End} - {IsNight}")]
    public sealed class SleepCellItem : SleepListCellItemBase
    {
        /// <summary>
        /// Replaces Places with a fresh collection copied from the input and treats null as empty,
        /// so the property never holds null. The swap goes through SetProperty rather than changing
        /// the existing instance.
        /// </summary>
        public void InitPlaces(IEnumerable<CommonTagModel> places)
        {
            if (places == null) places = new List<CommonTagModel>();
            Places = new ObservableCollection<CommonTagModel>(places);
        }
        /// <summary>
        /// Same as InitPlaces, applied to Tags.
        /// </summary>
        public void InitTags(IEnumerable<CommonTagModel> tags)
        {
            if (tags == null) tags = new List<CommonTagModel>();
            Tags = new ObservableCollection<CommonTagModel>(tags);
        }
        /// <summary>
        /// currentDate is the day this cell is shown under. It decides which half of a
        /// cross-midnight sleep is shown and how the start and end times are clamped.
        /// </summary>
        public SleepCellItem(SleepDto sleep, DateTime currentDate)
        {
            InnerItem = sleep;
            _currentDate = currentDate;
        }

        private readonly DateTime _currentDate;

        public DateTimeOffset Start => InnerItem.Start;
        public DateTimeOffset? End => InnerItem.End;

        public bool IsNight => InnerItem.IsNight;
        public bool IsPast => !InnerItem.IsPresent();
        public bool IsPresent => InnerItem.IsPresent();

        private ObservableCollection<CommonTagModel> _places = new ObservableCollection<CommonTagModel>();

        private ObservableCollection<CommonTagModel> _tags = new ObservableCollection<CommonTagModel>();

        public ICommand TapOnEndTimeCommand { get; set; }
        public ICommand TapOnStartCommand { get; set; }

        public SleepDto InnerItem { get; }
        public string Comment => InnerItem.Comment;
        public ObservableCollection<CommonTagModel> Places
        {
            get => _places;
            private set => SetProperty(ref _places, value);
        }
        public ObservableCollection<CommonTagModel> Tags
        {
            get => _tags;
            private set => SetProperty(ref _tags, value);
        }
        /// <summary>
        /// An open sleep (no End) shows the current time of day instead. Because TimeOfDay drops
        /// the date, an end on a later day shows only its clock time.
        /// </summary>
        public string EndTimeString => TimeSpanHelper.ToSumString(InnerItem.End.GetValueOrDefault(TimeZoneHelper.Now()).TimeOfDay, "");
        public int? Order { get; set; }

        private FormattedString _sleepContent;
        /// <summary>
        /// Cached on first read, so a present sleep keeps the duration computed at that moment
        /// until the item is recreated.
        /// </summary>
        public FormattedString SleepContent => _sleepContent ??= InnerItem.IsPresent()
            ? GetPresentContent()
            : GetPastContent();

        private FormattedString GetPresentContent()
        {
            var content = new FormattedString();

            // Present sleeps get a heading line whose text depends on IsNight, followed by a line
            // break, before the duration.
            content.Spans.Add(SpanFactory.Secondary(StringManager.GetSleepTimeString(IsNight) + ":", FontSizes.Hint));
            content.Spans.Add(new LineBreak());

            var colors = (Colors.PrimaryTextLight, Colors.PrimaryTextDark);

            var duration = InnerItem.Duration();
            if (duration.IsGreatThanZero())
            {
                var timeStamp = InnerItem.Start;
                // An open sleep is measured up to now, trimmed to whole minutes, so its end date
                // can be today's date.
                var endOfDay = InnerItem.End ?? TimeZoneHelper.Now().TrimSeconds();

                // sleep separated by midnight
                if (AppPreferences.DayCalculation == SleepDayCalculationEnum.Midnight && timeStamp.Date != endOfDay.Date)
                {
                    TimeSpan partly;
                    string suffix;

                    // Example: a sleep from 22:30 to 06:15 the next day. Shown under the later day
                    // (the start date differs from currentDate), partly runs from the end's
                    // trimmed midnight to 06:15, giving 6h15m, labelled after midnight. Under the
                    // start day it runs from 22:30 to that midnight, giving 1h30m, labelled before
                    // midnight. The 7h45m total comes from duration.
                    if (timeStamp.Date != _currentDate.Date)
                    {
                        partly = endOfDay.TrimTime().GetDuration(endOfDay);
                        suffix = LocalizedResources.AfterMidnight;
                    }
                    else
                    {
                        partly = timeStamp.GetDuration(endOfDay.TrimTime());
                        suffix = LocalizedResources.BeforeMidnight;
                    }

                    content.Spans.AddRange(GetPresentMidnightsSpans(partly, duration, suffix));
                }
                // not separated by midnight
                else
                {
                    // Body size for the number and hint size for the unit make a running sleep's
                    // duration larger than a past sleep's, which uses hint for both.
                    var spans = duration.GetDurationSpans(FontSizes.Body, FontSizes.Hint);

                    foreach (var span in spans)
                    {
                        span.SetAppThemeColor(Span.TextColorProperty, colors.PrimaryTextLight,
                            colors.PrimaryTextDark);
                    }

                    content.Spans.AddRange(spans);
                }
            }
            else
            {
                // A duration that is not greater than zero shows the less-than-a-minute label
                // instead of duration spans.
                content.Spans.Add(
                    SpanFactory.Primary(LocalizedResources.Common_Duration_LessMinute, FontSizes.Hint));
            }

            return content;
        }

        /// <summary>
        /// Follows the same branching as GetPresentContent, but with no heading line and with
        /// secondary colors and hint-only sizes, so finished sleeps look subdued.
        /// </summary>
        private FormattedString GetPastContent()
        {
            var content = new FormattedString();

            var duration = InnerItem.Duration();
            if (duration.IsGreatThanZero())
            {
                var timeStamp = InnerItem.Start;
                var endOfDay = InnerItem.End ?? TimeZoneHelper.Now().TrimSeconds();

                // sleep separated by midnight
                if (AppPreferences.DayCalculation == SleepDayCalculationEnum.Midnight && timeStamp.Date != endOfDay.Date)
                {
                    TimeSpan partly;
                    string suffix;

                    if (timeStamp.Date != _currentDate.Date)
                    {
                        partly = endOfDay.TrimTime().GetDuration(endOfDay);
                        suffix = LocalizedResources.AfterMidnight;
                    }
                    else
                    {
                        partly = timeStamp.GetDuration(endOfDay.TrimTime());
                        suffix = LocalizedResources.BeforeMidnight;
                    }

                    content.Spans.AddRange(GetPastMidnightsSpans(partly, duration, suffix));
                }
                // not separated by midnight
                else
                {
                    var spans = duration.GetDurationSpans(FontSizes.Hint, FontSizes.Hint);
                    foreach (var span in spans)
                        span.SetAppThemeColor(Span.TextColorProperty, Colors.SecondaryTextLight, Colors.SecondaryTextDark);

                    content.Spans.AddRange(spans);
                }
            }
            else
            {
                content.Spans.Add(SpanFactory.Secondary(LocalizedResources.Common_Duration_LessMinute, FontSizes.Hint));
            }

            return content;
        }

        /// <summary>
        /// Order: the in-day part in primary colors, the before/after-midnight suffix, two line
        /// breaks, then the whole duration as a Total line.
        /// </summary>
        private static IEnumerable<Span> GetPresentMidnightsSpans(TimeSpan partly, TimeSpan total, string suffix)
        {
            var spans = new List<Span>();
            var durationDaySpans = partly.GetDurationSpans(FontSizes.Body, FontSizes.Hint);

            foreach (var span in durationDaySpans)
                span.SetAppThemeColor(Span.TextColorProperty, Colors.PrimaryTextLight,
                    Colors.PrimaryTextDark);

            spans.AddRange(durationDaySpans);
            spans.Add(SpanFactory.Primary($" {suffix}", FontSizes.Hint));
            spans.Add(new LineBreak(1));
            spans.Add(new LineBreak(1));
            spans.Add(SpanFactory.Secondary(
                LocalizedResources.Total + ": " + total.GetDurationString(true), FontSizes.Hint));
            return spans;
        }

        /// <summary>
        /// Past counterpart: all text is secondary and the partial duration is a single string with
        /// a leading space. The capacity of 5 matches the five spans added.
        /// </summary>
        private static IEnumerable<Span> GetPastMidnightsSpans(TimeSpan partly, TimeSpan total, string suffix)
        {
            return new List<Span>(5)
            {
                SpanFactory.Secondary(" " + partly.GetDurationString(true), FontSizes.Hint),
                SpanFactory.Secondary($" {suffix}", FontSizes.Hint),
                new LineBreak(1),
                new LineBreak(1),
                SpanFactory.Secondary(
                    LocalizedResources.Total + ": " + total.GetDurationString(true), FontSizes.Hint)
            };
        }

        /// <summary>
        /// An open sleep returns false, which matches GetTopTimeText showing a placeholder then.
        /// Otherwise the offset shows when device and app offsets differ, when start and end
        /// offsets differ, or when the start offset is not the selected one.
        /// </summary>
        private bool NeedShowTopUtc()
        {
            var result = false;

            if (InnerItem.End.HasValue)
                result = TimeZoneHelper.IsDifferentOffsetOnDeviceAndApp ||
                         InnerItem.End.Value.Offset != InnerItem.Start.Offset ||
                         InnerItem.Start.Offset != TimeZoneHelper.SelectedOffset;

            return result;
        }
        /// <summary>
        /// Same checks as NeedShowTopUtc once the sleep has ended. For an open sleep the
        /// start-versus-end comparison is dropped and the other two checks still apply.
        /// </summary>
        private bool NeedShowBottomUtc()
        {
            var result = InnerItem.End.HasValue
                ? TimeZoneHelper.IsDifferentOffsetOnDeviceAndApp ||
                  InnerItem.End.Value.Offset != InnerItem.Start.Offset ||
                  InnerItem.Start.Offset != TimeZoneHelper.SelectedOffset
                : TimeZoneHelper.IsDifferentOffsetOnDeviceAndApp ||
                  InnerItem.Start.Offset != TimeZoneHelper.SelectedOffset;

            return result;
        }

        private FormattedString _topTimeText;
        public FormattedString TopTimeText => _topTimeText ??= GetTopTimeText();

        /// <summary>
        /// The top line shows the end time. Outside midnight mode a shared helper formats it
        /// against currentDate. In midnight mode an end falling after currentDate is clamped to the
        /// day's end.
        /// </summary>
        private FormattedString GetTopTimeText()
        {
            var text = new FormattedString();

            if (InnerItem.End.HasValue)
            {
                var end = InnerItem.End.Value;

                if (AppPreferences.DayCalculation != SleepDayCalculationEnum.Midnight)
                {
                    text.Spans.AddRange(SleepAndEventCellMixin.GetTimeStampSpans(end, _currentDate, NeedShowTopUtc()));
                }
                else
                {
                    // Example: a sleep ending at 06:15 the next day, viewed on its start day,
                    // prints 24:00 in 24-hour format (or the formatted zero time otherwise)
                    // instead of 06:15. This matches the before-midnight part.
                    var timeStringEnd = end.Date <= _currentDate.Date ? I18nHelper.Time(end) : (I18nHelper.Is24Hours ? "24:00" : I18nHelper.Time(TimeSpan.Zero));
                    text.Spans.Add(SpanFactory.Secondary(timeStringEnd, FontSizes.Hint, FontAttributes.Bold));

                    if (NeedShowTopUtc())
                    {
                        var timezone = end.Offset.TimeZoneToString();
                        text.Spans.Add(SpanFactory.Secondary(" (" + timezone + ")", FontSizes.Hint, FontAttributes.Bold));
                    }
                }
            }
            else
            {
                // A sleep with no end yet shows a placeholder.
                text.Spans.Add(SpanFactory.Secondary("--:--", FontSizes.Hint, FontAttributes.Bold));
            }

            return text;
        }

        private FormattedString _bottomTimeText;
        public FormattedString BottomTimeText => _bottomTimeText ??= GetBottomTimeText();

        /// <summary>
        /// The bottom line shows the start time. In midnight mode a start on an earlier day than
        /// currentDate is clamped to the formatted zero time, matching the after-midnight part.
        /// </summary>
        private FormattedString GetBottomTimeText()
        {
            var text = new FormattedString();

            if (AppPreferences.DayCalculation != SleepDayCalculationEnum.Midnight)
            {
                text.Spans.AddRange(SleepAndEventCellMixin.GetTimeStampSpans(InnerItem.Start, _currentDate, NeedShowBottomUtc()));
            }
            else
            {
                if (InnerItem.Start.Date < _currentDate.Date)
                    text.Spans.Add(SpanFactory.Secondary(I18nHelper.Time(TimeSpan.Zero), FontSizes.Hint, FontAttributes.Bold));
                else
                    text.Spans.Add(SpanFactory.Secondary(I18nHelper.Time(InnerItem.Start), FontSizes.Hint, FontAttributes.Bold));

                if (NeedShowBottomUtc())
                {
                    var timezone = InnerItem.Start.Offset.TimeZoneToString();
                    text.Spans.Add(SpanFactory.Secondary(" (" + timezone + ")", FontSizes.Hint, FontAttributes.Bold));
                }
            }

            return text;
        }

        /// <summary>
        /// First and last cells get double spacing at the list edges: 6 versus 3 on phones, 10
        /// versus 5 otherwise.
        /// </summary>
        protected override int Top =>
            DeviceHelper.IsPhone
                ? IsFirst ? 6 : 3
                : IsFirst ? 10 : 5;

        protected override int Bottom =>
            DeviceHelper.IsPhone
                ? IsLast ? 6 : 3
                : IsLast ? 10 : 5;
    }
}
