/*
 * Builds a per-day sleep and wake relation diagram for a date window ending today. The constructor
 * picks a list host by platform: on iOS a StackLayout with bindable items inside a ScrollView,
 * elsewhere a CollectionView. It places the host in row 2 of the root grid and wires swipes to the
 * interval commands. InitAsync fetches the raw entries, turns each day into a cell item through
 * GetDiagramMonthData, and gives the list to whichever host was built.
 */
using BabySleepTracker.Features.Reports.Infrastructure;
using BabySleepTracker.Features.Reports.ViewModels.RelationDiagram;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Helpers.Statistics;
using BabySleepTracker.Infrastructure.ViewModels.Items;
using BabySleepTracker.Infrastructure.ViewModels.Items.Base;
using BabySleepTracker.Models.Dto.Sleep;
using NodaTime;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Features.Reports.Controls.SleepWakeRelation
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RelationDiagramView : ReportsControlBase
    {
        #region Properties

        /// <summary>
        /// Holds either a StackLayout or a CollectionView; InitAsync tells them apart by type, so
        /// any other host type would need its own branch there.
        /// </summary>
        private readonly View _collection;

        private bool _isRefreshing;

        public bool IsRefreshing
        {
            get => _isRefreshing;
            set
            {
                _isRefreshing = value;
                OnPropertyChanged(nameof(IsRefreshing));
            }
        }

        #endregion

        public RelationDiagramView()
        {
            InitializeComponent();

            // The window starts 30 days before today and ends today.
            StartDate = NodaTimeHelper.Today.AddDays(-30);
            EndDate = NodaTimeHelper.Today;

            InitToolbar(toolbar);
            InitTrialControl(ctrlTrial);

            if (DeviceHelper.IsIos)
            {
                _collection = new StackLayout() { Spacing = 0 };
                // A swipe must travel 200 units before it fires; left runs the next interval
                // command and right the previous one.
                _collection.GestureRecognizers.Add(
                    new SwipeGestureRecognizer
                    {
                        Direction = SwipeDirection.Left,
                        Threshold = 200,
                        Command = NextIntervalCommand
                    });

                _collection.GestureRecognizers.Add(
                    new SwipeGestureRecognizer
                    {
                        Direction = SwipeDirection.Right,
                        Threshold = 200,
                        Command = PrevIntervalCommand
                    });

                // The same selector type serves as the CollectionView's ItemTemplate below, so
                // both hosts render the mixed filled and empty cells alike.
                BindableLayout.SetItemTemplateSelector(_collection, new SleepWakeRelationTemplateSelector());
                var collectionHost = new ScrollView
                {
                    Orientation = ScrollOrientation.Vertical,
                    Content = _collection,
                };

                Grid.SetRow(collectionHost, 2);
                grdRoot.Children.Add(collectionHost);
            }
            else
            {
                _collection = new CollectionView
                {
                    ItemTemplate = new SleepWakeRelationTemplateSelector(),
                };

                _collection.GestureRecognizers.Add(
                    new SwipeGestureRecognizer
                    {
                        Direction = SwipeDirection.Left,
                        Threshold = 200,
                        Command = NextIntervalCommand
                    });

                _collection.GestureRecognizers.Add(
                    new SwipeGestureRecognizer
                    {
                        Direction = SwipeDirection.Right,
                        Threshold = 200,
                        Command = PrevIntervalCommand
                    });

                Grid.SetRow(_collection, 2);
                grdRoot.Children.Add(_collection);
            }

            // IsActive follows IsMonthDiagramActive on the binding context.
            SetBinding(
                IsActiveProperty,
                new Binding(
                    "IsMonthDiagramActive",
                    BindingMode.Default
                )
            );
        }

        protected override int MinimumDaysCount => 1;

        protected override int MaximumDaysCount => 60;

        protected override async Task InitAsync()
        {
            // The free version returns before any fetch, so the host gets no items and neither
            // IsInProgress nor LastUpdate changes.
            if (IsFreeVersion)
                return;

            IsInProgress = true;

            // The fetch is keyed by StartDate only; the result groups entries by day.
            var sleepsAndWakes = await GetRawDataForPeriod(StartDate);

            if (_collection is CollectionView monthDiagramCollectionView)
            {
                monthDiagramCollectionView.ItemsSource = GetDiagramMonthData(sleepsAndWakes);
            }
            else if (_collection is StackLayout monthDiagramStackLayout)
            {
                BindableLayout.SetItemsSource(monthDiagramStackLayout, GetDiagramMonthData(sleepsAndWakes));
            }

            IsInProgress = false;
            // LastUpdate is stamped only after the items source has been assigned.
            LastUpdate = NodaTimeHelper.Now;
        }

        #region Stats

        /// <summary>
        /// Each day in the dictionary yields exactly one cell: a RelationDiagramCellItem when any
        /// of the three arrays has entries, otherwise a RelationDiagramEmptyCellItem. Three days
        /// where only the middle one has a wake give empty, filled, empty.
        /// </summary>
        private static IEnumerable<CellItemBase> GetDiagramMonthData(IDictionary<DateTime, IReadOnlyList<ISleepOrWake>> sleepsAndWakes)
        {
            var itemSource = new List<CellItemBase>();

            foreach (var (day, sleepAndWakeItems) in sleepsAndWakes)
            {
                // ToArray materialises each Filter result once, so the emptiness checks and the
                // cell item use the same entries.
                var daySleeps = sleepAndWakeItems.Filter(typeof(ISleep), true).ToArray();
                var nightSleeps = sleepAndWakeItems.Filter(typeof(ISleep), false).ToArray();
                var wakes = sleepAndWakeItems.Filter(typeof(IWake)).ToArray();

                if (daySleeps.Any() || nightSleeps.Any() || wakes.Any())
                {
                    itemSource.Add(new RelationDiagramCellItem(day, daySleeps, nightSleeps, wakes));
                }
                else
                {
                    itemSource.Add(new RelationDiagramEmptyCellItem(day));
                }
            }

            // Reversing flips the order in which the dictionary yielded the days; SetFirstAndLast
            // runs afterwards, so it marks the ends of the reversed list.
            itemSource.Reverse();
            itemSource.SetFirstAndLast();

            return itemSource;
        }

        #endregion
    }
}
