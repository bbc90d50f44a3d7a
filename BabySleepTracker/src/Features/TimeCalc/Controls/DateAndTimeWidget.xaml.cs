/*
 * A layout control where the user picks a start date, a start time and an interval, and it shows
 * the resulting end date and time as styled text. Its inputs are loaded from a JSON preference
 * when it is built and whenever an InitEndDateControlMessage arrives. Once initialised, each
 * change to an input recomputes the end text and writes the start and interval back to that
 * preference. The _isInit flag stops the setters that Init fires in the constructor from
 * recalculating and saving before InitializeComponent has run; the constructor then calculates and
 * saves once itself.
 */
using System;
using BabySleepTracker.Features.TimeCalc.Models;
using BabySleepTracker.Features.TimeCalc.ViewModels;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Preferences;
using BabySleepTracker.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Features.TimeCalc.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DateAndTimeWidget : StackLayout
    {
        /// <summary>
        /// Stays false while the constructor's first Init assigns the inputs, so OnPropertyChanged
        /// skips recalculation and saving until after InitializeComponent.
        /// </summary>
        private bool _isInit = false;
        private TimeSpan _selectedStartTime;
        private DateTime _selectedStartDate;
        private TimeSpan _period;
        private FormattedString _resultPeriodString;

        public DateAndTimeWidget()
        {
            // If this message arrives once the constructor has finished, _isInit is already true,
            // so each setter inside Init also recalculates and saves; the explicit calls then
            // repeat that final result.
            EventAggregator.Subscribe<InitEndDateControlMessage>(this, () =>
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
            TimeCalcEndDateDto? lastState = null;
            
            if (!string.IsNullOrEmpty(TimeCalcPreferences.LastDateAndTimeInput))
            {
                lastState = JsonHelper.Deserialize<TimeCalcEndDateDto>(TimeCalcPreferences.LastDateAndTimeInput);
            }
            
            // Used when nothing is stored or deserialization yields null: the current moment with
            // a six-hour interval.
            lastState ??= new TimeCalcEndDateDto
            {
                Date = NodaTimeHelper.Now,
                Interval = TimeSpan.FromHours(6)
            };
            
            // The stored moment is split into date and time of day here; SaveState and
            // CalculatePeriodBetweenDates join them back.
            SelectedStartTime = lastState.Date.TimeOfDay;
            SelectedStartDate = lastState.Date.Date;
            Period = lastState.Interval;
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
        
        protected override void OnPropertyChanged(string propertyName = null!)
        {
            // Only the three input properties trigger work; ResultDateString passes straight to
            // the base, so setting it here does not recurse.
            if (propertyName is nameof(SelectedStartTime) or nameof(SelectedStartDate) or nameof(Period))
            {
                if (_isInit)
                {
                    CalculatePeriodBetweenDates();
                    SaveState();
                }
            } 
            
            base.OnPropertyChanged(propertyName);
        }

        private void CalculatePeriodBetweenDates()
        {
            var formatedText = new FormattedString();
            
            // Start 22:30 with a Period of six hours gives an end of 04:30 on the following day,
            // so the day number and month shown can differ from the chosen date.
            var startDate = SelectedStartDate.Date.Add(SelectedStartTime);
            var endDate = startDate.Add(Period);

            // The day number and the time use header size and bold, while the month and comma use
            // body size.
            formatedText.Spans.Add(new Span()
                .Text(endDate.ToString("dd")).Font(FontSizes.Header, FontAttributes.Bold).TextColor(Colors.PrimaryTextLight, Colors.PrimaryTextDark));
            
            formatedText.Spans.Add(new Span()
                .Text(" " + endDate.ToString("MMMM")).Font(FontSizes.Body).TextColor(Colors.PrimaryTextLight, Colors.PrimaryTextDark));

            formatedText.Spans.Add(new Span()
                .Text(", ").Font(FontSizes.Body).TextColor(Colors.PrimaryTextLight, Colors.PrimaryTextDark));
            
            formatedText.Spans.Add(new Span()
                .Text(I18nHelper.Time(endDate)).Font(FontSizes.Header, FontAttributes.Bold).TextColor(Colors.PrimaryTextLight, Colors.PrimaryTextDark));

            ResultDateString = formatedText;
        }

        private void SaveState()
        {
            // Stores the start moment and the interval, not the computed end, so Init can restore
            // the exact inputs.
            var lastState = new TimeCalcEndDateDto
            {
                Date = SelectedStartDate.Date.Add(SelectedStartTime),
                Interval = Period
            };
            
            TimeCalcPreferences.LastDateAndTimeInput = JsonHelper.Serialize(lastState);
        }
    }
}
