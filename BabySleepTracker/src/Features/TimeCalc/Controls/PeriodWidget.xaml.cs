/*
 * A period calculator control: the user sets a start and an end, each as a date plus a time of
 * day, and it shows the elapsed days, hours and minutes as styled text. The last input is stored
 * as JSON in preferences and restored on construction or on an InitLastPeriodControlMessage.
 * Changes to the four selection properties pass through OnPropertyChanged, which recomputes the
 * text and saves it once construction has finished. Init is run first; the calculation and save
 * follow after it.
 */
using System;
using System.Runtime.CompilerServices;
using BabySleepTracker.Features.TimeCalc.Models;
using BabySleepTracker.Infrastructure;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Preferences;
using BabySleepTracker.Resources;
using NodaTime;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Features.TimeCalc.Controls
{
    public partial class PeriodWidget : StackLayout
    {
        #region State

        /// <summary>
        /// Stays false until InitializeComponent returns. While Init fills the four properties in
        /// the constructor, no recalculation or save happens, so preferences are not rewritten with
        /// a half-loaded selection.
        /// </summary>
        private readonly bool _isInit;

        /// <summary>
        /// Date and time of day are held apart. Wherever a full moment is needed, they are
        /// recombined as the date part plus the time.
        /// </summary>
        private TimeSpan _selectedStartTime;
        private DateTime _selectedStartDate;
        private TimeSpan _selectedEndTime;
        private DateTime _selectedEndDate;
        private FormattedString _resultPeriodString;

        #endregion

        #region Properties

        public TimeSpan SelectedStartTime
        {
            get => _selectedStartTime;

            set
            {
                _selectedStartTime = value;
                OnPropertyChanged();
            }
        }

        public DateTime SelectedStartDate
        {
            get => _selectedStartDate;

            set
            {
                _selectedStartDate = value;
                OnPropertyChanged();
            }
        }

        public TimeSpan SelectedEndTime
        {
            get => _selectedEndTime;

            set
            {
                _selectedEndTime = value;
                OnPropertyChanged();
            }
        }

        public DateTime SelectedEndDate
        {
            get => _selectedEndDate;

            set
            {
                _selectedEndDate = value;
                OnPropertyChanged();
            }
        }

        public FormattedString ResultIntervalString
        {
            get => _resultPeriodString;

            private set
            {
                _resultPeriodString = value;
                // A null name does not match any case in the OnPropertyChanged override, so
                // setting the result never starts another calculation. Under the
                // INotifyPropertyChanged convention, null means every property changed.
                OnPropertyChanged(null);
            }
        }

        #endregion

        public PeriodWidget()
        {
            // Reloads the stored input on request. Here _isInit is already true, so each property
            // set in Init also recalculates and saves; the explicit calls after it act on the full
            // selection.
            EventAggregator.Subscribe<InitLastPeriodControlMessage>(this, () =>
            {
                Init();
                CalculatePeriodBetweenDates();
                SaveState();
            });
            
            Init();
            InitializeComponent();

            _isInit = true;

            // Needed because the property-change path was skipped while _isInit was false.
            CalculatePeriodBetweenDates();
            SaveState();
        }

        private void Init()
        {
            TimeCalcPeriodDto state = null;

            if (!string.IsNullOrEmpty(TimeCalcPreferences.LastPeriodInput))
            {
                state = JsonHelper.Deserialize<TimeCalcPeriodDto>(TimeCalcPreferences.LastPeriodInput);
            }

            // Covers both an empty preference and a deserialize that yields null. The default
            // spans two hours from now, so a start at 23:00 gives an end at 01:00 on the next
            // date.
            if (state == null)
            {
                state = new TimeCalcPeriodDto
                {
                    StartDate = NodaTimeHelper.Now,
                    EndDate = NodaTimeHelper.Now.AddHours(2)
                };
            }

            SelectedStartTime = state.StartDate.TimeOfDay;
            SelectedStartDate = state.StartDate.Date;
            SelectedEndTime = state.EndDate.TimeOfDay;
            SelectedEndDate = state.EndDate.Date;
        }

        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            switch (propertyName)
            {
                case nameof(SelectedStartTime):
                case nameof(SelectedStartDate):
                case nameof(SelectedEndTime):
                case nameof(SelectedEndDate):
                    if (_isInit)
                    {
                        CalculatePeriodBetweenDates();
                        SaveState();
                    }
                    break;
            }

            base.OnPropertyChanged(propertyName);
        }

        private void CalculatePeriodBetweenDates()
        {
            var formattedString = new FormattedString();

            // Example: a start of 22:15 on one date and an end of 01:45 the next day give 0 days,
            // 3 hours and 30 minutes. That shows as "3", the hours unit, then "30", the minutes
            // unit.
            var dateFrom = SelectedStartDate.Date.Add(SelectedStartTime);
            var dateTo = SelectedEndDate.Date.Add(SelectedEndTime);

            // Equal moments give a zero period. No component is positive, so the result has no
            // spans at all. A start after the end shows the error hint instead.
            if (dateFrom <= dateTo)
            {
                var period = NodaTimeHelper.GetPeriod(dateFrom, dateTo, PeriodUnits.Days | PeriodUnits.Hours | PeriodUnits.Minutes);

                if (period.Days > 0)
                {
                    WriteSpans(formattedString, period.Days, StringManager.GetDaysDurationNominative(period.Days));
                }

                if (period.Hours > 0)
                {
                    // The Hours and Minutes of a NodaTime Period are long, so they are cast for
                    // display and for picking the word form.
                    WriteSpans(formattedString, (int)period.Hours, StringManager.GetHoursDurationNominative((int)period.Hours));
                }

                if (period.Minutes > 0)
                {
                    WriteSpans(formattedString, (int)period.Minutes, StringManager.GetMinutesDurationNominative((int)period.Minutes));
                }
            }
            else
            {
                formattedString.Spans.Add(new Span().Text(LocalizedResources.TimeCalc_Error_0).Font(FontSizes.Hint).TextColor(Colors.PrimaryTextLight, Colors.PrimaryTextDark));
            }

            ResultIntervalString = formattedString;
        }

        private static void WriteSpans(FormattedString formattedString, int value, string stringValue)
        {
            // Puts a space before every group except the first.
            if (formattedString.Spans.Count > 0)
            {
                formattedString.Spans.Add(new Span().Text(" "));
            }

            // The number is a bold header-size span, and its unit word follows as a smaller
            // body-size span with a leading space.
            formattedString.Spans.Add(new Span().Text(value.ToString()).Font(FontSizes.Header, FontAttributes.Bold).TextColor(Colors.PrimaryTextLight, Colors.PrimaryTextDark));
            formattedString.Spans.Add(new Span().Text(" " + stringValue).Font(FontSizes.Body).TextColor(Colors.PrimaryTextLight, Colors.PrimaryTextDark));
        }

        private void SaveState()
        {
            // Uses the same shape that Init reads back, so the next load restores both dates and
            // times exactly.
            var state = new TimeCalcPeriodDto
            {
                StartDate = SelectedStartDate.Date.Add(SelectedStartTime),
                EndDate = SelectedEndDate.Date.Add(SelectedEndTime)
            };

            TimeCalcPreferences.LastPeriodInput = JsonHelper.Serialize(state);
        }
    }
}
