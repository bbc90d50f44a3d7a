/*
 * Shows a date as a bold day-and-month line and adds a smaller year line below only when the year
 * is not the current one. The text is refreshed on two paths: a change to the bindable Date
 * property, caught in OnPropertyChanged, and a DateFormatChangedMessage from EventAggregator. The
 * second path lets a new date format redraw the label without Date changing. Until Date is first
 * set, both labels stay empty.
 */
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Models.Common.EventAggregator.Settings;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Controls.Toolbars
{
    public sealed class ToolbarTwoDateLabel : Grid
    {
        #region Fields
        readonly Label _lblTop;
        readonly Label _lblBottom;
        #endregion

        #region Construtors
        public ToolbarTwoDateLabel()
        {
            EventAggregator.Subscribe<DateFormatChangedMessage>(this, OnDateFormatChanged);

            Padding = new Thickness(0, DeviceHelper.OnPlatform(2, 0), 0, DeviceHelper.OnPlatform(2, 1));

            // Both labels share the one grid cell, and UpdateText moves this one between center
            // and top depending on whether the year line is shown.
            _lblTop = new Label
                {
                    FontAttributes = FontAttributes.Bold,
                    FontSize = DeviceHelper.OnPlatform(FontSizes.Body, FontSizes.Header),
                    LineBreakMode = LineBreakMode.NoWrap,
                }
                .Center();
            _lblTop.PrimaryTextColor();
            Children.Add(_lblTop);

            _lblBottom = new Label
                {
                    FontSize = FontSizes.Hint,
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.End,
                    IsVisible = false,
                    LineBreakMode = LineBreakMode.NoWrap,
                };
            _lblBottom.SecondaryTextColor();
            Children.Add(_lblBottom);
        }
        #endregion

        #region Events
        void OnDateFormatChanged()
        {
            UpdateText();
        }
        #endregion

        #region Properties
        public static readonly BindableProperty DateProperty =
            BindableProperty.Create("Date"
                , typeof(System.DateTime)
                , typeof(ToolbarTwoDateLabel)
                , null
                , BindingMode.TwoWay
            );

        public System.DateTime Date
        {
            get => (System.DateTime) GetValue(DateProperty);
            set => SetValue(DateProperty, value);
        }
        #endregion

        /// <summary>
        /// UpdateText runs before the base call, so the labels already hold the new date when
        /// property-changed handlers run.
        /// </summary>
        protected override void OnPropertyChanged(string propertyName = null)
        {
            if (propertyName == nameof(Date))
                UpdateText();
            base.OnPropertyChanged(propertyName);
        }

        void UpdateText()
        {
            _lblTop.Text = Date.DayMonthFull();
            // A date in another year pins the top line to the top and shows the four-digit year at
            // the bottom. Switching back to a current-year date re-centers the top line and hides
            // the year, so both branches must set VerticalOptions.
            if (Date.Year == NodaTimeHelper.Today.Year)
            {
                _lblTop.VerticalOptions = LayoutOptions.Center;
                _lblBottom.IsVisible = false;
            }
            else
            {
                _lblTop.VerticalOptions = LayoutOptions.Start;
                _lblBottom.IsVisible = true;
                _lblBottom.Text = Date.ToString("yyyy");
            }
        }

    }
}
