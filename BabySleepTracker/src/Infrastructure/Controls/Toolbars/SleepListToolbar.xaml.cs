/*
 * Keeps the date picker's look in step with SelectedDate. Each change of that property shows or
 * hides the today button, tints the picker from the cached day status, and rebuilds the date
 * label. The XAML binds the picker two-way to SelectedDate, so a picked date comes back through
 * the same path. A date format message, subscribed to in the constructor, refreshes the picker
 * format and the label.
 */
using System;
using System.CodeDom.Compiler;
using System.Windows.Input;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Controls.Layouts;
using BabySleepTracker.Infrastructure.Controls.Pickers;
using BabySleepTracker.Infrastructure.Data.Repositories.DayNotes;
using BabySleepTracker.Infrastructure.ViewModels;
using BabySleepTracker.Models.Common.EventAggregator.Settings;
using BabySleepTracker.Resources;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Infrastructure.Controls.Toolbars
{
    public partial class SleepListToolbar : ToolbarWith4ButtonsBase
    {
        public static readonly BindableProperty AcceptDateCommandProperty =
            BindableProperty.Create( nameof( AcceptDateCommand ), typeof(ICommand), typeof(SleepListToolbar) );

        public static readonly BindableProperty SelectedDateProperty =
            BindableProperty.Create( nameof( SelectedDate ), typeof(DateTime), typeof(SleepListToolbar), DateTime.MinValue, BindingMode.OneWay );

        public SleepListToolbar()
        {
            InitializeComponent();

            EventAggregator.Subscribe<DateFormatChangedMessage>( this, OnDateFormatChanged );

            // The latest pickable day is read once, when the toolbar is built.
            picker.MaximumDate = NodaTimeHelper.Today;
        }

        public ICommand AcceptDateCommand
        {
            get { return (ICommand)GetValue( AcceptDateCommandProperty ); }
            set { SetValue( AcceptDateCommandProperty, value ); }
        }

        public DateTime SelectedDate
        {
            get { return (DateTime)GetValue( SelectedDateProperty ); }
            set { SetValue( SelectedDateProperty, value ); }
        }

        protected override void OnPropertyChanged( string propertyName = null )
        {
            if( propertyName == nameof( SelectedDate ) )
            {
                btnNow.IsVisible = !NodaTimeHelper.IsToday( SelectedDate );

                // A missing cache entry leaves dayStatus null, which selects the plain input
                // colours. The key drops the time part.
                NoteRepository.DayStatusesCache.TryGetValue( SelectedDate.Date, out var dayStatus );
                // The alpha values work out to 255 * .1 = 25.5, cast to 25 in light theme, and 255
                // * .2 = 51 in dark theme.
                if( dayStatus == null )
                    picker.SetAppThemeColor( BorderWithTap.NormalColorProperty, Colors.InputLight, Colors.InputDark );
                else
                    picker.SetAppThemeColor( BorderWithTap.NormalColorProperty, 
                                             dayStatus.Light.WithAlpha( (byte)( 255 * .1 ) ),
                                             dayStatus.Dark.WithAlpha( (byte)( 255 * .2 ) ) );

                lblDate.Date     = SelectedDate.Date;
                lblDate.DayColor = dayStatus;
                // Build runs after both Date and DayColor are set, so the label is redrawn with
                // both.
                lblDate.Build();
            }

            base.OnPropertyChanged( propertyName );
        }

        private void OnDateFormatChanged()
        {
            // The XAML reads the format only once, so a change must be pushed here.
            picker.Format = I18nHelper.DateShortFormat;
            lblDate.Build();
        }
    }
}
