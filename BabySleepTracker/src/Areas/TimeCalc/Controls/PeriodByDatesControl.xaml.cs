/*
 * A Xamarin.Forms layout that measures the span between a chosen start date and time and an end
 * date and time, shows it as styled text, and stores the inputs as JSON in settings so they
 * survive restarts. The constructor restores the last inputs through Init, then sets _isInit, then
 * computes and saves once. After that, every change to one of the four input properties goes
 * through OnPropertyChanged, which recomputes the text and saves again. A subscribed message
 * reloads the stored inputs and repeats the compute and save steps.
 */
using System;
using System.Collections.Generic;
using BabySleepTracker.Areas.TimeCalc.Models;
using Microsoft.AppCenter.Analytics;
using NodaTime;
using Xamarin.Forms;
using BabySleepTracker.Const;
using BabySleepTracker.Data.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Settings;
using BabySleepTracker.Models.Dto.TimeCalc;
using BabySleepTracker.Rest.Infrastructure.Helpers;
using BabySleepTracker.Resources;

namespace BabySleepTracker.Areas.TimeCalc.Controls
{
    public partial class PeriodByDatesControl : StackLayout
    {
        /// <summary>
        /// Stays false while the constructor runs Init and InitializeComponent, so the setters only
        /// store values there and don't trigger a calculation on half-filled inputs.
        /// </summary>
        private readonly bool _isInit = false;

        private TimeSpan _selectedStartTime;
        private DateTime _selectedStartDate;
        private TimeSpan _selectedEndTime;
        private DateTime _selectedEndDate;

        private FormattedString _resultPeriodString;

        public PeriodByDatesControl()
        {
            // Once _isInit is true, each of the four setters inside Init already recalculates and
            // saves; the two calls after it run once more on the final values.
            EventAggregator.Subscribe<InitLastPeriodControlMessage>(this,
                () =>
                {
                    Init();
                    CalculatePeriodBetweenDates();
                    SaveState();
                });

            Init();

            InitializeComponent();

            _isInit = true;

            CalculatePeriodBetweenDates();
            SaveState();
        }

        private void Init()
        {
            TimeCalcPeriodDto lastCalcPeriodDto = null;
            // If nothing is stored, or the JSON deserializes to null, the inputs default to a
            // two-hour span starting now.
            if (!string.IsNullOrEmpty(TimeCalcSettings.LastPeriodInput))
                lastCalcPeriodDto = JsonHelper.Deserialize<TimeCalcPeriodDto>(TimeCalcSettings.LastPeriodInput);

            if (lastCalcPeriodDto == null)
                lastCalcPeriodDto = new TimeCalcPeriodDto
                {
                    StartDate = NodaTimeHelper.Now,
                    EndDate = NodaTimeHelper.Now.AddHours(2)
                };

            // Each stored moment is split into a date part and a time-of-day part, matching the
            // separate date and time inputs.
            SelectedStartTime = lastCalcPeriodDto.StartDate.TimeOfDay;
            SelectedStartDate = lastCalcPeriodDto.StartDate.Date;
            SelectedEndTime = lastCalcPeriodDto.EndDate.TimeOfDay;
            SelectedEndDate = lastCalcPeriodDto.EndDate.Date;
        }

        public TimeSpan SelectedStartTime
        {
            get => _selectedStartTime;
            set
            {
                _selectedStartTime = value;
                OnPropertyChanged(nameof(SelectedStartTime));
            }
        }

        public DateTime SelectedStartDate
        {
            get => _selectedStartDate;
            set
            {
                _selectedStartDate = value;
                OnPropertyChanged(nameof(SelectedStartDate));
            }
        }

        public TimeSpan SelectedEndTime
        {
            get => _selectedEndTime;
            set
            {
                _selectedEndTime = value;
                OnPropertyChanged(nameof(SelectedEndTime));
            }
        }

        public DateTime SelectedEndDate
        {
            get => _selectedEndDate;
            set
            {
                _selectedEndDate = value;
                OnPropertyChanged(nameof(SelectedEndDate));
            }
        }

        public FormattedString ResultIntervalString
        {
            get => _resultPeriodString;
            private set
            {
                _resultPeriodString = value;
                OnPropertyChanged();
            }
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            // Only the four input properties lead to a recalculation; ResultIntervalString and
            // others pass straight to the base.
            if (propertyName == nameof(SelectedStartTime)
                || propertyName == nameof(SelectedStartDate)
                || propertyName == nameof(SelectedEndTime)
                || propertyName == nameof(SelectedEndDate))

                if (_isInit)
                {
                    CalculatePeriodBetweenDates();
                    SaveState();
                }

            base.OnPropertyChanged(propertyName);
        }

        private void CalculatePeriodBetweenDates()
        {
            var formattedString = new FormattedString();

            var startPeriod = SelectedStartDate.Date.Add(SelectedStartTime);
            var endPeriod = SelectedEndDate.Date.Add(SelectedEndTime);

            // Equal start and end give a zero period, so no spans are written and the result is an
            // empty string rather than the error text.
            if (startPeriod <= endPeriod)
            {
                // For 10:00 on day 1 to 12:30 on day 2 this gives 1 day, 2 hours, 30 minutes; zero
                // units are left out, so 10:00 to 12:00 shows only hours.
                var period = NodaTimeHelper.GetPeriod(startPeriod, endPeriod, PeriodUnits.Days | PeriodUnits.Hours | PeriodUnits.Minutes);
                if (period.Days > 0)
                    WriteSpans(formattedString, period.Days, period.Days.GetDaysDurationNominative());
                if (period.Hours > 0)
                    WriteSpans(formattedString, (int)period.Hours, ((int)period.Hours).GetHoursDurationNominative());
                if (period.Minutes > 0)
                    WriteSpans(formattedString, (int)period.Minutes, ((int)period.Minutes).GetMinutesDurationNominative());
            }
            else
            {
                formattedString.Spans.Add(new Span()
                    .Text(LocalizedResources.TimeCalc_Error_0)
                    .Font(size: FontHelper.SecondaryTextFontSize)
                    .TextColor(Colors.PrimaryTextLight, Colors.PrimaryTextDark));
            }

            // An analytics event is tracked on every recalculation, including each input change
            // and the error case.
            Analytics.TrackEvent(AnalyticEvents.UseTimeCalc, new Dictionary<string, string>
            {
                {"type", "periodByDates"}
            });

            ResultIntervalString = formattedString;
        }

        private static void WriteSpans(FormattedString formattedString, int value, string stringValue)
        {
            // The separator goes in only after earlier spans, so the text never starts with a
            // space.
            if (formattedString.Spans.Count > 0)
                formattedString.Spans.Add(new Span().Text(" "));

            // The number is bold at caption size, and the unit word that follows is at primary
            // size; each span gets a light and a dark text color.
            formattedString.Spans.Add(new Span()
                .Text(value.ToString())
                .Font(size: FontHelper.CaptionFontSize, fontAttributes: FontAttributes.Bold)
                .TextColor(Colors.PrimaryTextLight, Colors.PrimaryTextDark));

            formattedString.Spans.Add(new Span()
                .Text(" " + stringValue)
                .Font(size: FontHelper.PrimaryTextFontSize)
                .TextColor(Colors.PrimaryTextLight, Colors.PrimaryTextDark));
        }

        private void SaveState()
        {
            // The inputs are saved even when the start is after the end, so the invalid pair is
            // what Init restores next time.
            var period = new TimeCalcPeriodDto();
            period.StartDate = SelectedStartDate.Date.Add(SelectedStartTime);
            period.EndDate = SelectedEndDate.Date.Add(SelectedEndTime);

            TimeCalcSettings.LastPeriodInput = JsonHelper.Serialize(period);
        }
    }
}
