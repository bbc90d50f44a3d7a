/*
 * Sizes and labels a sleep chart that compares a current period with the previous one, and colours
 * the toggle cards for each of its four series. GetMaximumValue scans ChartData for the largest
 * minute value across both periods to give a y-axis ceiling. The card and series methods read the
 * same ChartPreferences flags, so a series and its card agree on visibility when both are applied.
 * Two event handlers rewrite the chart's numeric minute labels, on the axis and on data markers,
 * as hours-and-minutes text through StringManager.
 */
using BabySleepTracker.Infrastructure.Controls.Layouts;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Preferences;
using BabySleepTracker.Resources;
using System;
using System.Linq;
using Syncfusion.SfChart.XForms;
using Xamarin.Forms;

namespace BabySleepTracker.Features.Reports.Controls.Chart
{
    public partial class ChartRootControl : ReportsControlBase
    {
        #region Events
        /// <summary>
        /// Returns the chart's upper bound in minutes: the largest total, night, day or wake value
        /// of either period plus 60, so the tallest point keeps an hour of headroom. Returns null
        /// when ChartData is empty.
        /// </summary>
        private int? GetMaximumValue()
        {
            // Starts as null and is only assigned inside the ChartData.Any() branch, so an empty
            // ChartData returns null rather than a number.
            int? maxValue = default;

            if (ChartData.Any())
            {
                int? maxTotalSleepValue = default;
                int? maxNightSleepValue = default;
                int? maxDaySleepValue = default;
                int? maxWakeValue = default;

                // Each Any guard filters out items whose value is null before calling Max, because
                // Max over an empty int sequence throws; a field with no values anywhere keeps its
                // maximum as null.
                if (ChartData.Any(x => x.TotalSleepMinutes.HasValue))
                {
                    maxTotalSleepValue = ChartData.Where(x => x.TotalSleepMinutes.HasValue).Max(x => x.TotalSleepMinutes.Value);
                }
                if (ChartData.Any(x => x.NightSleepMinutes.HasValue))
                {
                    maxNightSleepValue = ChartData.Where(x => x.NightSleepMinutes.HasValue).Max(x => x.NightSleepMinutes.Value);
                }
                if (ChartData.Any(x => x.DaySleepMinutes.HasValue))
                {
                    maxDaySleepValue = ChartData.Where(x => x.DaySleepMinutes.HasValue).Max(x => x.DaySleepMinutes.Value);
                }
                if (ChartData.Any(x => x.WakeMinutes.HasValue))
                {
                    maxWakeValue = ChartData.Where(x => x.WakeMinutes.HasValue).Max(x => x.WakeMinutes.Value);
                }

                // GetValueOrDefault turns a missing maximum into 0 so the nested Math.Max calls
                // always get numbers: total 600, night 480, day 120 and wake null give 600.
                var currentMax = Math.Max(maxTotalSleepValue.GetValueOrDefault(), Math.Max(maxWakeValue.GetValueOrDefault(), Math.Max(maxNightSleepValue.GetValueOrDefault(), maxDaySleepValue.GetValueOrDefault())));

                // The second pass reads the previous-period values, so their lines stay under the
                // ceiling too.
                maxTotalSleepValue = default;
                maxNightSleepValue = default;
                maxDaySleepValue = default;
                maxWakeValue = default;

                if (ChartData.Any(x => x.TotalSleepMinutesPrev.HasValue))
                {
                    maxTotalSleepValue = ChartData.Where(x => x.TotalSleepMinutesPrev.HasValue).Max(x => x.TotalSleepMinutesPrev.Value);
                }
                if (ChartData.Any(x => x.NightSleepMinutesPrev.HasValue))
                {
                    maxNightSleepValue = ChartData.Where(x => x.NightSleepMinutesPrev.HasValue).Max(x => x.NightSleepMinutesPrev.Value);
                }
                if (ChartData.Any(x => x.DaySleepMinutesPrev.HasValue))
                {
                    maxDaySleepValue = ChartData.Where(x => x.DaySleepMinutesPrev.HasValue).Max(x => x.DaySleepMinutesPrev.Value);
                }
                if (ChartData.Any(x => x.WakeMinutesPrev.HasValue))
                {
                    maxWakeValue = ChartData.Where(x => x.WakeMinutesPrev.HasValue).Max(x => x.WakeMinutesPrev.Value);
                }

                var previousMax = Math.Max(maxTotalSleepValue.GetValueOrDefault(), Math.Max(maxWakeValue.GetValueOrDefault(), Math.Max(maxNightSleepValue.GetValueOrDefault(), maxDaySleepValue.GetValueOrDefault())));
                // The hour of headroom is added once, after the comparison.
                maxValue = Math.Max(previousMax, currentMax) + 60;
            }

            return maxValue;
        }

        private void CheckCardState()
        {
            // Light and dark colours shared by every card whose series is hidden; Item1 is the
            // light-theme colour and Item2 the dark one.
            var normal = (Colors.InputLight, Colors.InputDark);

            // A visible series gets its own colour pair, and SetAppThemeColor applies the light or
            // dark member to NormalColorProperty according to the app theme.
            var totalSleep = ChartPreferences.IsTotalSleepVisible ? (Colors.ChartTotalSleepBackgroundLight, Colors.ChartTotalSleepDark) : normal;
            ctrlTotal.SetAppThemeColor(BorderWithTap.NormalColorProperty, totalSleep.Item1, totalSleep.Item2);

            var nightSleep = ChartPreferences.IsNightSleepVisible ? (Colors.NightOpacityLight, Colors.NightDark) : normal;
            ctrlNight.SetAppThemeColor(BorderWithTap.NormalColorProperty, nightSleep.Item1, nightSleep.Item2);

            var daySleep = ChartPreferences.IsDaySleepVisible ? (Colors.DayOpacityLight, Colors.DayDark) : normal;
            ctrlDay.SetAppThemeColor(BorderWithTap.NormalColorProperty, daySleep.Item1, daySleep.Item2);

            var wake = ChartPreferences.IsWakeVisible ? (Colors.ChartWakeBackgroundLight, Colors.ChartWakeDark) : normal;
            ctrlWake.SetAppThemeColor(BorderWithTap.NormalColorProperty, wake.Item1, wake.Item2);
        }

        /// <summary>
        /// Colours the previous-period cards in the same way as CheckCardState, but reads the
        /// ForLastPeriod preference flags and sets the controls ending in Last.
        /// </summary>
        private void CheckCardStateLast()
        {
            var normal = (Colors.InputLight, Colors.InputDark);

            var totalSleep = ChartPreferences.IsTotalSleepForLastPeriodVisible ? (Colors.ChartTotalSleepBackgroundLight, Colors.ChartTotalSleepDark) : normal;
            ctrlTotalLast.SetAppThemeColor(BorderWithTap.NormalColorProperty, totalSleep.Item1, totalSleep.Item2);

            var nightSleep = ChartPreferences.IsNightSleepForLastPeriodVisible ? (Colors.NightOpacityLight, Colors.NightDark) : normal;
            ctrlNightLast.SetAppThemeColor(BorderWithTap.NormalColorProperty, nightSleep.Item1, nightSleep.Item2);

            var daySleep = ChartPreferences.IsDaySleepForLastPeriodVisible ? (Colors.DayOpacityLight, Colors.DayDark) : normal;
            ctrlDayLast.SetAppThemeColor(BorderWithTap.NormalColorProperty, daySleep.Item1, daySleep.Item2);

            var wake = ChartPreferences.IsWakeForLastPeriodVisible ? (Colors.ChartWakeBackgroundLight, Colors.ChartWakeDark) : normal;
            ctrlWakeLast.SetAppThemeColor(BorderWithTap.NormalColorProperty, wake.Item1, wake.Item2);
        }

        /// <summary>
        /// Shows or hides all eight series, current and previous, from the same flags that
        /// CheckCardState and CheckCardStateLast read, so the series match the cards' colours when
        /// these methods run together.
        /// </summary>
        private void CheckSeriesVisibility()
        {
            seriesTotal.IsVisible = ChartPreferences.IsTotalSleepVisible;
            seriesNight.IsVisible = ChartPreferences.IsNightSleepVisible;
            seriesDay.IsVisible = ChartPreferences.IsDaySleepVisible;
            seriesWake.IsVisible = ChartPreferences.IsWakeVisible;

            seriesTotalPrev.IsVisible = ChartPreferences.IsTotalSleepForLastPeriodVisible;
            seriesNightPrev.IsVisible = ChartPreferences.IsNightSleepForLastPeriodVisible;
            seriesDayPrev.IsVisible = ChartPreferences.IsDaySleepForLastPeriodVisible;
            seriesWakePrev.IsVisible = ChartPreferences.IsWakeForLastPeriodVisible;
        }

        private void ChartAxis_OnLabelCreated(object sender, ChartAxisLabelEventArgs e)
        {
            // The axis label arrives as a number of minutes; double.Parse uses the current culture
            // and throws if the content is not numeric. For example, "90" becomes a 90-minute
            // TimeSpan.
            var minutes = TimeSpan.FromMinutes(double.Parse(e.LabelContent));

            // Replaces the numeric label in place, so the chart draws the formatted text instead
            // of the raw minute count.
            e.LabelContent = StringManager.GetHoursAndMinutesString(minutes);
        }

        private void SeriesTotal_OnDataMarkerLabelCreated(object sender, ChartDataMarkerLabelCreatedEventArgs e)
        {
            // Null or empty marker labels are left as they are, so double.Parse is never called on
            // them.
            if (!string.IsNullOrEmpty(e.DataMarkerLabel.Label))
            {
                // A non-empty marker label is read as minutes and formatted the same way as the
                // axis labels in ChartAxis_OnLabelCreated.
                var minutes = TimeSpan.FromMinutes(double.Parse(e.DataMarkerLabel.Label));

                e.DataMarkerLabel.Label = StringManager.GetHoursAndMinutesString(minutes);
            }
        }
        #endregion
    }
}
