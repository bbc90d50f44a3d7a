/*
 * Shows a per-day chart of total, night and day sleep and wake time for a chosen span of days,
 * beside the same figures for the span just before it, with a median card for each series.
 * InitAsync reads sleeps and wakes day by day on a background task and builds one ChartDataItem
 * per day holding both current and previous minutes. It then fills ChartData, the eight median
 * cards, the value axis maximum and the label switches. Tapping a card flips a visibility setting
 * in ChartPreferences and refreshes the card and series state. The shared IsInProgress flag stops
 * taps and a reload from running over each other.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using BabySleepTracker.Infrastructure.Data.Repositories.Children;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Helpers.Statistics;
using BabySleepTracker.Infrastructure.Preferences;
using BabySleepTracker.Models.Common.Stats;
using BabySleepTracker.Models.Common.Stats.Base;
using BabySleepTracker.Models.Dto.Sleep;
using BabySleepTracker.Models.Extensions;
using BabySleepTracker.Features.Sleeps.Infrastructure;
using BabySleepTracker.Infrastructure;
using NodaTime;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Syncfusion.SfChart.XForms;
using BabySleepTracker.Models.Common.Stats.StatsValues;

namespace BabySleepTracker.Features.Reports.Controls.Chart
{
    public partial class ChartRootControl : ReportsControlBase
    {
        /// <summary>
        /// Reads and writes go through ChartDataProperty. InitAsync assigns a whole new collection
        /// once, so the chart gets all days in one change rather than one per item.
        /// </summary>
        public ObservableCollection<ChartDataItem> ChartData
        {
            get => (ObservableCollection<ChartDataItem>) GetValue(ChartDataProperty);
            set => SetValue(ChartDataProperty, value);
        }
        
        /// <summary>
        /// Refreshes card and series state from ChartPreferences only while IsActive is true. The
        /// constructor binds IsActive to IsChartActive.
        /// </summary>
        public override void OnAppearing()
        {
            if (IsActive)
            {
                CheckCardState();
                CheckCardStateLast();
                CheckSeriesVisibility();
            }
        }

        /// <summary>
        /// The allowed span for this report, from 1 to 30 days, supplied to the base class's
        /// day-count bounds.
        /// </summary>
        protected override int MinimumDaysCount => 1;
        protected override int MaximumDaysCount => 30;

        /// <summary>
        /// Returns at once for the free version or while a load or a card tap is running. A second
        /// call during a load is dropped rather than queued.
        /// </summary>
        protected override async Task InitAsync()
        {
            if (IsFreeVersion)
                return;
            
            if (IsInProgress)
                return;

            IsInProgress = true;
            
            // daysCount is the gap between the two dates, not the number of days shown. If EndDate
            // is six days after StartDate, daysCount is 6 and the loop below runs seven times.
            var daysCount = NodaTimeHelper.GetPeriod(StartDate, EndDate, PeriodUnits.Days).Days;
            
            lblHeaderCurrentPeriod.Text = StringManager.GetDatePeriodHeader(StartDate, EndDate);
            // The previous span is the current one shifted back by daysCount + 1 days, so it ends
            // the day before StartDate.
            lblCurrentLastPeriod.Text = StringManager.GetDatePeriodHeader(StartDate.AddDays(-(daysCount + 1)), EndDate.AddDays(-(daysCount + 1)));

            // Spans of 8 to 14 days keep a label on every day but tilt them to -45 degrees. Longer
            // spans also tilt the labels and show every second day. Spans of 7 or fewer days show
            // every day with level labels.
            if (daysCount > 7 && daysCount <= 14)
            {
                primaryAxis.Interval = 1;
                primaryAxis.LabelRotationAngle = -45;
            }
            else if (daysCount > 14)
            {
                primaryAxis.Interval = 2;
                primaryAxis.LabelRotationAngle = -45;
            }
            else
            {
                primaryAxis.Interval = 1;
                primaryAxis.LabelRotationAngle = 0;
            }

            // Each list gets one entry per loop pass and later feeds the median for one card. The
            // Prev lists hold the matching days of the previous span.
            var totalDurations = new List<TimeSpan>(daysCount);
            var totalDurationsPrev = new List<TimeSpan>(daysCount);
            
            var dayDurations = new List<TimeSpan>(daysCount);
            var dayDurationsPrev = new List<TimeSpan>(daysCount);
            
            var nightDurations = new List<TimeSpan>(daysCount);
            var nightDurationsPrev = new List<TimeSpan>(daysCount);
            
            var wakeDurations = new List<TimeSpan>(daysCount);
            var wakeDurationsPrev = new List<TimeSpan>(daysCount);

            var tempItems = new List<ChartDataItem>();

            var date = StartDate;
            var strategy = SleepListStrategy.Get();
            var syncId = ChildrenRepository.Cache.SyncId;
            
            // The per-day reads run on a background task. The lambda captures date and all the
            // lists, and nothing reads them until the await finishes.
            await Task.Run(() =>
            {
                while (date <= EndDate)
                {
                    var item = new ChartDataItem {Date = date};
                    
                    // Sleeps and wakes are read per calendar day for the child from
                    // ChildrenRepository.Cache.SyncId. That value is read once before the loop, so
                    // every pass uses the same child.
                    var items = strategy.GetSleepsAndWakes(date, syncId);
            
                    // Only entries passing IsPresent are counted. For ISleep, the third argument
                    // picks night sleep (true) or day sleep (false), and leaving it out counts all
                    // sleep.
                    var totalDuration = SleepStatsCalculator.GetDuration(items.Where(x => x.IsPresent()), typeof(ISleep));
                    var nightDuration = SleepStatsCalculator.GetDuration(items.Where(x => x.IsPresent()), typeof(ISleep), true);
                    var dayDuration = SleepStatsCalculator.GetDuration(items.Where(x => x.IsPresent()), typeof(ISleep), false);
                    var wakeDuration = SleepStatsCalculator.GetDuration(items.Where(x => x.IsPresent()), typeof(IWake));
            
                    // The int casts drop partial minutes, so a duration of 90.9 minutes is stored
                    // as 90.
                    item.TotalSleepMinutes = (int)totalDuration.TotalMinutes;
                    item.NightSleepMinutes = (int)nightDuration.TotalMinutes;
                    item.DaySleepMinutes = (int)dayDuration.TotalMinutes;
                    item.WakeMinutes = (int)wakeDuration.TotalMinutes;
                    
                    totalDurations.Add(totalDuration);
                    nightDurations.Add(nightDuration);
                    dayDurations.Add(dayDuration);
                    wakeDurations.Add(wakeDuration);

                    
            
                    // Each day is paired with the day exactly daysCount + 1 earlier. With
                    // daysCount 6, the first day pairs with the day seven days before StartDate,
                    // and the last day pairs with the day before StartDate.
                    var prevDate = date.AddDays(-(daysCount + 1));
                    
                    var itemsPrev = strategy.GetSleepsAndWakes(prevDate, syncId);
            
                    var totalDurationPrev = SleepStatsCalculator.GetDuration(itemsPrev.Where(x => x.IsPresent()), typeof(ISleep));
                    var nightDurationPrev = SleepStatsCalculator.GetDuration(itemsPrev.Where(x => x.IsPresent()), typeof(ISleep), true);
                    var dayDurationPrev = SleepStatsCalculator.GetDuration(itemsPrev.Where(x => x.IsPresent()), typeof(ISleep), false);
                    var wakeDurationPrev = SleepStatsCalculator.GetDuration(itemsPrev.Where(x => x.IsPresent()), typeof(IWake));
            
                    item.TotalSleepMinutesPrev = (int)totalDurationPrev.TotalMinutes;
                    item.NightSleepMinutesPrev = (int)nightDurationPrev.TotalMinutes;
                    item.DaySleepMinutesPrev = (int)dayDurationPrev.TotalMinutes;
                    item.WakeMinutesPrev = (int)wakeDurationPrev.TotalMinutes;
                    
                    totalDurationsPrev.Add(totalDurationPrev);
                    nightDurationsPrev.Add(nightDurationPrev);
                    dayDurationsPrev.Add(dayDurationPrev);
                    wakeDurationsPrev.Add(wakeDurationPrev);
                    
                    // The item carries both current and previous minutes, so one ChartDataItem
                    // feeds both the current and the previous series for that date.
                    tempItems.Add(item);
                    
                    date = date.AddDays(1);
                }
            });
            
            // Assigned after the await, once every day has been built.
            ChartData = new ObservableCollection<ChartDataItem>(tempItems);
            
            // Each card shows the median of its per-day durations, and days with no records count
            // as zero. For days of 420, 480 and 600 minutes, the card shows 480 minutes.
            ctrlTotal.Value = new TimeStatsValue(MedianHelper.CalculateMedian(totalDurations),
                NormStatusEnum.None, StatsCalculationTypeEnum.Duration);
            
            ctrlTotalLast.Value = new TimeStatsValue(MedianHelper.CalculateMedian(totalDurationsPrev),
                NormStatusEnum.None, StatsCalculationTypeEnum.Duration);

            ctrlDay.Value = new TimeStatsValue(MedianHelper.CalculateMedian(dayDurations),
                NormStatusEnum.None, StatsCalculationTypeEnum.Duration);
            
            ctrlDayLast.Value = new TimeStatsValue(MedianHelper.CalculateMedian(dayDurationsPrev),
                NormStatusEnum.None, StatsCalculationTypeEnum.Duration);

            ctrlNight.Value = new TimeStatsValue(MedianHelper.CalculateMedian(nightDurations),
                NormStatusEnum.None, StatsCalculationTypeEnum.Duration);
            
            ctrlNightLast.Value = new TimeStatsValue(MedianHelper.CalculateMedian(nightDurationsPrev),
                NormStatusEnum.None, StatsCalculationTypeEnum.Duration);

            ctrlWake.Value = new TimeStatsValue(MedianHelper.CalculateMedian(wakeDurations),
                NormStatusEnum.None, StatsCalculationTypeEnum.Duration);
            
            ctrlWakeLast.Value = new TimeStatsValue(MedianHelper.CalculateMedian(wakeDurationsPrev),
                NormStatusEnum.None, StatsCalculationTypeEnum.Duration);
            
            // GetMaximumValue is called only after ChartData and all cards are set.
            secondaryAxis.Maximum = GetMaximumValue();

            // Data labels follow the four saved label settings for the current series; the
            // previous-period series are not changed here.
            seriesTotal.DataMarker.ShowLabel = ChartPreferences.IsTotalSleepLabelsVisible;
            seriesNight.DataMarker.ShowLabel = ChartPreferences.IsNightSleepLabelsVisible;
            seriesDay.DataMarker.ShowLabel = ChartPreferences.IsDaySleepLabelsVisible;
            seriesWake.DataMarker.ShowLabel = ChartPreferences.IsWakeLabelsVisible;

            // Records the time of this load in LastUpdate. IsInProgress is cleared next so taps
            // and later loads are accepted again.
            LastUpdate = NodaTimeHelper.Now;
            
            IsInProgress = false;
        }
        
        public ChartRootControl()
        {
            InitializeComponent();
            
            // The first span ends today and starts LastSelectedPeriodForChart days earlier. A
            // stored value of 7 gives a daysCount of 7 and eight days on the chart.
            StartDate = NodaTimeHelper.Today.AddDays(-ChartPreferences.LastSelectedPeriodForChart);
            EndDate = NodaTimeHelper.Today;
            
            InitToolbar(toolbar);
            
            // The four current-period cards toggle the current series, and the four Last cards
            // below toggle the previous-period series.
            ctrlTotal.Command = TapOnTotalCommand;
            ctrlNight.Command = TapOnNightSleepCommand;
            ctrlDay.Command = TapOnDaySleepCommand;
            ctrlWake.Command = TapOnWakeCommand;

            ctrlTotalLast.Command = TapOnTotalLastCommand;
            ctrlNightLast.Command = TapOnNightSleepLastCommand;
            ctrlDayLast.Command = TapOnDaySleepLastCommand;
            ctrlWakeLast.Command = TapOnWakeLastCommand;
            
            InitTrialControl(ctrlTrial);

            // Applies the saved visibility settings before any data is loaded, so cards and series
            // start in their stored state.
            CheckCardState();
            CheckCardStateLast();
            CheckSeriesVisibility();

            // IsActive follows IsChartActive on the BindingContext and gates OnAppearing.
            SetBinding(IsActiveProperty, new Binding("IsChartActive"));
        }

        /// <summary>
        /// These are expression-bodied properties, so each read creates a new command. The
        /// constructor reads each one once.
        /// </summary>
        private ICommand TapOnTotalCommand =>
            CommandHelper.Create(OnTapOnTotal);
        
        private ICommand TapOnTotalLastCommand =>
            CommandHelper.Create(OnTapOnTotalLast);
        
        private ICommand TapOnNightSleepCommand =>
            CommandHelper.Create(OnTapOnNightSleep);
        
        private ICommand TapOnNightSleepLastCommand =>
            CommandHelper.Create(OnTapOnNightSleepLast);   
        
        private ICommand TapOnDaySleepCommand =>
            CommandHelper.Create(OnTapOnDaySleep);
        
        private ICommand TapOnDaySleepLastCommand =>
            CommandHelper.Create(OnTapOnDaySleepLast);   
        
        private ICommand TapOnWakeCommand =>
            CommandHelper.Create(OnTapOnWake);
        
        private ICommand TapOnWakeLastCommand =>
            CommandHelper.Create(OnTapOnWakeLast);   

        /// <summary>
        /// Ignored while a load or another tap is running. Otherwise it flips the saved total-sleep
        /// visibility, then updates the current-period cards and the series.
        /// </summary>
        private void OnTapOnTotal()
        {
            if (IsInProgress)
                return;

            IsInProgress = true;
            
            ChartPreferences.IsTotalSleepVisible = !ChartPreferences.IsTotalSleepVisible;
            
            CheckCardState();
            CheckSeriesVisibility();

            IsInProgress = false;
        }
        
        /// <summary>
        /// Flips the saved previous-period total visibility. Only the Last cards are refreshed,
        /// then the series.
        /// </summary>
        private void OnTapOnTotalLast()
        {
            if (IsInProgress)
                return;

            IsInProgress = true;
            
            ChartPreferences.IsTotalSleepForLastPeriodVisible = !ChartPreferences.IsTotalSleepForLastPeriodVisible;
            
            CheckCardStateLast();
            CheckSeriesVisibility();

            IsInProgress = false;
        }
        
        /// <summary>
        /// Same pattern as OnTapOnTotal, applied to the night-sleep setting.
        /// </summary>
        private void OnTapOnNightSleep()
        {
            if (IsInProgress)
                return;

            IsInProgress = true;
            
            ChartPreferences.IsNightSleepVisible = !ChartPreferences.IsNightSleepVisible;
            
            CheckCardState();
            CheckSeriesVisibility();

            IsInProgress = false;
        }

        /// <summary>
        /// Same pattern as OnTapOnTotalLast, applied to the previous-period night-sleep setting.
        /// </summary>
        private void OnTapOnNightSleepLast()
        {
            if (IsInProgress)
                return;

            IsInProgress = true;
            
            ChartPreferences.IsNightSleepForLastPeriodVisible = !ChartPreferences.IsNightSleepForLastPeriodVisible;
            
            CheckCardStateLast();
            CheckSeriesVisibility();

            IsInProgress = false;
        }
        
        /// <summary>
        /// Same pattern as OnTapOnTotal, applied to the day-sleep setting.
        /// </summary>
        private void OnTapOnDaySleep()
        {
            if (IsInProgress)
                return;

            IsInProgress = true;
            
            ChartPreferences.IsDaySleepVisible = !ChartPreferences.IsDaySleepVisible;
            
            CheckCardState();
            CheckSeriesVisibility();

            IsInProgress = false;
        }

        /// <summary>
        /// Same pattern as OnTapOnTotalLast, applied to the previous-period day-sleep setting.
        /// </summary>
        private void OnTapOnDaySleepLast()
        {
            if (IsInProgress)
                return;

            IsInProgress = true;
            
            ChartPreferences.IsDaySleepForLastPeriodVisible = !ChartPreferences.IsDaySleepForLastPeriodVisible;
            
            CheckCardStateLast();
            CheckSeriesVisibility();

            IsInProgress = false;
        }

        /// <summary>
        /// Same pattern as OnTapOnTotal, applied to the wake-time setting.
        /// </summary>
        private void OnTapOnWake()
        {
            if (IsInProgress)
                return;

            IsInProgress = true;
            
            ChartPreferences.IsWakeVisible = !ChartPreferences.IsWakeVisible;
            
            CheckCardState();
            CheckSeriesVisibility();

            IsInProgress = false;
        }

        /// <summary>
        /// Same pattern as OnTapOnTotalLast, applied to the previous-period wake-time setting.
        /// </summary>
        private void OnTapOnWakeLast()
        {
            if (IsInProgress)
                return;

            IsInProgress = true;
            
            ChartPreferences.IsWakeForLastPeriodVisible = !ChartPreferences.IsWakeForLastPeriodVisible;
            
            CheckCardStateLast();
            CheckSeriesVisibility();

            IsInProgress = false;
        }
    }
}
