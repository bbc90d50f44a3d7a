/*
 * Shows a scrollable list of sleep, wake, time and event statistics for a window of days between
 * StartDate and EndDate, with one cell per statistic holding per-day values. Toolbar commands and
 * top filters change the window or the section and then call InitAsync. InitAsync reads each day's
 * sleeps and wakes, builds cells through GetSleepCellsAsync or GetEventCells, and replaces Items,
 * which the list view is bound to. The IsInProgress flag is shared by every reload path, and the
 * command handlers and the timer tick skip their work while it is set. When the window moves, the
 * shift is the current gap clamped to 2..12 days, and every date change stores the gap in
 * ShortReviewPreferences so the next instance starts with the same period.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using BabySleepTracker.Features.Events.Infrastructure;
using BabySleepTracker.Features.Popups.Models;
using BabySleepTracker.Features.Sleeps.Infrastructure;
using BabySleepTracker.Features.Stats.Infrastructure;
using BabySleepTracker.Features.Stats.ViewModels.Items;
using BabySleepTracker.Infrastructure;
using BabySleepTracker.Infrastructure.Data.Repositories.Children;
using BabySleepTracker.Infrastructure.Data.Repositories.Events;
using BabySleepTracker.Infrastructure.Data.Repositories.SleepNorms;
using BabySleepTracker.Infrastructure.Data.Repositories.StatsSettings;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Factories;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Interfaces;
using BabySleepTracker.Infrastructure.Preferences;
using BabySleepTracker.Infrastructure.ViewModels.Items;
using BabySleepTracker.Infrastructure.ViewModels.Items.Base;
using BabySleepTracker.Models.Common;
using BabySleepTracker.Models.Common.Stats;
using BabySleepTracker.Models.Common.Stats.Base;
using BabySleepTracker.Models.Common.Stats.StatsValues;
using BabySleepTracker.Models.Dto.Sleep;
using BabySleepTracker.Models.Dto.StatsSettings;
using BabySleepTracker.Models.Enums;
using BabySleepTracker.Models.Extensions;
using BabySleepTracker.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace BabySleepTracker.Features.Stats.Controls
{
    public partial class SleepStatsRootWidget
    {
        #region Fields

        /// <summary>
        /// Two-way date bounds of the window; the constructor replaces these defaults with the
        /// stored period ending today.
        /// </summary>
        public static readonly BindableProperty StartDateProperty = BindableProperty.Create(nameof(StartDate), typeof(DateTime), typeof(SleepStatsRootWidget), NodaTimeHelper.Today.AddDays(-14), BindingMode.TwoWay);

        public static readonly BindableProperty EndDateProperty = BindableProperty.Create(nameof(EndDate), typeof(DateTime), typeof(SleepStatsRootWidget), NodaTimeHelper.Today, BindingMode.TwoWay);

        public static readonly BindableProperty IsParentPageSelectedProperty = BindableProperty.Create(nameof(IsParentPageSelected), typeof(bool), typeof(SleepStatsRootWidget), false);

        #endregion

        #region Constants

        /// <summary>
        /// Minimum age in minutes of the last load before OnTimerTick reloads; the comparison is
        /// strictly greater-than, so a tick exactly 1.0 minute after a load still skips.
        /// </summary>
        private const int FreeForUpdatesMinutes = 1;

        #endregion

        #region Fields

        /// <summary>
        /// Upper bound used by CheckDaysCount and passed to the toolbar as MaxInterval, so a shift
        /// never moves the window by more than 12 days.
        /// </summary>
        private readonly int _maximumDaysCount = 12;

        /// <summary>
        /// Lower bound for CheckDaysCount: a window whose ends are 0 or 1 day apart is still
        /// shifted by 2 days.
        /// </summary>
        private readonly int _minimumDaysCount = 2;

        /// <summary>
        /// Resolved once per widget from the shared container; the norms feed color badges, and the
        /// other two store favorite flags for event stats and sleep stats respectively.
        /// </summary>
        private readonly ISleepNormRepository _normRepository = DependencyContainer.Current.Resolve<ISleepNormRepository>();
        private readonly IEventStatsRepository _eventStatsRepository = DependencyContainer.Current.Resolve<IEventStatsRepository>();
        private readonly IShortReviewStatsRepository _shortReviewStatsRepository = DependencyContainer.Current.Resolve<IShortReviewStatsRepository>();
        /// <summary>
        /// Backing field for IsInProgress, the re-entry guard shared by all reload paths.
        /// </summary>
        private bool _isInProgress;
        private ObservableCollection<ISelectable<int>> _topFilters = new ObservableCollection<ISelectable<int>>();

        /// <summary> Список всех стат. </summary>
        private ObservableCollection<CellItemBase> _items = new ObservableCollection<CellItemBase>();

        /// <summary>
        /// Keys are the filter ids that IsFavoritesSelected (0) through IsEventsSelected (4)
        /// compare against; InitTopFilters makes one filter per entry in enumeration order and
        /// selects the first one.
        /// </summary>
        private readonly IDictionary<int, string> _sections = new Dictionary<int, string>()
        {
            [0] = LocalizedResources.Favorites,
            [1] = LocalizedResources.Sleeps,
            [2] = LocalizedResources.Wake,
            [3] = LocalizedResources.Time,
            [4] = LocalizedResources.Events,
        };

        /// <summary>
        /// Time of the last completed InitAsync; MinValue makes the first timer tick load at once,
        /// and ResetLastUpdate puts it back before its own reload.
        /// </summary>
        private DateTime _lastUpdate = DateTime.MinValue;

        #endregion

        #region Constructors

        /// <summary>
        /// Builds the list host for the platform, then the filters, dates and toolbar; it loads no
        /// data itself, leaving that to InitAsync through the commands, ResetLastUpdate or
        /// OnTimerTick.
        /// </summary>
        public SleepStatsRootWidget()
        {
            InitializeComponent();

            // On iOS the cells go into a bindable StackLayout inside a ScrollView with a hidden
            // scroll bar; elsewhere a collection view is used. Both bind ItemsSource to Items on
            // this widget, so replacing Items in InitAsync refreshes either host.
            if (DeviceHelper.IsIos)
            {
                var scrollView = new ScrollView
                {
                    Orientation = ScrollOrientation.Vertical,
                    VerticalScrollBarVisibility = ScrollBarVisibility.Never
                };

                var cells = new StackLayout
                {
                    Spacing = 0
                };

                cells.SetBinding(BindableLayout.ItemsSourceProperty, new Binding(nameof(Items), source: this));
                BindableLayout.SetItemTemplateSelector(cells, new ShortReviewTextTemplateSelector());

                scrollView.Content = cells;

                cnvCollection.Content = scrollView;
            }
            else
            {
                var collectionView = new DevExpress.XamarinForms.CollectionView.DXCollectionView()
                {
                    ItemTemplate = new ShortReviewTextTemplateSelector()
                };

                collectionView.SetBinding(DevExpress.XamarinForms.CollectionView.DXCollectionView.ItemsSourceProperty, new Binding(nameof(Items), source: this));

                cnvCollection.Content = collectionView;
            }

            // Filters are created before the dates are set. Setting the dates raises
            // OnPropertyChanged, which touches toolbar, so InitializeComponent must already have
            // run.
            InitTopFilters();

            // Each assignment can raise OnPropertyChanged, which rewrites
            // StatsList_LastPeriodInDays as the gap between the current ends; after both, a stored
            // 7 gives StartDate = today minus 7, EndDate = today and a stored value of 7 again.
            StartDate = NodaTimeHelper.Today.AddDays(-ShortReviewPreferences.StatsList_LastPeriodInDays);
            EndDate = NodaTimeHelper.Today;

            // Wires the toolbar arrows and date pickers to the commands below.
            InitToolbar();
        }

        #endregion

        #region Commands

        /// <summary>
        /// Each read of these expression-bodied properties calls CommandHelper.Create again, so
        /// every access yields a new command object.
        /// </summary>
        public ICommand PrevIntervalCommand => CommandHelper.Create(OnPrevInterval);

        /// <summary> Установить интервал "от" </summary>
        private ICommand AcceptStartDateCommand => CommandHelper.Create(OnAcceptStartDate);

        /// <summary> Установить интервал "до" </summary>
        private ICommand AcceptEndDateCommand => CommandHelper.Create(OnAcceptEndDate);

        public ICommand NextIntervalCommand => CommandHelper.Create(OnNextInterval);

        private ICommand SelectTopFilterCommand => CommandHelper.Create<ISelectable<int>>(OnSelectTopFilter);

        /// <summary>
        /// Cells receive this as their TapCommand: a tap opens the context menu of OnShowCellMenu
        /// rather than toggling the favorite directly.
        /// </summary>
        private ICommand AddToFavoritesCommand => CommandHelper.Create<StatsCellItemBase>(OnShowCellMenu);

        #endregion

        #region Private methods

        /// <summary> Выбрать интервал для предыдущей группы. </summary>
        private async Task OnPrevInterval()
        {
            // Taps are dropped while another reload runs; the flag is set before the dates change,
            // so a quick second tap cannot shift the window twice.
            if (IsInProgress)
                return;
            IsInProgress = true;

            // Both ends move back by the clamped gap, so the width stays the same. Example:
            // 10th..17th has gap 7 and becomes 3rd..10th; a gap of 1 still moves by 2, and a gap
            // of 20 moves by 12.
            var daysCount = CheckDaysCount();
            StartDate = StartDate.AddDays(-daysCount);
            EndDate = EndDate.AddDays(-daysCount);

            await InitAsync();

            IsInProgress = false;
        }

        /// <summary> Выбрать интервал для следующей группы. </summary>
        private async Task OnNextInterval()
        {
            // No data lies after today, so the forward arrow does nothing once the window ends
            // today.
            if (EndDate.Date == NodaTimeHelper.Today)
                return;

            if (IsInProgress)
                return;
            IsInProgress = true;

            var daysCount = CheckDaysCount();
            StartDate = StartDate.AddDays(daysCount);
            EndDate = EndDate.AddDays(daysCount);
            // An overshoot pins the window to end today and keeps the clamped gap. Example: an
            // EndDate three days ago with gap 7 first moves to four days ahead, then becomes today
            // minus 7 .. today.
            if (EndDate.Date > NodaTimeHelper.Today)
            {
                EndDate = NodaTimeHelper.Today;
                StartDate = EndDate.AddDays(-daysCount);
            }

            await InitAsync();

            IsInProgress = false;
        }

        /// <summary> Применить начальную дату. </summary>
        private async Task OnAcceptStartDate()
        {
            if (IsInProgress)
                return;
            IsInProgress = true;

            // daysCount is read from the current ends, and EndDate is then placed that many days
            // after StartDate. Example: StartDate the 1st and EndDate the 20th give gap 19, which
            // is clamped to 12, so EndDate becomes the 13th.
            var daysCount = CheckDaysCount();

            EndDate = StartDate.AddDays(daysCount);
            // The same cap as in OnNextInterval applies: the window may not end after today, so it
            // slides back while keeping daysCount.
            if (EndDate.Date > NodaTimeHelper.Today)
            {
                EndDate = NodaTimeHelper.Today;
                StartDate = EndDate.AddDays(-daysCount);
            }

            await InitAsync();

            IsInProgress = false;
        }

        /// <summary> Применить конечную дату. </summary>
        private async Task OnAcceptEndDate()
        {
            if (IsInProgress)
                return;
            IsInProgress = true;

            var daysCount = CheckDaysCount();
            // StartDate is moved to daysCount days before the current EndDate, so the width is
            // clamped to 2..12 days around the fixed end.
            StartDate = EndDate.AddDays(-daysCount);

            await InitAsync();

            IsInProgress = false;
        }

        /// <summary> Выбрать один из верхних фильтров. </summary>
        private async Task OnSelectTopFilter(ISelectable<int> item)
        {
            if (item == null)
                return;

            if (IsInProgress)
                return;
            IsInProgress = true;

            // The selection must change before InitAsync runs, because InitAsync and
            // GetSleepStatsTypes pick the section from the selected filter in TopFilters.
            item.SetSelection(TopFilters);

            await InitAsync();

            IsInProgress = false;
        }

        private async Task OnShowCellMenu(StatsCellItemBase item)
        {
            if (item == null)
                return;

            if (IsInProgress)
                return;
            IsInProgress = true;

            // The menu has one primary entry, remove or add depending on the current flag, and a
            // full-version entry only for stats the user may not access. The popup result is then
            // compared with the same localized strings below.
            var model = new ContextMenuPopupConfig(item.Title);

            if (item.IsInFavorites)
            {
                model.Items.Add(new ContextMenuSelectableItem(LocalizedResources.Favorites_Remove, true));
            }
            else
            {
                model.Items.Add(new ContextMenuSelectableItem(LocalizedResources.Favorites_Add, false));
            }
            if (!item.IsAllowedForUser)
            {
                model.SecondaryItems.Add(new ContextMenuSelectableItem(LocalizedResources.Billing_FullVersion, false));
            }

            var result = await PopupManager.ShowContextMenu(model);
            if (result == LocalizedResources.Favorites_Remove)
            {
                // Event stats are keyed by category id and stat type, and sleep stats by type
                // alone, matching how GetEventCells and GetSleepCellsAsync fill the cell; the
                // repository calls run on a worker thread.
                if (item.IsEvents)
                {
                    await Task.Run(() => _eventStatsRepository.RemoveFromFavorites(item.EventCategoryId, item.StatType));
                }
                else
                {
                    await Task.Run(() => _shortReviewStatsRepository.RemoveFromFavorites(item.StatType));
                }
                // The flag is changed in place. Only the favorites view reloads, because there the
                // removed cell must disappear; other views keep showing it.
                item.IsInFavorites = false;

                if (IsFavoritesSelected)
                {
                    await InitAsync();
                }
            }
            else if (result == LocalizedResources.Favorites_Add)
            {
                if (item.IsEvents)
                {
                    await Task.Run(() => _eventStatsRepository.AddToFavorites(item.EventCategoryId, item.StatType));
                }
                else
                {
                    await Task.Run(() => _shortReviewStatsRepository.AddToFavorites(item.StatType));
                }
                // No reload follows; the shown cell keeps the new flag, and the favorites list
                // includes the stat on its next load.
                item.IsInFavorites = true;
            }
            else if (result == LocalizedResources.Billing_FullVersion)
            {
                // Navigation to the billing route happens only with a network connection; without
                // one, an error popup is shown instead.
                if (!NetworkHelper.HasConnection)
                {
                    await PopupManager.ShowErrorAsync(LocalizedResources.Error_NoNetwork);
                }
                else
                {
                    await Shell.Current.GoToAsync("BillingPage");
                }
            }
            else if (result == LocalizedResources.Common_ShowAdvertisement)
            {
                if (!NetworkHelper.HasConnection)
                {
                    await PopupManager.ShowErrorAsync(LocalizedResources.Error_NoNetwork);
                }
            }

            // Cleared for every menu result, including one that matches none of the entries.
            IsInProgress = false;
        }

        #endregion

        #region Public properties

        /// <summary>
        /// The setter raises a change notification, so bindings see the list that InitTopFilters
        /// replaces.
        /// </summary>
        public ObservableCollection<ISelectable<int>> TopFilters
        {
            get { return _topFilters; }
            set
            {
                _topFilters = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Each section check reads the Id of the first selected filter. With no filter selected,
        /// as in the empty list built when AppFeatures.IsNotRuStore is false, all five checks are
        /// false.
        /// </summary>
        private bool IsFavoritesSelected => TopFilters.FirstOrDefault(x => x.IsSelected)?.Id == 0;

        private bool IsSleepsSelected => TopFilters.FirstOrDefault(x => x.IsSelected)?.Id == 1;

        private bool IsWakesSelected => TopFilters.FirstOrDefault(x => x.IsSelected)?.Id == 2;

        private bool IsTimeSelected => TopFilters.FirstOrDefault(x => x.IsSelected)?.Id == 3;

        private bool IsEventsSelected => TopFilters.FirstOrDefault(x => x.IsSelected)?.Id == 4;

        /// <summary>
        /// InitAsync replaces the collection instead of editing it, and this setter's notification
        /// switches the bindings made in the constructor to the new list.
        /// </summary>
        public ObservableCollection<CellItemBase> Items
        {
            get { return _items; }
            set
            {
                _items = value;
                OnPropertyChanged();
            }
        }

        public DateTime StartDate
        {
            get { return (DateTime)GetValue(StartDateProperty); }
            set { SetValue(StartDateProperty, value); }
        }

        public DateTime EndDate
        {
            get { return (DateTime)GetValue(EndDateProperty); }
            set { SetValue(EndDateProperty, value); }
        }

        public bool IsParentPageSelected
        {
            get { return (bool)GetValue(IsParentPageSelectedProperty); }
            set { SetValue(IsParentPageSelectedProperty, value); }
        }

        /// <summary>
        /// Set by every reload path and cleared after its InitAsync; the command handlers and
        /// OnTimerTick return early while it is true.
        /// </summary>
        public bool IsInProgress
        {
            get { return _isInProgress; }
            set
            {
                _isInProgress = value;
                OnPropertyChanged();
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Runs for every property change, including those raised by SetValue on the bindable
        /// dates. A date change writes the day gap to preferences and shows the toolbar's right
        /// arrow only while EndDate is before today, matching the early return in OnNextInterval.
        /// Example: with EndDate yesterday the arrow shows; with EndDate today it is hidden.
        /// </summary>
        protected override void OnPropertyChanged(string propertyName = null)
        {
            if (propertyName == nameof(StartDate) || propertyName == nameof(EndDate))
            {
                ShortReviewPreferences.StatsList_LastPeriodInDays = GetDaysCountBetweenStartAndEnd();

                toolbar.IsRightButtonVisible = EndDate.Date < NodaTimeHelper.Today;
            }

            base.OnPropertyChanged(propertyName);
        }

        /// <summary>
        /// Forces a reload. It sets IsInProgress without checking it, and because it is async void,
        /// callers get no task to await.
        /// </summary>
        public async void ResetLastUpdate()
        {
            _lastUpdate = DateTime.MinValue;
            IsInProgress = true;
            await InitAsync();
            IsInProgress = false;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Data flows from raw sleeps and wakes per day, to cells for the selected section, to a
        /// new Items list. Favorites lists favorite sleep stats followed by favorite event stats;
        /// Sleeps, Wake and Time all use GetSleepCellsAsync, which picks keys by filter. When
        /// AppFeatures.IsNotRuStore is false, only sleep cells are built and no tap command is set.
        /// </summary>
        private async Task InitAsync()
        {
            var rawData = await GetRawDataForPeriod(StartDate);

            var rows = new List<StatsCellItemBase>();
            if (AppFeatures.IsNotRuStore)
            {
                if (IsEventsSelected)
                {
                    var eventCells = await Task.Run(() => GetEventCells(rawData, false));
                    rows.AddRange(eventCells);
                }
                else if (IsFavoritesSelected)
                {
                    var sleepCells = await Task.Run(() => GetSleepCellsAsync(rawData));
                    rows.AddRange(sleepCells);

                    var eventCells = await Task.Run(() => GetEventCells(rawData, true));
                    rows.AddRange(eventCells);
                }
                else
                {
                    var sleepCells = await Task.Run(() => GetSleepCellsAsync(rawData));
                    rows.AddRange(sleepCells);
                }

                foreach (var row in rows)
                {
                    row.TapCommand = AddToFavoritesCommand;
                }
            }
            else
            {
                var sleepCells = await Task.Run(() => GetSleepCellsAsync(rawData));
                rows.AddRange(sleepCells);
            }

            // Called once on the combined list, after cells of both kinds and their date headers
            // are added.
            rows.SetFirstAndLast();

            Items = new ObservableCollection<CellItemBase>(rows);

            // Stamped after Items is replaced, so OnTimerTick measures from the end of the last
            // completed load.
            _lastUpdate = NodaTimeHelper.Now;
        }

        /// <summary> Получить список ключей для сбора статистики. </summary>
        private async Task<IReadOnlyList<string>> GetSleepStatsTypes()
        {
            // Returns stat keys in display order for the selected filter. The Events filter adds
            // nothing here, because event cells come from GetEventCells.
            var result = new List<string>();

            if (AppFeatures.IsNotRuStore)
            {
                if (IsFavoritesSelected)
                {
                    var favoriteStats = await Task.Run(() => _shortReviewStatsRepository.GetAllFavorites());
                    result.AddRange(favoriteStats.Select(x => x.Type));
                }
                else if (IsSleepsSelected)
                {
                    // With NightFirst the same keys are listed with night stats before day stats;
                    // otherwise day comes first. Each key is passed to
                    // SleepStatsHelper.CalculateStats and L10nHelper.SleepStats, and is stored as
                    // the cell's StatType and favorite key.
                    if (AppPreferences.DayCalculation != SleepDayCalculationEnum.NightFirst)
                    {
                        result.Add("ss_sleep_and_wake_duration");
                        result.Add("ss_sleep_duration");
                        result.Add("ss_day_sleep_duration");
                        result.Add("ss_night_sleep_duration");
                        result.Add("ss_day_sleep_count");
                        result.Add("ss_night_sleep_count");
                        result.Add("ss_day_sleep_1_duration");
                        result.Add("ss_day_sleep_2_duration");
                        result.Add("ss_day_sleep_3_duration");
                        result.Add("ss_day_sleep_4_duration");
                        result.Add("ss_day_sleep_5_duration");
                        result.Add("ss_day_sleep_6_duration");
                        result.Add("ss_night_sleep_1_duration");
                        result.Add("ss_night_sleep_2_duration");
                        result.Add("ss_night_sleep_3_duration");
                        result.Add("ss_night_sleep_4_duration");
                        result.Add("ss_night_sleep_5_duration");
                        result.Add("ss_night_sleep_6_duration");
                    }
                    else
                    {
                        result.Add("ss_sleep_and_wake_duration");
                        result.Add("ss_sleep_duration");
                        result.Add("ss_night_sleep_duration");
                        result.Add("ss_day_sleep_duration");
                        result.Add("ss_night_sleep_count");
                        result.Add("ss_day_sleep_count");
                        result.Add("ss_night_sleep_1_duration");
                        result.Add("ss_night_sleep_2_duration");
                        result.Add("ss_night_sleep_3_duration");
                        result.Add("ss_night_sleep_4_duration");
                        result.Add("ss_night_sleep_5_duration");
                        result.Add("ss_night_sleep_6_duration");
                        result.Add("ss_day_sleep_1_duration");
                        result.Add("ss_day_sleep_2_duration");
                        result.Add("ss_day_sleep_3_duration");
                        result.Add("ss_day_sleep_4_duration");
                        result.Add("ss_day_sleep_5_duration");
                        result.Add("ss_day_sleep_6_duration");
                    }
                }
                else if (IsWakesSelected)
                {
                    // Both orders hold the same 19 keys; only the order of the night and day
                    // groups differs.
                    if (AppPreferences.DayCalculation != SleepDayCalculationEnum.NightFirst)
                    {
                        result.Add("ss_sleep_and_wake_duration");
                        result.Add("ss_wake_duration");
                        result.Add("ss_day_wake_duration");
                        result.Add("ss_average_day_wake_duration");
                        result.Add("ss_night_wake_duration");
                        result.Add("ss_average_night_wake_duration");
                        result.Add("ss_wake_first_day_duration");
                        result.Add("ss_wake_between_1_2_day_duration");
                        result.Add("ss_wake_between_2_3_day_duration");
                        result.Add("ss_wake_between_3_4_day_duration");
                        result.Add("ss_wake_between_4_5_day_duration");
                        result.Add("ss_wake_between_5_6_day_duration");
                        result.Add("ss_wake_last_day_duration");
                        result.Add("ss_wake_between_1_2_night_duration");
                        result.Add("ss_wake_between_2_3_night_duration");
                        result.Add("ss_wake_between_3_4_night_duration");
                        result.Add("ss_wake_between_4_5_night_duration");
                        result.Add("ss_wake_between_5_6_night_duration");
                        result.Add("ss_wake_last_night_duration");
                    }
                    else
                    {
                        result.Add("ss_sleep_and_wake_duration");
                        result.Add("ss_wake_duration");
                        result.Add("ss_night_wake_duration");
                        result.Add("ss_average_night_wake_duration");
                        result.Add("ss_day_wake_duration");
                        result.Add("ss_average_day_wake_duration");
                        result.Add("ss_wake_between_1_2_night_duration");
                        result.Add("ss_wake_between_2_3_night_duration");
                        result.Add("ss_wake_between_3_4_night_duration");
                        result.Add("ss_wake_between_4_5_night_duration");
                        result.Add("ss_wake_between_5_6_night_duration");
                        result.Add("ss_wake_last_night_duration");
                        result.Add("ss_wake_first_day_duration");
                        result.Add("ss_wake_between_1_2_day_duration");
                        result.Add("ss_wake_between_2_3_day_duration");
                        result.Add("ss_wake_between_3_4_day_duration");
                        result.Add("ss_wake_between_4_5_day_duration");
                        result.Add("ss_wake_between_5_6_day_duration");
                        result.Add("ss_wake_last_day_duration");
                    }
                }
                else if (IsTimeSelected)
                {
                    // Both orders hold the same 14 start-time keys, grouped by day and night.
                    if (AppPreferences.DayCalculation != SleepDayCalculationEnum.NightFirst)
                    {
                        result.Add("ss_day_start_time");
                        result.Add("ss_day_sleep_1_start_time");
                        result.Add("ss_day_sleep_2_start_time");
                        result.Add("ss_day_sleep_3_start_time");
                        result.Add("ss_day_sleep_4_start_time");
                        result.Add("ss_day_sleep_5_start_time");
                        result.Add("ss_day_sleep_6_start_time");
                        result.Add("ss_night_start_time");
                        result.Add("ss_night_sleep_1_start_time");
                        result.Add("ss_night_sleep_2_start_time");
                        result.Add("ss_night_sleep_3_start_time");
                        result.Add("ss_night_sleep_4_start_time");
                        result.Add("ss_night_sleep_5_start_time");
                        result.Add("ss_night_sleep_6_start_time");
                    }
                    else
                    {
                        result.Add("ss_night_start_time");
                        result.Add("ss_night_sleep_1_start_time");
                        result.Add("ss_night_sleep_2_start_time");
                        result.Add("ss_night_sleep_3_start_time");
                        result.Add("ss_night_sleep_4_start_time");
                        result.Add("ss_night_sleep_5_start_time");
                        result.Add("ss_night_sleep_6_start_time");
                        result.Add("ss_day_start_time");
                        result.Add("ss_day_sleep_1_start_time");
                        result.Add("ss_day_sleep_2_start_time");
                        result.Add("ss_day_sleep_3_start_time");
                        result.Add("ss_day_sleep_4_start_time");
                        result.Add("ss_day_sleep_5_start_time");
                        result.Add("ss_day_sleep_6_start_time");
                    }
                }
            }
            else
            {
                // When AppFeatures.IsNotRuStore is false, the filter is ignored and a fixed
                // summary of seven totals is returned, again ordered by DayCalculation.
                if (AppPreferences.DayCalculation != SleepDayCalculationEnum.NightFirst)
                {
                    result.Add("ss_sleep_and_wake_duration");
                    result.Add("ss_sleep_duration");
                    result.Add("ss_day_sleep_duration");
                    result.Add("ss_night_sleep_duration");
                    result.Add("ss_wake_duration");
                    result.Add("ss_day_wake_duration");
                    result.Add("ss_night_wake_duration");
                }
                else
                {
                    result.Add("ss_sleep_and_wake_duration");
                    result.Add("ss_sleep_duration");
                    result.Add("ss_night_sleep_duration");
                    result.Add("ss_day_sleep_duration");
                    result.Add("ss_wake_duration");
                    result.Add("ss_night_wake_duration");
                    result.Add("ss_day_wake_duration");
                }
            }

            return result;
        }

        /// <summary>
        /// When AppFeatures.IsNotRuStore is false, the list stays empty and nothing is selected.
        /// Otherwise there is one selectable per _sections entry, each tapping
        /// SelectTopFilterCommand, and the first is selected so the first load has a section.
        /// </summary>
        private void InitTopFilters()
        {
            var source = new List<SelectableItem<int>>();

            if (AppFeatures.IsNotRuStore)
            {
                foreach (var item in _sections)
                {
                    source.Add(new SelectableItem<int>(item.Key, item.Value)
                    {
                        TapCommand = SelectTopFilterCommand
                    });
                }
                source[0].IsSelected = true;
            }

            source.SetFirstAndLast();

            TopFilters = new ObservableCollection<ISelectable<int>>(source);
        }

        private void InitToolbar()
        {
            // MaxInterval matches _maximumDaysCount, so the toolbar limit agrees with
            // CheckDaysCount.
            toolbar.MaxInterval = _maximumDaysCount;
            toolbar.LeftCommand = PrevIntervalCommand;
            toolbar.RightCommand = NextIntervalCommand;
            toolbar.AcceptStartDateCommand = AcceptStartDateCommand;
            toolbar.AcceptEndDateCommand = AcceptEndDateCommand;
        }

        /// <summary>
        /// Builds one entry per day from startDate through EndDate inclusive, keyed by the date
        /// without its time and filled on a worker thread. Example: 1st..3rd gives three keys. Each
        /// list keeps only items for which IsPresent() holds and whose InputDate equals that day.
        /// GetSleepCellsAsync and GetEventCells take First() and Last() of this dictionary, so the
        /// window must contain at least one day.
        /// </summary>
        private async Task<IDictionary<DateTime, IReadOnlyList<ISleepOrWake>>> GetRawDataForPeriod(DateTime startDate)
        {
            var result = new Dictionary<DateTime, IReadOnlyList<ISleepOrWake>>();

            var strategy = SleepListStrategy.Get();
            var date = startDate;
            await Task.Run(() =>
            {
                while (date <= EndDate)
                {
                    var sleepsAndWakes = strategy.GetSleepsAndWakes(date, ChildrenRepository.Cache.SyncId);
                    result[date.Date] = sleepsAndWakes.Where(x => x.IsPresent() && x.InputDate == date).ToArray();
                    date = date.AddDays(1);
                }
            });
            return result;
        }

        private async Task<IEnumerable<StatsCellItemBase>> GetSleepCellsAsync(IDictionary<DateTime, IReadOnlyList<ISleepOrWake>> sleepsAndWakesDict)
        {
            var cellList = new List<StatsCellItemBase>();

            // Norms are looked up only when both the feature flag and the user preference allow
            // them; otherwise every norm passed on below is null.
            var withColorBadges = AppFeatures.WithNorms && NormsPreferences.IsNormsEnabled;

            // The first and last days inserted by GetRawDataForPeriod give the range shown in the
            // date header cells.
            var (start, _) = sleepsAndWakesDict.First();
            var (end, _) = sleepsAndWakesDict.Last();

            var types = await GetSleepStatsTypes();

            var normDict = new Dictionary<int, Models.Dto.Norms.SleepNormDto>();
            int? currentAgeInMonth = null;
            // Fetches a norm each time the child's age in months differs from the previous day's,
            // and caches it by age. Example: a window in which the child turns 6 months fetches
            // the 5-month and 6-month norms once each.
            foreach (var (dtDate, _) in sleepsAndWakesDict)
            {
                var ageInMonth = ChildrenRepository.Cache.AgeInMonthByDate(dtDate);
                if (withColorBadges)
                {
                    if (currentAgeInMonth != ageInMonth)
                    {
                        var norm = _normRepository.GetNorm(ageInMonth);
                        normDict[ageInMonth] = norm;
                    }
                }

                currentAgeInMonth = ageInMonth;
            }

            // For each key, a date header goes before every second stat cell, and then each day's
            // stats are computed with that day's norm, or null if none was cached. Days for which
            // CalculateStats returns null are left out, so values can be shorter than the window.
            for (var i = 0; i < types.Count; i++)
            {
                GetDateCell(i, start, end, cellList);

                var type = types[i];

                var sleeps = new List<IStats>(7);
                foreach (var (date, sleepsOrWakes) in sleepsAndWakesDict)
                {
                    var ageInMonth = ChildrenRepository.Cache.AgeInMonthByDate(date);
                    normDict.TryGetValue(ageInMonth, out var norm);
                    var stats = SleepStatsHelper.CalculateStats(type, sleepsOrWakes, AppPreferences.DayCalculation, norm);
                    if (stats != null)
                    {
                        sleeps.Add(stats);
                    }
                }

                var header = L10nHelper.SleepStats(type);
                var values = sleeps.Select(x => x.StatsValue).ToArray();
                var cell = GetStatsCell(header, values);
                cell.StatType = type;
                // The favorite flag comes from the sleep stats repository, keyed by type alone.
                cell.IsInFavorites = _shortReviewStatsRepository.IsInFavorites(type);

                cellList.Add(cell);
            }

            return cellList;
        }

        /// <summary>
        /// onlyFavorites selects the favorite event stat types for the Favorites filter; otherwise
        /// all types come in repository order. Only the dates of the dictionary are used: for each
        /// type and day, the events are fetched anew and turned into at most one stats item.
        /// </summary>
        private IEnumerable<StatsCellItemBase> GetEventCells(IDictionary<DateTime, IReadOnlyList<ISleepOrWake>> sleepsWithDate, bool onlyFavorites)
        {
            var result = new List<StatsCellItemBase>();

            var statsTypes = onlyFavorites ? _eventStatsRepository.GetFavorites() : _eventStatsRepository.GetOrdered();

            var (start, _) = sleepsWithDate.First();
            var (end, _) = sleepsWithDate.Last();

            for (int i = 0; i < statsTypes.Count; i++)
            {
                GetDateCell(i, start, end, result);

                var statsType = statsTypes[i];

                var statItemList = new List<IStats>(sleepsWithDate.Count);
                // A category that is missing from the cache leaves eventCategory null, and the
                // header then gets a null category text.
                EventCategoryRepository.Cache.TryGetValue(statsType.EventCategoryIdForSync, out Models.Dto.Events.EventCategoryDto eventCategory);
                var eventStrategy = EventListStrategy.Get();

                foreach (var (dtDate, _) in sleepsWithDate)
                {
                    var eventsAndGapes = eventStrategy.GetEventsAndGapes(dtDate, ChildrenRepository.Cache.SyncId);
                    // OfType keeps only the IEvent entries from the strategy's mixed list.
                    var events = eventsAndGapes.OfType<Models.Dto.Events.IEvent>();
                    var statItem = EventsStatsHelper.GetStatsItem(statsType.Type, eventCategory, events);

                    statItemList.TryAdd(statItem);
                }

                var header = L10nHelper.GetEventStatsLocalization(statsType.Type, eventCategory?.Text);
                var values = statItemList.Select(x => x.StatsValue).ToArray();
                var cell = GetStatsCell(header, values);
                // These fields route OnShowCellMenu to the event stats repository with the same
                // category id and type used for IsInFavorites.
                cell.IsEvents = true;
                cell.StatType = statsType.Type;
                cell.EventCategoryId = statsType.EventCategoryIdForSync;
                cell.IsInFavorites = _eventStatsRepository.IsInFavorites(statsType.EventCategoryIdForSync, statsType.Type);

                result.Add(cell);
            }

            return result;
        }

        /// <summary>
        /// Adds a date header before even-indexed rows, so headers come before rows 0, 2, 4 and so
        /// on; the i == 0 test is already covered by i % 2 == 0. Example: five stat types yield
        /// three headers, eight cells in total.
        /// </summary>
        private static void GetDateCell(int i, DateTime start, DateTime end, IList<StatsCellItemBase> result)
        {
            if (i == 0 || i % 2 == 0)
                result.Add(new StatsDatesCellItem(start, end));
        }

        private int GetDaysCountBetweenStartAndEnd()
        {
            // Counts whole calendar days between the ends, ignoring the time of day. Example:
            // 1st..8th gives 7, though GetRawDataForPeriod loads eight days for that window.
            return (EndDate.Date - StartDate.Date).Days;
        }

        /// <summary> Привести к интервалу хранимых дней. </summary>
        private int CheckDaysCount()
        {
            // Clamps the gap to the allowed range. Example: a gap of 0 gives 2, 7 stays 7, and 30
            // gives 12.
            var result = GetDaysCountBetweenStartAndEnd();
            if (result < _minimumDaysCount)
            {
                result = _minimumDaysCount;
            }
            if (result > _maximumDaysCount)
            {
                result = _maximumDaysCount;
            }

            return result;
        }

        private async void OnTimerTick()
        {
            // This is the same clock InitAsync uses to stamp _lastUpdate, so the difference is the
            // age of the last load; with _lastUpdate at MinValue, that age is always over a
            // minute.
            var now = NodaTimeHelper.Now;

            var timeSpan = now - _lastUpdate;
            // On a tick, the list reloads only if more than one minute has passed since the last
            // load and no other load runs; the reload holds IsInProgress like the others.
            if (timeSpan.TotalMinutes > FreeForUpdatesMinutes && !IsInProgress)
            {
                IsInProgress = true;
                await InitAsync();
                IsInProgress = false;
            }
        }

        /// <summary>
        /// Builds a text cell when at least one value is active; otherwise it builds an empty cell
        /// with only the header. The compare and min/max blocks are filled only when
        /// AppFeatures.IsNotRuStore holds and their preference is on; otherwise they are passed as
        /// empty lists.
        /// </summary>
        private static StatsCellItemBase GetStatsCell(string header, IReadOnlyList<IStatsValue> values)
        {
            StatsCellItemBase result;

            if (values.Any(x => x.IsActive))
            {
                var delta = new List<IStatsValue>();
                if (ShortReviewPreferences.StatsList_CompareBlockVisible && AppFeatures.IsNotRuStore)
                {
                    // Delta i is values[i+1] minus values[i], which gives Count−1 entries. An
                    // entry stays a ZeroStatsValue when either side is inactive, when the
                    // difference is zero, or when the value is neither a time nor an int. Example:
                    // 1:30 then 2:00 gives +0:30, while 3 then 3 gives zero.
                    for (var i = 0; i < values.Count - 1; i++)
                    {
                        IStatsValue deltaItem = new ZeroStatsValue();
                        var left = values[i];
                        var right = values.ElementAt(i + 1);
                        if (left.IsActive && right.IsActive)
                        {
                            if (left is TimeStatsValue timeLeft)
                            {
                                // The cast relies on adjacent values sharing one value type, since
                                // they all come from one stat key.
                                var timeRight = (TimeStatsValue)right;
                                if (timeRight.Value - timeLeft.Value != TimeSpan.Zero)
                                {
                                    // Deltas carry no norm status and use the Duration calculation
                                    // type, for int values as well.
                                    deltaItem = new TimeStatsValue(timeRight.Value - timeLeft.Value, NormStatusEnum.None, StatsCalculationTypeEnum.Duration);
                                }
                            }
                            else if (left is IntStatsValue intLeft)
                            {
                                var intRight = (IntStatsValue)right;
                                if (intRight.Value - intLeft.Value != 0)
                                {
                                    deltaItem = new IntStatsValue(intRight.Value - intLeft.Value, NormStatusEnum.None, StatsCalculationTypeEnum.Duration);
                                }
                            }
                        }

                        delta.Add(deltaItem);
                    }
                }

                var minmax = new List<IStatsValue>();
                if (ShortReviewPreferences.StatsList_MinMaxBlockVisible && AppFeatures.IsNotRuStore)
                {
                    // Three summary values in fixed order, minimum, median and maximum, are
                    // computed by StatsAreaFacade from the full values list.
                    minmax.Add(StatsAreaFacade.GetMinStatsValue(values));
                    minmax.Add(StatsAreaFacade.GetMedianStatsValue(values));
                    minmax.Add(StatsAreaFacade.GetMaxStatsValue(values));
                }

                result = new StatsTextCellItem(header, values, delta, minmax);
            }
            else
            {
                result = new StatsEmptyCellItem(header);
            }

            return result;
        }

        #endregion
    }
}
