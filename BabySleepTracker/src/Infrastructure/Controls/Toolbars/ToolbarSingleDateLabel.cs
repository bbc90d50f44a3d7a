/*
 * Renders one date as a centered two-line label: a bold upper line over a smaller secondary line,
 * each given a light and a dark color. Build chooses the lines by comparing Date with today. For
 * tomorrow, today or yesterday, the relative word goes on top and the date below. For any other
 * day, the date goes on top and the weekday name below. The constructor runs Build with the
 * default Date, and setting Date does not rebuild, so callers must call Build after assigning it.
 */
using System;
using System.Globalization;
using BabySleepTracker.Infrastructure.Factories;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Resources;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Controls.Toolbars
{
    public sealed class ToolbarSingleDateLabel : ContentView
    {
        #region Fields
        readonly Label _lbl;
        #endregion

        #region Constructors
        public ToolbarSingleDateLabel()
        {
            _lbl = new Label().TextCenter();
            Content = _lbl;

            Build();
        }
        #endregion

        #region Properties
        public DateTime Date { get; set; }
        public LightDarkModel DayColor { get; set; }
        #endregion

        #region Private Helpers
        public void Build()
        {
            FormattedString fs;

            var vDate = DateToString(Date);
            if (NodaTimeHelper.IsTomorrow(Date))
            {
                fs = GetFormattedString(LocalizedResources.Tomorrow, vDate);
            }
            else if (NodaTimeHelper.IsToday(Date))
            {
                fs = GetFormattedString(LocalizedResources.Today, vDate);
            }
            else if (NodaTimeHelper.IsYesterday(Date))
            {
                fs = GetFormattedString(LocalizedResources.Yesterday, vDate);
            }
            else
            {
                // Any other day falls back to the weekday name from the current UI culture, shown
                // beneath the date.
                var dayName = CultureInfo.CurrentUICulture.DateTimeFormat.GetDayName(Date.DayOfWeek);
                fs = GetFormattedString(vDate, dayName);
            }

            _lbl.FormattedText = fs;
        }

        FormattedString GetFormattedString(string top, string bottom)
        {
            var fs = new FormattedString();

            var (topDayLight, topDayDark) = GetTopTextColors();
            var (bottomDayLight, bottomDayDark) = GetBottomTextColors();

            var fontSize = DeviceHelper.OnPlatform(
                FontSizes.Body,
                FontSizes.Header);

            // The top line's size depends on the platform through DeviceHelper.OnPlatform, while
            // the bottom line always uses the hint size with no font attributes.
            fs.Spans.Add(SpanFactory.Default(top, fontSize, FontAttributes.Bold,
                topDayLight, topDayDark));
            // This line-break span is what splits the single label into two lines.
            fs.Spans.Add(new LineBreak(1));
            fs.Spans.Add(SpanFactory.Default(bottom, FontSizes.Hint, null,
                bottomDayLight, bottomDayDark));

            return fs;
        }

        (Color LightDay, Color DarkDay) GetTopTextColors()
        {
            var topDayLight = Colors.PrimaryTextLight;
            var topDayDark = Colors.PrimaryTextDark;

            return (topDayLight, topDayDark);
        }

        (Color LightDay, Color DarkDay) GetBottomTextColors()
        {
            var bottomDayLight = Colors.SecondaryTextLight;
            var bottomDayDark = Colors.SecondaryTextDark;

            return (bottomDayLight, bottomDayDark);
        }

        static string DateToString(DateTime date)
        {
            // The year is compared with NodaTimeHelper.Today, so a date from last year gets the
            // full date with its year, while any date in the current year shows only the day and
            // month.
            if (NodaTimeHelper.Today.Year != date.Year)
                return date.DateFull();
            return date.DayMonthFull();
        }
        #endregion
    }
}
