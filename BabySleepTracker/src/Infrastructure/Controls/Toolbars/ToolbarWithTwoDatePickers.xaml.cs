/*
 * Exposes the selected start and end dates and two accept commands as bindable properties, which
 * the markup binds two-way to the start and end date pickers and to their accept commands. When
 * either date changes, OnPropertyChanged copies it into the matching label. A new end date also
 * becomes the start picker's upper bound. The end picker's upper bound is set to today once, at
 * construction.
 */
using System.Windows.Input;
using BabySleepTracker.Infrastructure.Helpers;
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Controls.Toolbars
{
    public partial class ToolbarWithTwoDatePickers : ToolbarWith2ButtonsBase
    {
        public ToolbarWithTwoDatePickers()
        {
            InitializeComponent();

            // This runs after InitializeComponent because the named pickers exist only from then
            // on; today is read once here and is not refreshed later.
            pickerEnd.MaximumDate = NodaTimeHelper.Today;
        }

        public static readonly BindableProperty AcceptStartDateCommandProperty =
            BindableProperty.Create(nameof(AcceptStartDateCommand), typeof(ICommand), typeof(ToolbarWithTwoDatePickers));

        public static readonly BindableProperty AcceptEndDateCommandProperty =
            BindableProperty.Create(nameof(AcceptEndDateCommand), typeof(ICommand), typeof(ToolbarWithTwoDatePickers));

        /// <summary>
        /// No default value is given, so StartDate and EndDate hold default(DateTime) until a
        /// binding or caller sets them.
        /// </summary>
        public static readonly BindableProperty StartDateProperty =
            BindableProperty.Create(nameof(StartDate), typeof(System.DateTime), typeof(ToolbarWithTwoDatePickers));

        public static readonly BindableProperty EndDateProperty =
            BindableProperty.Create(nameof(EndDate), typeof(System.DateTime), typeof(ToolbarWithTwoDatePickers));

        public static readonly BindableProperty MaxIntervalProperty =
            BindableProperty.Create(nameof(MaxInterval), typeof(int?), typeof(ToolbarWithTwoDatePickers),
                7);

        public ICommand AcceptStartDateCommand
        {
            get => (ICommand)GetValue(AcceptStartDateCommandProperty);
            set => SetValue(AcceptStartDateCommandProperty, value);
        }

        public ICommand AcceptEndDateCommand
        {
            get => (ICommand)GetValue(AcceptEndDateCommandProperty);
            set => SetValue(AcceptEndDateCommandProperty, value);
        }

        public System.DateTime StartDate
        {
            get => (System.DateTime)GetValue(StartDateProperty);
            set => SetValue(StartDateProperty, value);
        }

        public System.DateTime EndDate
        {
            get => (System.DateTime)GetValue(EndDateProperty);
            set => SetValue(EndDateProperty, value);
        }

        public int? MaxInterval
        {
            get => (int?)GetValue(MaxIntervalProperty);
            set => SetValue(MaxIntervalProperty, value);
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            // Bindable property setters raise OnPropertyChanged with the property's name, so this
            // branch handles picker changes, binding updates and direct sets alike.
            if (propertyName == nameof(StartDate))
            {
                lblStart.Date = StartDate;
            }
            else if (propertyName == nameof(EndDate))
            {
                // Only the start picker's limit moves here; StartDate itself is left as it is.
                pickerStart.MaximumDate = EndDate;
                lblEnd.Date = EndDate;
            }

            // The base call comes after the label updates, so PropertyChanged listeners see the
            // labels already refreshed.
            base.OnPropertyChanged(propertyName);
        }
    }
}
