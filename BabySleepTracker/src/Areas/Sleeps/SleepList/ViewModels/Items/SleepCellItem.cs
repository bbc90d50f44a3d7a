/*
 * Presents one recorded sleep as a list cell, pairing the SleepDto with the date of the list day
 * the cell appears under. DurationFormattedText, TopTimeText (end) and BottomTimeText (start)
 * build new span sequences on every read and branch on AppSettings.DayCalculation. With
 * MidnightFullyRelated they show real times and durations. Otherwise a sleep that crosses midnight
 * is clipped to the list day, showing 00:00 or 24:00 and only the part on that day. An open sleep
 * with no EndTime is measured up to NodaTimeHelper.Now.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;
using BabySleepTracker.Areas.Sleeps.SleepList.Models;
using BabySleepTracker.Data.Infrastructure.Extensions;
using BabySleepTracker.Data.Infrastructure.Helpers;
using BabySleepTracker.Data.Infrastructure.Settings;
using BabySleepTracker.Data.Models.Dto.Sleep;
using BabySleepTracker.Infrastructure.Controls;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Factories;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Resources;
using Xamarin.Forms;

namespace BabySleepTracker.Areas.Sleeps.SleepList.ViewModels.Items
{
    [System.Diagnostics.DebuggerDisplay("{Start} - {End} - {IsNight}")]
    public sealed class SleepCellItem : SleepOrWakeCellItemBase, ISleep
    {
        /// <summary>
        /// Date of the list day this cell is shown under. The start and end dates are compared
        /// against it to decide how a cross-midnight sleep is split.
        /// </summary>
        readonly DateTime _currentDate;

        /// <summary>
        /// Starts as an empty collection rather than null, so bindings always have something to
        /// read. InitSleepPlaceAndTags replaces it wholesale.
        /// </summary>
        ObservableCollection<CommonTagModel> _tags = new ObservableCollection<CommonTagModel>();

        public SleepCellItem(SleepDto sleep, DateTime currentDate)
        {
            InnerItem = sleep;

            // Start, End and IsNight are copied once here, while the text properties below read
            // the times from InnerItem directly.
            Start = InnerItem.StartTime;
            End = InnerItem.EndTime;
            IsNight = InnerItem.IsNight;

            _currentDate = currentDate;
        }

		/// <summary>
		/// Settable from outside after construction and null until assigned.
		/// </summary>
		public ICommand TapOnEndTimeCommand { get; set; }

		public ICommand TapOnStartCommand { get; set; }

		public SleepDto InnerItem { get; }

        public string Comment => InnerItem.Comment;

        public int? FirstPlaceId => InnerItem.SleepPlaceId;

        public int? SecondPlaceId => InnerItem.SecondSleepPlaceId;

        public ObservableCollection<CommonTagModel> Tags
        {
            get => _tags;
            // Goes through SetProperty so that a view bound to Tags sees the replaced collection.
            private set => SetProperty(ref _tags, value);
        }

        /// <summary>
        /// For an open sleep (null EndTime) the current time is shown, and only its time of day is
        /// formatted.
        /// </summary>
        public string EndTimeString => InnerItem.EndTime.GetValueOrDefault(NodaTimeHelper.Now).TimeOfDay.ToSumString();

        public int? Order { get; set; }

        public override FormattedString DurationFormattedText
        {
            get
            {
                var formattedTimeString = new FormattedString();

                formattedTimeString.Spans.Add(SpanBuilderFacade.CreateSecondarySpan(StringManager.GetSleepTimeString(IsNight) + ":", false));
                formattedTimeString.Spans.Add(new LineBreak());

                // The duration is drawn in primary colors only when TimeState is Start, otherwise
                // in secondary colors.
                var lightColor = TimeState == TimeState.Start ? Colors.PrimaryTextLight : Colors.SecondaryTextLight;
                var darkColor = TimeState == TimeState.Start ? Colors.PrimaryTextDark : Colors.SecondaryTextDark;

                // When Duration is not greater than zero, the else branch shows the localized
                // "less than a minute" text instead of hours and minutes.
                if (Duration.IsGreatThanZero())
                {
                    // Fully midnight-related mode always shows the whole duration, even when the
                    // sleep spans two days.
                    if (AppSettings.DayCalculation == DayCalculations.MidnightFullyRelated)
                    {
                        var lines = Duration
                            .GetHoursAndMinutesFormattedString(FontHelper.PrimaryTextFontSize, FontHelper.SecondaryTextFontSize);

                        foreach (var line in lines)
                        {
                            line.SetAppThemeColor(Span.TextColorProperty, lightColor, darkColor);
                        }

                        formattedTimeString.Spans.AddRange(lines);
                    }
                    else if (InnerItem.StartTime.Date == InnerItem.EndTime.GetValueOrDefault(NodaTimeHelper.Now).Date)
                    {
                        // Start and end (or now, if still running) fall on the same calendar day,
                        // so there is nothing to clip and the whole duration is shown.
                        var lines = Duration
                            .GetHoursAndMinutesFormattedString(FontHelper.PrimaryTextFontSize, FontHelper.SecondaryTextFontSize);

                        foreach (var line in lines)
                        {
                            line.SetAppThemeColor(Span.TextColorProperty, lightColor, darkColor);
                        }

                        formattedTimeString.Spans.AddRange(lines);
                    }
                    else if (InnerItem.StartTime.Date < _currentDate)
                    {
                        // The sleep began before the list's date, so only the part from the end
                        // day's midnight to the end (or now) is counted. Example: 22:30 to 06:15,
                        // shown under the second day, gives 6h 15m after midnight.
                        var duration = TimeSpanHelper.GetDuration(InnerItem.EndTime.GetValueOrDefault(NodaTimeHelper.Now).Date, InnerItem.EndTime.GetValueOrDefault(NodaTimeHelper.Now));
                        formattedTimeString.Spans.AddRange(GetMidnightSpansAfterMidnight(duration, lightColor, darkColor));
                    }
                    else
                    {
                        // The sleep starts on the list's date and ends on a later day, so only the
                        // part from the start to the end day's midnight is counted. Example: 22:30
                        // to 06:15 gives 1h 30m before midnight.
                        var duration = TimeSpanHelper.GetDuration(InnerItem.StartTime, InnerItem.EndTime.GetValueOrDefault(NodaTimeHelper.Now).Date);
                        formattedTimeString.Spans.AddRange(GetMidnightSpansBeforeMidnight(duration, lightColor, darkColor));
                    }
                }
                else
                {
                    formattedTimeString.Spans.Add(new Span() { Text = LocalizedResources.Common_Duration_LessMinute }.Font(FontHelper.SecondaryTextFontSize).TextColor(lightColor, darkColor));
                }

                return formattedTimeString;
            }
        }

        public FormattedString TopTimeText
        {
            get
            {
                var formattedTimeString = new FormattedString();

                if (InnerItem.EndTime != null)
                {
                    var endTime = InnerItem.EndTime.Value;

                    // Full mode always shows the real end time, adding day and month only when the
                    // end falls on a different day from the list's date.
                    if (AppSettings.DayCalculation == DayCalculations.MidnightFullyRelated)
                    {
                        formattedTimeString.Spans.Add(SpanBuilderFacade.CreateBoldSecondarySpan(endTime.ToString("HH:mm")));

                        if (endTime.Date != _currentDate.Date)
                        {
                            formattedTimeString.Spans.Add(new Span { Text = ", " + endTime.ToString(DateFormats.dd_MMMM) }.Font(FontHelper.SmallestTextFontSize).TextColor(Colors.SecondaryTextLight, Colors.SecondaryTextDark));
                        }
                    }
                    else
                    {
                        // Clipped mode shows an end on a later day than the list's date as 24:00,
                        // the close of this day.
                        if (endTime.Date > _currentDate.Date)
                        {
                            formattedTimeString.Spans.Add(SpanBuilderFacade.CreateBoldSecondarySpan("24:00"));
                        }
                        else
                        {
                            formattedTimeString.Spans.Add(SpanBuilderFacade.CreateBoldSecondarySpan(endTime.ToString("HH:mm")));
                        }
                    }
                }
                else
                {
                    // An open sleep has no end yet, so a placeholder is shown.
                    formattedTimeString.Spans.Add(SpanBuilderFacade.CreateBoldSecondarySpan("--:--"));
                }

                return formattedTimeString;
            }
        }

        /// <summary>
        /// Mirrors TopTimeText for the start. Full mode appends the date when the start is on
        /// another day, and clipped mode shows 00:00 for a start on an earlier day.
        /// </summary>
        public FormattedString BottomTimeText
        {
            get
            {
                var formattedTimeString = new FormattedString();

                if (AppSettings.DayCalculation == DayCalculations.MidnightFullyRelated)
                {
                    formattedTimeString.Spans.Add(SpanBuilderFacade.CreateBoldSecondarySpan(InnerItem.StartTime.ToString("HH:mm")));

                    if (InnerItem.StartTime.Date != _currentDate.Date)
                    {
                        formattedTimeString.Spans.Add(new Span { Text = ", " + InnerItem.StartTime.ToString(DateFormats.dd_MMMM) }.Font(FontHelper.SmallestTextFontSize).TextColor(Colors.SecondaryTextLight, Colors.SecondaryTextDark));
                    }
                }
                else
                {
                    if (InnerItem.StartTime.Date < _currentDate.Date)
                    {
                        formattedTimeString.Spans.Add(SpanBuilderFacade.CreateBoldSecondarySpan("00:00"));
                    }
                    else
                    {
                        formattedTimeString.Spans.Add(SpanBuilderFacade.CreateBoldSecondarySpan(InnerItem.StartTime.ToString("HH:mm")));
                    }
                }

                return formattedTimeString;
            }

        }

		/// <summary>
		/// Replaces Tags with a new collection copied from the given sequence. A null argument
		/// leaves the existing collection in place.
		/// </summary>
		public void InitSleepPlaceAndTags(IEnumerable<CommonTagModel> tags)
		{
			if (tags is not null)
			{
				Tags = new ObservableCollection<CommonTagModel>(tags);
			}
		}

		/// <summary>
		/// Builds the after-midnight block in this order: the clipped hours and minutes, the
		/// localized after-midnight label, two LineBreaks for a blank line, then the full Duration
		/// in parentheses as the total.
		/// </summary>
		IEnumerable<Span> GetMidnightSpansAfterMidnight(TimeSpan duration, Color lightTextColor, Color darkTextColor)
        {
            var result = new List<Span>();

            var hmString = duration.GetHoursAndMinutesFormattedString(primaryFontSize: FontHelper.PrimaryTextFontSize, secondaryFontSize: FontHelper.SecondaryTextFontSize);
            foreach (var span in hmString)
            {
                span.SetAppThemeColor(Span.TextColorProperty, lightTextColor, darkTextColor);
            }

            result.AddRange(hmString);
            result.Add(SpanBuilderFacade.CreatePrimarySpan($" {LocalizedResources.AfterMidnight}", FontHelper.SecondaryTextFontSize, false));
            result.Add(new LineBreak());
            result.Add(new LineBreak());
            result.Add(SpanBuilderFacade.CreateSecondarySpan($"({LocalizedResources.Total}: {Duration.GetHoursAndMinutesString()})", false));

            return result;
        }

        /// <summary>
        /// Same layout as GetMidnightSpansAfterMidnight with the before-midnight label. It is used
        /// when the list shows the day the sleep started.
        /// </summary>
        IEnumerable<Span> GetMidnightSpansBeforeMidnight(TimeSpan duration, Color lightTextColor, Color darkTextColor)
        {
            var result = new List<Span>();

            var hmString = duration.GetHoursAndMinutesFormattedString(primaryFontSize: FontHelper.PrimaryTextFontSize, secondaryFontSize: FontHelper.SecondaryTextFontSize);
            foreach (var span in hmString)
            {
                span.SetAppThemeColor(Span.TextColorProperty, lightTextColor, darkTextColor);
            }

            result.AddRange(hmString);
            result.Add(SpanBuilderFacade.CreatePrimarySpan($" {LocalizedResources.BeforeMidnight}", FontHelper.SecondaryTextFontSize, false));
            result.Add(new LineBreak());
            result.Add(new LineBreak());
            result.Add(SpanBuilderFacade.CreateSecondarySpan($"({LocalizedResources.Total}: {Duration.GetHoursAndMinutesString()})", false));

            return result;
        }

        /// <summary>
        /// Space above the cell is 6 on phones and 10 elsewhere for the first cell (IsFirst), and 3
        /// or 5 for all others.
        /// </summary>
        protected override int Top
        {
            get
            {
                var spacing = 0;
                if (DeviceHelper.IsPhone)
                {
                    spacing = IsFirst ? 6 : 3;
                }
                else
                {
                    spacing = IsFirst ? 10 : 5;
                }

                return spacing;
            }
        }

        /// <summary>
        /// Same scheme for the space below, keyed on IsLast.
        /// </summary>
        protected override int Bottom
        {
            get
            {
                var spacing = 0;
                if (DeviceHelper.IsPhone)
                {
                    spacing = IsLast ? 6 : 3;
                }
                else
                {
                    spacing = IsLast ? 10 : 5;
                }

                return spacing;
            }
        }
    }
}
