/*
 * Builds a day-by-day sleep and wake chart for the selected child, comparing a chosen date window
 * with the window of equal length just before it. InitAsync walks each day of the window on a
 * background task, adds up total, night and day sleep plus wake time for that day and for its
 * counterpart in the previous window, then fills ChartData and the eight summary cards. Tapping a
 * card flips a visibility flag in ChartSettings, after which CheckCardState or CheckCardStateLast
 * and CheckSeriesVisibility redraw from those flags. IsInProgress is shared by loading and
 * tapping, so neither runs while the other is underway.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using BabySleepTracker.Data.Infrastructure.Helpers;
using BabySleepTracker.Data.Infrastructure.Settings;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Helpers.Statistics;
using BabySleepTracker.Infrastructure.Settings;
using BabySleepTracker.Models.Stats.Base;
using BabySleepTracker.Models.Stats.StatsValues;
using Syncfusion.SfChart.XForms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Areas.Reports.Controls.Chart
{
	[XamlFilePath("Areas/Reports/Controls/Chart/ChartRootControl.xaml")]
	public partial class ChartRootControl : ReportsControlBase
	{
		/// <summary>
		/// Inactive instances skip the refresh; an active one re-reads card and series visibility
		/// from ChartSettings each time it appears.
		/// </summary>
		public override void OnAppearing()
		{
			if (!IsActive)
				return;

			CheckCardState();
			CheckCardStateLast();
			CheckSeriesVisibility();
		}

		/// <summary>
		/// Day-count bounds handed to ReportsControlBase: the window may span from 1 to 30 days.
		/// </summary>
		protected override int MinimumDaysCount => 1;

		protected override int MaximumDaysCount => 30;

		/// <summary>
		/// Runs only for non-free versions and never re-enters while a load or tap is in progress.
		/// </summary>
		protected override async Task InitAsync()
		{
			if (IsFreeVersion)
				return;

			if (IsInProgress)
				return;

			IsInProgress = true;

			// Counts the gap between the dates, not the days covered: a start and end six days
			// apart give 6, while the loop below visits seven days.
			var daysCount = StartDate.GetPeriod(EndDate, NodaTime.PeriodUnits.Days).Days;

			lblHeaderCurrentPeriod.Text = StringManager.GetDatePeriodHeader(StartDate, EndDate);
			// The comparison window is shifted back daysCount + 1 days, so with daysCount 6 it
			// moves seven days and ends the day before StartDate.
			lblCurrentLastPeriod.Text = StringManager.GetDatePeriodHeader(
				StartDate.AddDays(-(daysCount + 1)),
				EndDate.AddDays(-(daysCount + 1)));

			// Longer windows get rotated labels and, above 14, a label on every second day so the
			// axis stays readable.
			if (daysCount <= 7)
			{
				primaryAxis.Interval = 1;
				primaryAxis.LabelRotationAngle = 0;
			}
			else if (daysCount <= 14)
			{
				primaryAxis.Interval = 1;
				primaryAxis.LabelRotationAngle = -45;
			}
			else
			{
				primaryAxis.Interval = 2;
				primaryAxis.LabelRotationAngle = -45;
			}

			// The lists are filled in date order, one entry per visited day, and feed the card
			// values once the loop ends.
			var totalDurations = new List<TimeSpan>(daysCount);
			var totalDurationsPrev = new List<TimeSpan>(daysCount);
			var dayDurations = new List<TimeSpan>(daysCount);
			var dayDurationsPrev = new List<TimeSpan>(daysCount);
			var nightDurations = new List<TimeSpan>(daysCount);
			var nightDurationsPrev = new List<TimeSpan>(daysCount);
			var wakeDurations = new List<TimeSpan>(daysCount);
			var wakeDurationsPrev = new List<TimeSpan>(daysCount);

			var tempItems = new List<ChartDataItem>();

			// day is captured by the background lambda and advanced inside it; it must not be read
			// elsewhere until the await completes.
			var day = StartDate;

			await Task.Run(() =>
			{
				// Read once so every day in this run is queried for the same child, even if the
				// selection changes mid-load.
				var childId = AppSettings.SelectedChildId;
				while (day <= EndDate)
				{
					// A per-iteration copy, so the Where filters below compare against this day's
					// value and not the shared day variable that keeps advancing.
					var date = day;

					var item = new ChartDataItem
					{
						Date = day
					};

					// Entries whose PresentationDate is a different day are removed by each filter
					// below, so only this day's records count.
					var list = SleepService.GetSleepsAndWakesList(day, childId);

					var totalDuration = NewStatsCalculator.GetDuration(
						list.Where(x => x.PresentationDate == date),
						StatsQueryTypeEnum.Sleep,
						StatsQueryTimeOfDayEnum.Both);

					var nightDuration = NewStatsCalculator.GetDuration(
						list.Where(x => x.PresentationDate == date),
						StatsQueryTypeEnum.Sleep,
						StatsQueryTimeOfDayEnum.Night);

					var dayDuration = NewStatsCalculator.GetDuration(
						list.Where(x => x.PresentationDate == date),
						StatsQueryTypeEnum.Sleep,
						StatsQueryTimeOfDayEnum.Day);

					var wakeDuration = NewStatsCalculator.GetDuration(
						list.Where(x => x.PresentationDate == date),
						StatsQueryTypeEnum.Wake,
						StatsQueryTimeOfDayEnum.Both);

					// The cast drops partial minutes, so 90.7 minutes is plotted as 90.
					item.TotalSleepMinutes = (int)totalDuration.TotalMinutes;
					item.NightSleepMinutes = (int)nightDuration.TotalMinutes;
					item.DaySleepMinutes = (int)dayDuration.TotalMinutes;
					item.WakeMinutes = (int)wakeDuration.TotalMinutes;

					totalDurations.Add(totalDuration);
					nightDurations.Add(nightDuration);
					dayDurations.Add(dayDuration);
					wakeDurations.Add(wakeDuration);

					// Same offset as the header: each day is paired with the day daysCount + 1
					// earlier, which keeps the two series aligned item by item.
					var dayInLastPeriod = day.AddDays(-(daysCount + 1));
					var listPrev = SleepService.GetSleepsAndWakesList(dayInLastPeriod, childId);

					var totalDurationPrev = NewStatsCalculator.GetDuration(
						listPrev.Where(x => x.PresentationDate == dayInLastPeriod),
						StatsQueryTypeEnum.Sleep,
						StatsQueryTimeOfDayEnum.Both);

					var nightDurationPrev = NewStatsCalculator.GetDuration(
						listPrev.Where(x => x.PresentationDate == dayInLastPeriod),
						StatsQueryTypeEnum.Sleep,
						StatsQueryTimeOfDayEnum.Night);

					var dayDurationPrev = NewStatsCalculator.GetDuration(
						listPrev.Where(x => x.PresentationDate == dayInLastPeriod),
						StatsQueryTypeEnum.Sleep,
						StatsQueryTimeOfDayEnum.Day);

					var wakeDurationPrev = NewStatsCalculator.GetDuration(
						listPrev.Where(x => x.PresentationDate == dayInLastPeriod),
						StatsQueryTypeEnum.Wake,
						StatsQueryTimeOfDayEnum.Both);

					item.TotalSleepMinutesPrev = (int)totalDurationPrev.TotalMinutes;
					item.NightSleepMinutesPrev = (int)nightDurationPrev.TotalMinutes;
					item.DaySleepMinutesPrev = (int)dayDurationPrev.TotalMinutes;
					item.WakeMinutesPrev = (int)wakeDurationPrev.TotalMinutes;

					totalDurationsPrev.Add(totalDurationPrev);
					nightDurationsPrev.Add(nightDurationPrev);
					dayDurationsPrev.Add(dayDurationPrev);
					wakeDurationsPrev.Add(wakeDurationPrev);

					tempItems.Add(item);
					day = day.AddDays(1);
				}
			});

			// Built after the await and assigned in one step, so the chart gets one finished
			// collection rather than one change per day.
			ChartData = new ObservableCollection<ChartDataItem>(tempItems);

			// Each card shows CalculateMedian over the daily durations of its window, one value
			// per visited day, marked NormStatusEnum.None.
			ctrlTotal.Value = new TimeStatsValue(totalDurations.CalculateMedian(), NormStatusEnum.None, StatsCalculationTypeEnum.Sum);
			ctrlTotalLast.Value = new TimeStatsValue(totalDurationsPrev.CalculateMedian(), NormStatusEnum.None, StatsCalculationTypeEnum.Sum);

			ctrlDay.Value = new TimeStatsValue(dayDurations.CalculateMedian(), NormStatusEnum.None, StatsCalculationTypeEnum.Sum);
			ctrlDayLast.Value = new TimeStatsValue(dayDurationsPrev.CalculateMedian(), NormStatusEnum.None, StatsCalculationTypeEnum.Sum);

			ctrlNight.Value = new TimeStatsValue(nightDurations.CalculateMedian(), NormStatusEnum.None, StatsCalculationTypeEnum.Sum);
			ctrlNightLast.Value = new TimeStatsValue(nightDurationsPrev.CalculateMedian(), NormStatusEnum.None, StatsCalculationTypeEnum.Sum);

			ctrlWake.Value = new TimeStatsValue(wakeDurations.CalculateMedian(), NormStatusEnum.None, StatsCalculationTypeEnum.Sum);
			ctrlWakeLast.Value = new TimeStatsValue(wakeDurationsPrev.CalculateMedian(), NormStatusEnum.None, StatsCalculationTypeEnum.Sum);

			// Set after ChartData is in place, so GetMaximumValue can size the value axis from the
			// new data.
			secondaryAxis.Maximum = GetMaximumValue();

			// Label visibility for each series comes from ChartSettings, so a user's choice
			// outlasts a reload.
			seriesTotal.DataMarker.ShowLabel = ChartSettings.IsTotalSleepLabelsVisible;
			seriesNight.DataMarker.ShowLabel = ChartSettings.IsNightSleepLabelsVisible;
			seriesDay.DataMarker.ShowLabel = ChartSettings.IsDaySleepLabelsVisible;
			seriesWake.DataMarker.ShowLabel = ChartSettings.IsWakeLabelsVisible;

			LastUpdate = NodaTimeHelper.Now;

			// Released only when the whole load has finished; tap handlers return early until
			// then.
			IsInProgress = false;
		}

		public ChartRootControl()
		{
			InitializeComponent();

			// With a saved period of 7 the window covers today and the seven days before it, eight
			// days in all.
			StartDate = NodaTimeHelper.Today.AddDays(-ChartSettings.LastSelectedPeriodForChart);
			EndDate = NodaTimeHelper.Today;

			InitToolbar(toolbar);

			// Current-window cards toggle the main series, and the Last cards below toggle the
			// previous-window series.
			ctrlTotal.Command = TapOnTotalCommand;
			ctrlNight.Command = TapOnNightSleepCommand;
			ctrlDay.Command = TapOnDaySleepCommand;
			ctrlWake.Command = TapOnWakeCommand;

			ctrlTotalLast.Command = TapOnTotalLastCommand;
			ctrlNightLast.Command = TapOnNightSleepLastCommand;
			ctrlDayLast.Command = TapOnDaySleepLastCommand;
			ctrlWakeLast.Command = TapOnWakeLastCommand;

			// The initial card and series state is applied before IsActive is bound, so the
			// control looks right even before its first OnAppearing.
			InitTrialControl(ctrlTrial);
			CheckCardState();
			CheckCardStateLast();
			CheckSeriesVisibility();

			// IsActive follows IsChartActive on the binding context, and that value decides
			// whether OnAppearing does anything.
			SetBinding(IsActiveProperty, new Binding("IsChartActive"));
		}

		/// <summary>
		/// Each property builds a fresh command whenever it is read; the constructor reads each one
		/// exactly once.
		/// </summary>
		private ICommand TapOnTotalCommand => CommandHelper.Create(OnTapOnTotal);
		private ICommand TapOnTotalLastCommand => CommandHelper.Create(OnTapOnTotalLast);
		private ICommand TapOnNightSleepCommand => CommandHelper.Create(OnTapOnNightSleep);
		private ICommand TapOnNightSleepLastCommand => CommandHelper.Create(OnTapOnNightSleepLast);
		private ICommand TapOnDaySleepCommand => CommandHelper.Create(OnTapOnDaySleep);
		private ICommand TapOnDaySleepLastCommand => CommandHelper.Create(OnTapOnDaySleepLast);
		private ICommand TapOnWakeCommand => CommandHelper.Create(OnTapOnWake);
		private ICommand TapOnWakeLastCommand => CommandHelper.Create(OnTapOnWakeLast);

		/// <summary>
		/// Every tap handler follows the same pattern: it is skipped while a load runs, flips a
		/// single ChartSettings flag, then refreshes only the matching card row along with the
		/// series.
		/// </summary>
		private void OnTapOnTotal()
		{
			if (IsInProgress)
				return;

			IsInProgress = true;

			ChartSettings.IsTotalSleepVisible = !ChartSettings.IsTotalSleepVisible;

			CheckCardState();
			CheckSeriesVisibility();

			IsInProgress = false;
		}

		/// <summary>
		/// Last-period handlers refresh CheckCardStateLast rather than CheckCardState, since their
		/// cards sit in the previous-window row.
		/// </summary>
		private void OnTapOnTotalLast()
		{
			if (IsInProgress)
				return;

			IsInProgress = true;

			ChartSettings.IsTotalSleepForLastPeriodVisible = !ChartSettings.IsTotalSleepForLastPeriodVisible;

			CheckCardStateLast();
			CheckSeriesVisibility();

			IsInProgress = false;
		}

		private void OnTapOnNightSleep()
		{
			if (IsInProgress)
				return;

			IsInProgress = true;

			ChartSettings.IsNightSleepVisible = !ChartSettings.IsNightSleepVisible;
			CheckCardState();
			CheckSeriesVisibility();

			IsInProgress = false;
		}

		private void OnTapOnNightSleepLast()
		{
			if (IsInProgress)
				return;

			IsInProgress = true;

			ChartSettings.IsNightSleepForLastPeriodVisible = !ChartSettings.IsNightSleepForLastPeriodVisible;
			CheckCardStateLast();
			CheckSeriesVisibility();

			IsInProgress = false;
		}

		private void OnTapOnDaySleep()
		{
			if (IsInProgress)
				return;

			IsInProgress = true;

			ChartSettings.IsDaySleepVisible = !ChartSettings.IsDaySleepVisible;

			CheckCardState();
			CheckSeriesVisibility();

			IsInProgress = false;
		}

		private void OnTapOnDaySleepLast()
		{
			if (IsInProgress)
				return;

			IsInProgress = true;

			ChartSettings.IsDaySleepForLastPeriodVisible = !ChartSettings.IsDaySleepForLastPeriodVisible;

			CheckCardStateLast();
			CheckSeriesVisibility();

			IsInProgress = false;
		}

		private void OnTapOnWake()
		{
			if (IsInProgress)
				return;

			IsInProgress = true;

			ChartSettings.IsWakeVisible = !ChartSettings.IsWakeVisible;

			CheckCardState();
			CheckSeriesVisibility();

			IsInProgress = false;
		}

		private void OnTapOnWakeLast()
		{
			if (IsInProgress)
				return;

			IsInProgress = true;

			ChartSettings.IsWakeForLastPeriodVisible = !ChartSettings.IsWakeForLastPeriodVisible;

			CheckCardStateLast();
			CheckSeriesVisibility();

			IsInProgress = false;
		}

		/// <summary>
		/// Backed by ChartDataProperty; InitAsync replaces the entire collection on each load
		/// instead of changing it in place.
		/// </summary>
		public ObservableCollection<ChartDataItem> ChartData
		{
			get => (ObservableCollection<ChartDataItem>)GetValue(ChartDataProperty);
			set => SetValue(ChartDataProperty, value);
		}
	}
}
