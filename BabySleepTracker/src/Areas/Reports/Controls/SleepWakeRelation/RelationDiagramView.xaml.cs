/*
 * Shows, for each day of a period, that day's night sleeps, day sleeps and wakes, and allows a
 * minimum of 1 and a maximum of 60 days. The constructor picks a list host by platform. On iOS it
 * is a StackLayout filled through BindableLayout inside a vertical ScrollView; elsewhere it is a
 * CollectionView. Each host gets the same swipe gestures for moving between intervals. InitAsync
 * loads stats from StartDate, turns every day into a filled or empty cell, and passes the list to
 * whichever host was built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BabySleepTracker.Areas.Reports.Infrastructure;
using BabySleepTracker.Areas.Reports.ViewModels.RelationDiagram;
using BabySleepTracker.Areas.Stats.Controls;
using BabySleepTracker.Data.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Helpers.Statistics;
using BabySleepTracker.Infrastructure.ViewModels.Items.Base;
using BabySleepTracker.Models.Dto.Sleeps;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Areas.Reports.Controls.SleepWakeRelation
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RelationDiagramView
    {
        /// <summary>
        /// Set once in the constructor to either a StackLayout or a CollectionView; InitAsync
        /// checks which type it holds before assigning items.
        /// </summary>
        private readonly View _collection;
        private bool _isRefreshing;

        protected override int MinimumDaysCount => 1;

        protected override int MaximumDaysCount => 60;

        /// <inheritdoc />
        protected override async System.Threading.Tasks.Task InitAsync()
        {
            // The free version returns before the progress flag is set, so no data is loaded and
            // LastUpdate is left unchanged.
            if (IsFreeVersion)
                return;

            IsInProgress = true;

            // Only StartDate is passed to the loader; the result is keyed by day.
            var rawStats = await GetRawDataForPeriod(StartDate);

            // Items are set differently for each host: CollectionView has its own ItemsSource
            // property, while a StackLayout needs the BindableLayout attached property.
            if (_collection is CollectionView cv)
                cv.ItemsSource = GetDiagramMonthData(rawStats);
            else if (_collection is StackLayout sl)
                BindableLayout.SetItemsSource(sl, GetDiagramMonthData(rawStats));

            IsInProgress = false;
            LastUpdate = NodaTimeHelper.Now;
        }

        public RelationDiagramView()
        {
            InitializeComponent();

            // The default period is the 30 days before today through today.
            StartDate = NodaTimeHelper.Today.AddDays(-30);
            EndDate = NodaTimeHelper.Today;

            InitToolbar(toolbar);
            InitTrialControl(ctrlTrial);

            if (DeviceHelper.IsIos)
            {
                _collection = new StackLayout
                {
                    Spacing = 0,
                };

                // A left swipe moves to the next interval and a right swipe to the previous one;
                // each needs 200 units of travel to fire.
                var nextS = new SwipeGestureRecognizer
                {
                    Direction = SwipeDirection.Left,
                    Threshold = 200,
                    Command = NextIntervalCommand,
                };

                _collection.GestureRecognizers.Add(nextS);

                var prevS = new SwipeGestureRecognizer
                {
                    Direction = SwipeDirection.Right,
                    Threshold = 200,
                    Command = PrevIntervalCommand,
                };

                _collection.GestureRecognizers.Add(prevS);

                // StackLayout has no ItemTemplate, so the selector is attached through
                // BindableLayout.
                BindableLayout.SetItemTemplateSelector(_collection, new SleepWakeRelationTemplateSelector());

                var scroll = new ScrollView
                {
                    Orientation = ScrollOrientation.Vertical,
                    Content = _collection,
                };
                // Grid.Children.Add takes column then row, so the scroll view goes in column 0,
                // row 2.
                grdRoot.Children.Add(scroll, 0, 2);
            }
            else
            {
                _collection = new CollectionView
                {
                    ItemTemplate = new SleepWakeRelationTemplateSelector(),
                };

                var nextS = new SwipeGestureRecognizer
                {
                    Direction = SwipeDirection.Left,
                    Threshold = 200,
                    Command = NextIntervalCommand,
                };

                _collection.GestureRecognizers.Add(nextS);

                var prevS = new SwipeGestureRecognizer
                {
                    Direction = SwipeDirection.Right,
                    Threshold = 200,
                    Command = PrevIntervalCommand,
                };

                _collection.GestureRecognizers.Add(prevS);

                grdRoot.Children.Add(_collection, 0, 2);
            }

            // Binds IsActive to the IsMonthDiagramActive property of the current BindingContext.
            SetBinding(IsActiveProperty, "IsMonthDiagramActive");
        }

        public bool IsRefreshing
        {
            get => _isRefreshing;
            set
            {
                // PropertyChanged is raised on every set, even when the value has not changed.
                _isRefreshing = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Builds one cell per dictionary entry by splitting that day's SleepAndWakes into night
        /// sleeps, day sleeps and wakes of any time of day. The list is returned newest-first.
        /// </summary>
        private static IEnumerable<CellItemBase> GetDiagramMonthData(IDictionary<DateTime, SingleDayStatsModel> sleepsAndWakes)
        {
            var result = new List<CellItemBase>();

            foreach (var (day, stats) in sleepsAndWakes)
            {
                var sleepNight = NewStatsCalculator.GetSleepsOrWakesQuery(
                    stats.SleepAndWakes,
                    StatsQueryTypeEnum.Sleep,
                    StatsQueryTimeOfDayEnum.Night)
                    .ToArray();

                var sleepDay = NewStatsCalculator.GetSleepsOrWakesQuery(
                    stats.SleepAndWakes,
                    StatsQueryTypeEnum.Sleep,
                    StatsQueryTimeOfDayEnum.Day)
                    .ToArray();

                var wake = NewStatsCalculator.GetSleepsOrWakesQuery(
                    stats.SleepAndWakes,
                    StatsQueryTypeEnum.Wake,
                    StatsQueryTimeOfDayEnum.Both)
                    .ToArray();

                // A day with nothing in all three queries still gets an empty cell, so days with
                // no records are not dropped from the list.
                if (sleepNight.Any() || sleepDay.Any() || wake.Any())
                {
                    result.Add(new RelationDiagramCellItem(day, sleepNight, sleepDay, wake));
                }
                else
                {
                    result.Add(new RelationDiagramEmptyCellItem(day));
                }
            }

            // Reverses the enumeration order, so entries enumerated as day 1, 2, 3 are shown as 3,
            // 2, 1.
            result.Reverse();
            // Flags the first and last cells only after reversing, so the flags match the order
            // shown on screen.
            UiListHelper.SetFirstAndLast(result);

            return result;
        }
    }
}
