/*
 * Works out an end date and time by adding a period to a chosen start date and time, shows the
 * result as a formatted string, and stores the inputs as JSON in settings. The constructor
 * restores saved inputs with Init before InitializeComponent, then sets _isInit so that later
 * changes to any of the three inputs recompute and save. An InitEndDateControlMessage reloads the
 * inputs from settings and repeats the calculation and save. Each calculation also sends an
 * analytics event.
 */
using System;
using System.Collections.Generic;
using BabySleepTracker.Const;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Resources;
using Microsoft.AppCenter.Analytics;
using Xamarin.Forms;
using BabySleepTracker.Areas.TimeCalc.Models;
using BabySleepTracker.Data.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Settings;
using BabySleepTracker.Infrastructure.ViewModels;
using BabySleepTracker.Models.Dto.TimeCalc;
using BabySleepTracker.Rest.Infrastructure.Helpers;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Areas.TimeCalc.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EndDateByPeriodControl : StackLayout
    {
        /// <summary>
        /// Stays false while the constructor restores inputs, so those setters only raise
        /// notifications; once true, every input change recalculates and saves.
        /// </summary>
        bool _isInit;

        private TimeSpan _selectedStartTime;
        private DateTime _selectedStartDate;
        private TimeSpan _period;
        private FormattedString _resultPeriodString;

        public EndDateByPeriodControl()
        {
            // The handler runs after construction, when _isInit is already true, so each setter
            // inside Init also recalculates and saves before the explicit calls below.
            EventAggregator.Subscribe<InitEndDateControlMessage>(this, () =>
            {
                Init();
                CalculatePeriodBetweenDates();
                SaveState();
            });

            // Runs while _isInit is false, so the values are in place before the XAML is built
            // without triggering a calculation or save.
            Init();

            InitializeComponent();

            _isInit = true;

            // Needed because the setters inside Init skipped the calculation and save.
            CalculatePeriodBetweenDates();
            SaveState();
        }

        private void Init()
        {
            TimeCalcEndDateDto dto = null;
            // The dto stays null when nothing was saved or deserialization yields null, and the
            // fallback below then applies.
            if (!string.IsNullOrEmpty(TimeCalcSettings.LastDateAndTimeInput))
            {
                dto = JsonHelper.Deserialize<TimeCalcEndDateDto>(TimeCalcSettings.LastDateAndTimeInput);
            }

            if (dto == null)
            {
                // The default is the current time with a six-hour period.
                dto = new TimeCalcEndDateDto
                {
                    Date = NodaTimeHelper.Now,
                    Interval = TimeSpan.FromHours(6)
                };
            }

            // Splits the stored combined timestamp back into the date and time-of-day parts that
            // SaveState joined.
            SelectedStartTime = dto.Date.TimeOfDay;
            SelectedStartDate = dto.Date.Date;
            Period = dto.Interval;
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

        public TimeSpan Period
        {
            get => _period;
            set
            {
                _period = value;
                OnPropertyChanged(nameof(Period));
            }
        }

        public FormattedString ResultDateString
        {
            get => _resultPeriodString;
            private set
            {
                _resultPeriodString = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Catches change notifications for the three inputs so that a single setter call refreshes
        /// the result and the stored state.
        /// </summary>
        protected override void OnPropertyChanged(string propertyName = null)
        {
            if (propertyName == nameof(SelectedStartTime) || 
                propertyName == nameof(SelectedStartDate) || 
                propertyName == nameof(Period))
            {
                // By default are invoked on setting initial values
                if (_isInit)
                {
                    CalculatePeriodBetweenDates();
                    SaveState();
                }
            }

            // Always forwards the notification, so bindings update whether or not a recalculation
            // happened.
            base.OnPropertyChanged(propertyName);
        }

        private void CalculatePeriodBetweenDates()
        {
            FormattedString formatedString = new FormattedString();

            // For example, a start of 10 January at 22:30 with a six-hour period gives 11 January
            // at 04:30, shown as "11", " January", ", ", "04:30". The month name follows the
            // current culture, and HH gives 24-hour time.
            DateTime startDate = SelectedStartDate.Date.Add(SelectedStartTime);
            DateTime endDate = startDate.Add(Period);

            formatedString.Spans.Add(new Span()
                .Text(endDate.ToString("dd"))
                .Font(FontHelper.CaptionFontSize, FontAttributes.Bold)
                .TextColor(Colors.PrimaryTextLight, Colors.PrimaryTextDark));

            formatedString.Spans.Add(new Span()
                .Text($" {endDate:MMMM}")
                .Font(FontHelper.PrimaryTextFontSize, FontAttributes.None)
                .TextColor(Colors.PrimaryTextLight, Colors.PrimaryTextDark));

            formatedString.Spans.Add(new Span()
                .Text(", ")
                .Font(FontHelper.PrimaryTextFontSize, FontAttributes.None)
                .TextColor(Colors.PrimaryTextLight, Colors.PrimaryTextDark));

            formatedString.Spans.Add(new Span()
                .Text(endDate.ToString("HH:mm"))
                .Font(FontHelper.CaptionFontSize, FontAttributes.Bold)
                .TextColor(Colors.PrimaryTextLight, Colors.PrimaryTextDark));

            // Fires on every recalculation, including one for each changed input.
            Analytics.TrackEvent(AnalyticEvents.UseTimeCalc, new Dictionary<string, string> { { "type", "endDateByPeriod" } });

            // The setter raises a notification named ResultDateString, which the override ignores,
            // so no recursive recalculation happens.
            ResultDateString = formatedString;
        }

        private void SaveState()
        {
            // Stores the start as one combined timestamp, which Init later splits back into date
            // and time.
            TimeCalcEndDateDto dto = new TimeCalcEndDateDto
            {
                Date = SelectedStartDate.Date.Add(SelectedStartTime),
                Interval = Period
            };

            TimeCalcSettings.LastDateAndTimeInput = JsonHelper.Serialize(dto);
        }
    }
}
