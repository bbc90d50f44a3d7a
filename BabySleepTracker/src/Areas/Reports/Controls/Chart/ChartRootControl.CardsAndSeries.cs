/*
 * Sets the reports chart's display from saved chart settings and shows its numbers as durations.
 * GetMaximumValue scans ChartData for the largest total, night, day or wake value in minutes, of
 * either period, and adds headroom to give a ceiling. CheckSeriesVisibility shows or hides the
 * eight series, for the current and previous periods. CheckCardState and CheckCardStateLast read the same ChartSettings
 * flags to tint each summary card, so a line and its card follow one flag. The two label handlers
 * turn the minute counts the chart produces into hours-and-minutes text.
 */
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Settings;
using BabySleepTracker.Resources;
using Syncfusion.SfChart.XForms;
using System;
using System.Linq;
using Xamarin.Forms;

namespace BabySleepTracker.Areas.Reports.Controls.Chart
{
    public partial class ChartRootControl : ReportsControlBase
    {
        /// <summary>
        /// Returns null when ChartData is empty. Otherwise each field's maximum skips null entries,
        /// and a field with no values counts as 0 in the Math.Max chain, so the result is at least
        /// 60 even if every value is null. The 60 minutes are headroom above the largest value: a
        /// peak total sleep of 720 gives 780.
        /// </summary>
        private int? GetMaximumValue()
        {
            int? max = null;

            if (ChartData.Any())
            {
                // Maximum total sleep
                int? totalMax = ChartData.Any(x => x.TotalSleepMinutes != null) ?
                    ChartData.Where(x => x.TotalSleepMinutes != null).Max(x => x.TotalSleepMinutes) : null;

                // Maximum night sleep
                int? nightMax = ChartData.Any(x => x.NightSleepMinutes != null) ?
                    ChartData.Where(x => x.NightSleepMinutes != null).Max(x => x.NightSleepMinutes) : null;

                // Maximum day sleep
                int? dayMax = ChartData.Any(x => x.DaySleepMinutes != null) ?
                    ChartData.Where(x => x.DaySleepMinutes != null).Max(x => x.DaySleepMinutes) : null;

                // Maximum wake
                int? wakeMax = ChartData.Any(x => x.WakeMinutes != null) ?
                    ChartData.Where(x => x.WakeMinutes != null).Max(x => x.WakeMinutes) : null;

                // Total maximum of the current period
                int currentMax = Math.Max(totalMax ?? 0, Math.Max(wakeMax ?? 0, Math.Max(nightMax ?? 0, dayMax ?? 0)));

                totalMax = ChartData.Any(x => x.TotalSleepMinutesPrev != null) ?
                    ChartData.Where(x => x.TotalSleepMinutesPrev != null).Max(x => x.TotalSleepMinutesPrev) : null;

                nightMax = ChartData.Any(x => x.NightSleepMinutesPrev != null) ?
                    ChartData.Where(x => x.NightSleepMinutesPrev != null).Max(x => x.NightSleepMinutesPrev) : null;

                dayMax = ChartData.Any(x => x.DaySleepMinutesPrev != null) ?
                    ChartData.Where(x => x.DaySleepMinutesPrev != null).Max(x => x.DaySleepMinutesPrev) : null;

                wakeMax = ChartData.Any(x => x.WakeMinutesPrev != null) ?
                    ChartData.Where(x => x.WakeMinutesPrev != null).Max(x => x.WakeMinutesPrev) : null;

                int prevMax = Math.Max(totalMax ?? 0, Math.Max(wakeMax ?? 0, Math.Max(nightMax ?? 0, dayMax ?? 0)));

                // Total max
                max = Math.Max(prevMax, currentMax) + 60;
            }

            return max;
        }

        /// <summary>
        /// Each color is a light and dark pair, so SetAppThemeColor switches the card with the app
        /// theme. A visible series tints its card with that series' color, and a hidden one falls
        /// back to the input background pair.
        /// </summary>
        private void CheckCardState()
        {
            (Color normal, Color dark) defaultColor = (Colors.InputLight, Colors.InputDark);

            (Color normal, Color dark) color = ChartSettings.IsTotalSleepVisible ?
                (Colors.ChartTotalSleepBackgroundLight, Colors.ChartTotalSleepDark) : defaultColor;
            ctrlTotal.SetAppThemeColor(BabySleepTracker.Infrastructure.Controls.Layouts.BorderWithTap.NormalColorProperty, color.normal, color.dark);

            color = ChartSettings.IsNightSleepVisible ?
                (Colors.NightOpacityLight, Colors.NightDark) : defaultColor;
            ctrlNight.SetAppThemeColor(BabySleepTracker.Infrastructure.Controls.Layouts.BorderWithTap.NormalColorProperty, color.normal, color.dark);

            color = ChartSettings.IsDaySleepVisible ?
                (Colors.DayOpacityLight, Colors.DayDark) : defaultColor;
            ctrlDay.SetAppThemeColor(BabySleepTracker.Infrastructure.Controls.Layouts.BorderWithTap.NormalColorProperty, color.normal, color.dark);

            color = ChartSettings.IsWakeVisible ?
                (Colors.ChartWakeBackgroundLight, Colors.ChartWakeDark) : defaultColor;
            ctrlWake.SetAppThemeColor(BabySleepTracker.Infrastructure.Controls.Layouts.BorderWithTap.NormalColorProperty, color.normal, color.dark);
        }

        /// <summary>
        /// Uses the same color mapping as CheckCardState, but reads the ForLastPeriod flags and
        /// sets the Last cards, so previous-period cards reuse the current-period colors.
        /// </summary>
        private void CheckCardStateLast()
        {
            (Color normal, Color dark) defaultColor = (Colors.InputLight, Colors.InputDark);

            (Color normal, Color dark) color = ChartSettings.IsTotalSleepForLastPeriodVisible ?
                (Colors.ChartTotalSleepBackgroundLight, Colors.ChartTotalSleepDark) : defaultColor;
            ctrlTotalLast.SetAppThemeColor(BabySleepTracker.Infrastructure.Controls.Layouts.BorderWithTap.NormalColorProperty, color.normal, color.dark);

            color = ChartSettings.IsNightSleepForLastPeriodVisible ?
                (Colors.NightOpacityLight, Colors.NightDark) : defaultColor;
            ctrlNightLast.SetAppThemeColor(BabySleepTracker.Infrastructure.Controls.Layouts.BorderWithTap.NormalColorProperty, color.normal, color.dark);

            color = ChartSettings.IsDaySleepForLastPeriodVisible ?
                (Colors.DayOpacityLight, Colors.DayDark) : defaultColor;
            ctrlDayLast.SetAppThemeColor(BabySleepTracker.Infrastructure.Controls.Layouts.BorderWithTap.NormalColorProperty, color.normal, color.dark);

            color = ChartSettings.IsWakeForLastPeriodVisible ?
                (Colors.ChartWakeBackgroundLight, Colors.ChartWakeDark) : defaultColor;
            ctrlWakeLast.SetAppThemeColor(BabySleepTracker.Infrastructure.Controls.Layouts.BorderWithTap.NormalColorProperty, color.normal, color.dark);
        }

        /// <summary>
        /// The current-period series read the plain flags and the Prev series read the
        /// ForLastPeriod flags. The card methods read the same flags, so a flag change leaves a
        /// line and its card out of step until both this method and the matching card method have
        /// run.
        /// </summary>
        private void CheckSeriesVisibility()
        {
            seriesTotal.IsVisible = ChartSettings.IsTotalSleepVisible;
            seriesNight.IsVisible = ChartSettings.IsNightSleepVisible;
            seriesDay.IsVisible = ChartSettings.IsDaySleepVisible;
            seriesWake.IsVisible = ChartSettings.IsWakeVisible;

            seriesTotalPrev.IsVisible = ChartSettings.IsTotalSleepForLastPeriodVisible;
            seriesNightPrev.IsVisible = ChartSettings.IsNightSleepForLastPeriodVisible;
            seriesDayPrev.IsVisible = ChartSettings.IsDaySleepForLastPeriodVisible;
            seriesWakePrev.IsVisible = ChartSettings.IsWakeForLastPeriodVisible;
        }

        private void ChartAxis_OnLabelCreated(object sender, ChartAxisLabelEventArgs e)
        {
            // The axis supplies its label as a number of minutes, which must parse as a double in
            // the current culture. For example, "90" becomes a TimeSpan of 1 hour 30 minutes
            // before StringManager formats it.
            TimeSpan timeSpan = TimeSpan.FromMinutes(double.Parse(e.LabelContent));
            e.LabelContent = StringManager.GetHoursAndMinutesString(timeSpan);
        }

        private void SeriesTotal_OnDataMarkerLabelCreated(object sender, ChartDataMarkerLabelCreatedEventArgs e)
        {
            // Empty labels are left as they are, because double.Parse needs numeric text.
            if (!string.IsNullOrEmpty(e.DataMarkerLabel.Label))
            {
                // Uses the same minutes-to-text conversion as the axis labels, so point labels and
                // the axis show one format.
                TimeSpan timeSpan = TimeSpan.FromMinutes(double.Parse(e.DataMarkerLabel.Label));
                e.DataMarkerLabel.Label = StringManager.GetHoursAndMinutesString(timeSpan);
            }
        }
    }
}
