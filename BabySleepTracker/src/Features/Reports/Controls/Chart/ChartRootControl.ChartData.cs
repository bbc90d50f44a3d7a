/*
 * Declares the per-day data row the chart uses and the bindable ChartData property that carries an
 * observable collection of those rows into the control, binding two-way by default.
 */
using System;
using System.Collections.ObjectModel;
using Xamarin.Forms;

namespace BabySleepTracker.Features.Reports.Controls.Chart
{
    public partial class ChartRootControl : ReportsControlBase
    {
        public sealed class ChartDataItem
        {
            public DateTime Date { get; set; }

            /// <summary>
            /// Each minute total is paired with a Prev counterpart, and all of them are nullable,
            /// so any one can be left unset for a date.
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

        public static readonly BindableProperty ChartDataProperty
            = BindableProperty.Create(nameof(ChartData), typeof(ObservableCollection<ChartDataItem>), typeof(ChartRootControl),
                new ObservableCollection<ChartDataItem>(), BindingMode.TwoWay);
    }
}
