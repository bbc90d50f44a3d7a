/*
 * Wraps a hidden platform TimePicker and watches its Time property instead of an event. Each new
 * time not written by ShowStartTime is clamped to MinimumTime and MaximumTime, stored as
 * SelectedTime, then raised through TimeChanged. Storing it fires SelectedTime's change handler,
 * which writes the clamped time back into the platform picker with _isSettingPicker raised.
 */
using System;
using System.ComponentModel;
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Controls.Pickers
{
    /// <summary>
    /// Time input: a picked time, kept within MinimumTime and MaximumTime when they are set, becomes
    /// SelectedTime and is reported through TimeChanged. With no SelectedTime the picker opens at
    /// DefaultTime.
    /// </summary>
    public sealed class TimePickerControl : PickerBase
    {
        public static readonly BindableProperty SelectedTimeProperty = BindableProperty.Create(
            nameof(SelectedTime), typeof(TimeSpan?), typeof(TimePickerControl), null, BindingMode.TwoWay,
            propertyChanged: (b, _, _) => ((TimePickerControl)b).ShowStartTime());

        public static readonly BindableProperty DefaultTimeProperty = BindableProperty.Create(
            nameof(DefaultTime), typeof(TimeSpan), typeof(TimePickerControl), TimeSpan.Zero,
            propertyChanged: (b, _, _) => ((TimePickerControl)b).ShowStartTime());

        /// <summary>
        /// These bounds have no change handler: they affect only the next pick and leave the
        /// current SelectedTime as it is.
        /// </summary>
        public static readonly BindableProperty MinimumTimeProperty = BindableProperty.Create(
            nameof(MinimumTime), typeof(TimeSpan?), typeof(TimePickerControl));

        public static readonly BindableProperty MaximumTimeProperty = BindableProperty.Create(
            nameof(MaximumTime), typeof(TimeSpan?), typeof(TimePickerControl));

        /// <summary>
        /// The "HH:mm" field initializer matches the true default, which raises no change. Setting
        /// false switches to a 12-hour format with an AM or PM designator.
        /// </summary>
        public static readonly BindableProperty Is24HoursProperty = BindableProperty.Create(
            nameof(Is24Hours), typeof(bool), typeof(TimePickerControl), true,
            propertyChanged: (b, _, n) => ((TimePickerControl)b)._picker.Format = (bool)n ? "HH:mm" : "hh:mm tt");

        // fields
        private readonly TimePicker _picker = new TimePicker { Format = "HH:mm" };
        private bool _isSettingPicker;

        // #### Life circle

        public TimePickerControl()
        {
            _picker.PropertyChanged += OnPickerPropertyChanged;
            AddNativePicker();
        }

        public event EventHandler<TimeSpan?> TimeChanged;

        public TimeSpan? SelectedTime
        {
            get => (TimeSpan?)GetValue(SelectedTimeProperty);
            set => SetValue(SelectedTimeProperty, value);
        }

        public TimeSpan DefaultTime
        {
            get => (TimeSpan)GetValue(DefaultTimeProperty);
            set => SetValue(DefaultTimeProperty, value);
        }

        public TimeSpan? MinimumTime
        {
            get => (TimeSpan?)GetValue(MinimumTimeProperty);
            set => SetValue(MinimumTimeProperty, value);
        }

        public TimeSpan? MaximumTime
        {
            get => (TimeSpan?)GetValue(MaximumTimeProperty);
            set => SetValue(MaximumTimeProperty, value);
        }

        public bool Is24Hours
        {
            get => (bool)GetValue(Is24HoursProperty);
            set => SetValue(Is24HoursProperty, value);
        }

        protected override View NativePicker => _picker;

        protected override void OpenPicker()
        {
            ShowStartTime();
            base.OpenPicker();
        }

        /// <summary>
        /// Keeps the platform picker at SelectedTime (else DefaultTime); setting the start value
        /// must not count as a pick. A default may pass midnight (start 23:45 plus 30 minutes), and
        /// the platform picker takes only a time of day.
        /// </summary>
        private void ShowStartTime()
        {
            _isSettingPicker = true;
            // Only the time of day is kept. A DefaultTime of 23:45 plus 30 minutes is 24:15, and
            // the remainder after a whole day gives 00:15.
            _picker.Time = TimeSpan.FromTicks((SelectedTime ?? DefaultTime).Ticks % TimeSpan.TicksPerDay);
            _isSettingPicker = false;
        }

        private void OnPickerPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Other property changes of the platform picker, and times written by ShowStartTime,
            // are not picks.
            if (_isSettingPicker || e.PropertyName != TimePicker.TimeProperty.PropertyName)
            {
                return;
            }

            var time = _picker.Time;
            // For example, with MinimumTime 08:00 and MaximumTime 20:00, a pick of 07:30 becomes
            // 08:00 and one of 21:00 becomes 20:00. Unset bounds leave the time as picked.
            if (MinimumTime.HasValue && time < MinimumTime.Value)
            {
                time = MinimumTime.Value;
            }

            if (MaximumTime.HasValue && time > MaximumTime.Value)
            {
                time = MaximumTime.Value;
            }

            SelectedTime = time;
            // Raised after SelectedTime is stored and carries the clamped time, so handlers and
            // bindings see the same value.
            TimeChanged?.Invoke(this, time);
        }
    }
}
