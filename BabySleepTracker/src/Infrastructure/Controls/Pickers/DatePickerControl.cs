/*
 * Wraps a hidden platform DatePicker. PickerBase opens it on tap, and its DateSelected event feeds
 * OnDateSelected, which stores the day as SelectedDate and then offers it to AcceptCommand.
 * Whenever the start date or a bound changes, SetPicker writes SelectedDate or DefaultDate back
 * into the platform picker with _isSettingPicker raised, so those writes are not taken for picks.
 * The clear button sits in the grid's second column.
 */
using System;
using System.Windows.Input;
using BabySleepTracker.Infrastructure.Controls.Buttons;
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Controls.Pickers
{
    /// <summary>
    /// Date input: a picked date within MinimumDate and MaximumDate becomes SelectedDate, then
    /// AcceptCommand runs with it. With no SelectedDate the picker opens at DefaultDate; WithClear
    /// adds a button that empties SelectedDate.
    /// </summary>
    public sealed class DatePickerControl : PickerBase
    {
        /// <summary>
        /// This runs on every SelectedDate change, including picks and clears. It refreshes the
        /// clear button and moves the platform picker to the new start date; for example, clearing
        /// moves it to DefaultDate.
        /// </summary>
        public static readonly BindableProperty SelectedDateProperty = BindableProperty.Create(
            nameof(SelectedDate), typeof(DateTime?), typeof(DatePickerControl), null, BindingMode.TwoWay,
            propertyChanged: (b, _, _) =>
            {
                ((DatePickerControl)b).UpdateClearButton();
                ((DatePickerControl)b).ShowStartDate();
            });

        public static readonly BindableProperty DefaultDateProperty = BindableProperty.Create(
            nameof(DefaultDate), typeof(DateTime), typeof(DatePickerControl), DateTime.Today,
            propertyChanged: (b, _, _) => ((DatePickerControl)b).ShowStartDate());

        /// <summary>
        /// Bound changes go through SetPicker, so the bound is applied before the start date is
        /// rewritten. The 1900 and 2100 defaults raise no change, so the platform picker keeps its
        /// own bounds until these properties are set.
        /// </summary>
        public static readonly BindableProperty MinimumDateProperty = BindableProperty.Create(
            nameof(MinimumDate), typeof(DateTime), typeof(DatePickerControl), new DateTime(1900, 1, 1),
            propertyChanged: (b, _, n) => ((DatePickerControl)b).SetPicker(p => p.MinimumDate = (DateTime)n));

        public static readonly BindableProperty MaximumDateProperty = BindableProperty.Create(
            nameof(MaximumDate), typeof(DateTime), typeof(DatePickerControl), new DateTime(2100, 12, 31),
            propertyChanged: (b, _, n) => ((DatePickerControl)b).SetPicker(p => p.MaximumDate = (DateTime)n));

        /// <summary>
        /// A default value raises no change, so the "d" default never reaches the platform picker;
        /// only an assigned Format is copied over.
        /// </summary>
        public static readonly BindableProperty FormatProperty = BindableProperty.Create(
            nameof(Format), typeof(string), typeof(DatePickerControl), "d",
            propertyChanged: (b, _, n) => ((DatePickerControl)b)._picker.Format = (string)n);

        public static readonly BindableProperty AcceptCommandProperty = BindableProperty.Create(
            nameof(AcceptCommand), typeof(ICommand), typeof(DatePickerControl));

        public static readonly BindableProperty WithClearProperty = BindableProperty.Create(
            nameof(WithClear), typeof(bool), typeof(DatePickerControl), false,
            propertyChanged: (b, _, _) => ((DatePickerControl)b).UpdateClearButton());

        // fields
        private readonly DatePicker _picker = new DatePicker();
        private readonly TransparentImageButton _btnClear;
        /// <summary>
        /// True only inside SetPicker, while this code itself is changing the platform picker's
        /// date.
        /// </summary>
        private bool _isSettingPicker;

        // #### Life circle

        public DatePickerControl()
        {
            _picker.DateSelected += OnDateSelected;
            AddNativePicker();

            // Starts hidden to match the default WithClear false and null SelectedDate, since
            // those defaults never call UpdateClearButton.
            _btnClear = new TransparentImageButton { IsVisible = false, VerticalOptions = LayoutOptions.Center };
            _btnClear.SetDynamicResource(CustomImageButtonBase.SourceProperty, "DeleteIcon");
            // Clearing only nulls SelectedDate and does not run AcceptCommand, because the picker
            // move that follows happens with _isSettingPicker raised.
            _btnClear.Command = new Command(() => SelectedDate = null);
            Grd.Children.Add(_btnClear, 1, 0);
        }

        public DateTime? SelectedDate
        {
            get => (DateTime?)GetValue(SelectedDateProperty);
            set => SetValue(SelectedDateProperty, value);
        }

        public DateTime DefaultDate
        {
            get => (DateTime)GetValue(DefaultDateProperty);
            set => SetValue(DefaultDateProperty, value);
        }

        public DateTime MinimumDate
        {
            get => (DateTime)GetValue(MinimumDateProperty);
            set => SetValue(MinimumDateProperty, value);
        }

        public DateTime MaximumDate
        {
            get => (DateTime)GetValue(MaximumDateProperty);
            set => SetValue(MaximumDateProperty, value);
        }

        public string Format
        {
            get => (string)GetValue(FormatProperty);
            set => SetValue(FormatProperty, value);
        }

        public ICommand AcceptCommand
        {
            get => (ICommand)GetValue(AcceptCommandProperty);
            set => SetValue(AcceptCommandProperty, value);
        }

        public bool WithClear
        {
            get => (bool)GetValue(WithClearProperty);
            set => SetValue(WithClearProperty, value);
        }

        protected override View NativePicker => _picker;

        protected override void OpenPicker()
        {
            // The picker is reset before it gets focus, so the dialog opens at SelectedDate, or
            // else DefaultDate, rather than wherever it was last left.
            ShowStartDate();
            base.OpenPicker();
        }

        private void ShowStartDate()
        {
            SetPicker(null);
        }

        /// <summary>
        /// Sets a bound of the platform picker, if given, and puts the picker back at the start
        /// value within its bounds; a date that this moves or clamps is not the user's pick.
        /// </summary>
        private void SetPicker(Action<DatePicker> setBound)
        {
            _isSettingPicker = true;
            setBound?.Invoke(_picker);
            _picker.Date = SelectedDate ?? DefaultDate;
            _isSettingPicker = false;
        }

        private void OnDateSelected(object sender, DateChangedEventArgs e)
        {
            if (_isSettingPicker)
            {
                return;
            }

            // Only the day part is kept. The property-changed handler finishes before
            // AcceptCommand runs, so the clear button is already updated when the command sees the
            // date.
            SelectedDate = e.NewDate.Date;
            // The == true test treats a null AcceptCommand the same as one that refuses the date.
            if (AcceptCommand?.CanExecute(SelectedDate) == true)
            {
                AcceptCommand.Execute(SelectedDate);
            }
        }

        private void UpdateClearButton()
        {
            _btnClear.IsVisible = WithClear && SelectedDate.HasValue;
        }
    }
}
