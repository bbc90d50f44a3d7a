/*
 * Defines one chart row per date, pairing each sleep or wake figure with its previous-period
 * value, and a bindable property that brings a collection of these rows into the control.
 */
using System;
using System.Collections.ObjectModel;
using Xamarin.Forms;

namespace BabySleepTracker.Areas.Reports.Controls.Chart
{
    public partial class ChartRootControl : ReportsControlBase
    {
        public sealed class ChartDataItem
        {
            public DateTime Date { get; set; }
            /// <summary>
            /// Every figure is nullable, so a date can have no value for any period.
            /// </summary>
            public int? TotalSleepMinutes { get; set; }
            public int? TotalSleepMinutesPrev { get; set; }
            public int? DaySleepMinutes { get; set; }
            public int? DaySleepMinutesPrev { get; set; }
            public int? NightSleepMinutes { get; set; }
            public int? NightSleepMinutesPrev { get; set; }
            public int? WakeMinutes { get; set; }
            public int? WakeMinutesPrev { get; set; }
        }

        /// <summary>
        /// OneWay binding moves values only from the binding source into the control.
        /// </summary>
        public static readonly BindableProperty ChartDataProperty = BindableProperty.Create(
            nameof(ChartData), typeof(ObservableCollection<ChartDataItem>), typeof(ChartRootControl),
            defaultValue: new ObservableCollection<ChartDataItem>(), defaultBindingMode: BindingMode.OneWay);
    }
}
