/*
 * Shows per-day sleep and event statistics of the selected child for a date range, one row per
 * statistic with one value per day. The constructor builds a list bound to Items, resolves its
 * repositories and services, subscribes to the app timer and restores the range from the saved
 * period length. The date moves, the top filter choice and the row menu each set IsInProgress,
 * change state and call InitAsync. InitAsync loads each day's sleeps, builds rows from the
 * selected tab's statistic ids or event settings, and replaces Items. The timer tick rebuilds the
 * list once the last load is more than a minute old, and ResetLastUpdate rebuilds it at once.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using BabySleepTracker.Areas.Popups.Models;
using BabySleepTracker.Areas.Stats.Infrastructure;
using BabySleepTracker.Areas.Stats.ViewModels.Items;
using BabySleepTracker.Data.Infrastructure.Helpers;
using BabySleepTracker.Data.Infrastructure.Settings;
using BabySleepTracker.Data.Models.Db.Events;
using BabySleepTracker.Data.Models.Db.StatsSettings;
using BabySleepTracker.Data.Models.Dto.Norms;
using BabySleepTracker.Data.Repositories.Events;
using BabySleepTracker.Data.Repositories.SleepNorms;
using BabySleepTracker.Data.Repositories.StatsSettings;
using BabySleepTracker.Infrastructure;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Factories;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.ViewModels.Items.Base;
using BabySleepTracker.Infrastructure.Services;
using BabySleepTracker.Infrastructure.Settings;
using BabySleepTracker.Infrastructure.Interfaces;
using BabySleepTracker.Models;
using BabySleepTracker.Models.Dto.Sleeps;
using BabySleepTracker.Models.Messages;
using BabySleepTracker.Models.Stats.Base;
using BabySleepTracker.Models.Stats.StatsValues;
using DevExpress.XamarinForms.CollectionView;
using Xamarin.CommunityToolkit.Helpers;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using BabySleepTracker.Resources;
using BabySleepTracker.Data.Models.Dto.StatsSettings;
using EventArgs = System.EventArgs;

namespace BabySleepTracker.Areas.Stats.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SleepStatsControl
    {
        private const int FreeForUpdatesMinutes = 1;

        /// <summary>
        /// Resolved once in the constructor from DependencyContainer; the row builders read sleeps,
        /// norms, events, categories and favorite settings through them.
        /// </summary>
        private readonly ISleepService _sleepService;
        private readonly ISleepNormsRepository _normDataFacade;
        private readonly IEventService _eventService;
        private readonly IEventListSettingsRepository _eventStatsDataFacade;
        private readonly IShortReviewSettingsRepository _shortReviewStatsDataFacade;
        private readonly IEventCategoryRepository _eventCategoryRepository;

        /// <summary>
        /// Reloads at once and marks the list as never loaded; unlike the command handlers it does
        /// not check IsInProgress before starting.
        /// </summary>
        public async void ResetLastUpdate()
        {
            // MinValue means never loaded; InitAsync stores the real time when it finishes.
            _lastUpdate = DateTime.MinValue;

            IsInProgress = true;
            await InitAsync();
            IsInProgress = false;
        }

        /// <summary>
        /// Bounds that CheckDaysCount uses for the step of interval moves; the maximum is also
        /// handed to the toolbar as its MaxInterval.
        /// </summary>
        private readonly int _maximumDaysCount = 13;
        private readonly int _minimumDaysCount = 7;

        /// <summary>
        /// Time of the last finished InitAsync; while it is MinValue the next timer tick always
        /// reloads.
        /// </summary>
        private DateTime _lastUpdate = DateTime.MinValue;

        private ObservableCollection<ISelectable<int>> _topFilters = new();
        private ObservableCollection<CellItemBase> _items = new();

        /// <summary>
        /// Keys are the filter ids tested by the Is...Selected properties and set the order of the
        /// filter bar; Favorites at key 0 is selected first.
        /// </summary>
        private readonly IDictionary<int, string> _sections = new Dictionary<int, string>()
            {
                {0, LocalizedResources.Favorites },
                {1, LocalizedResources.Sleeps },
                {2, LocalizedResources.Wake },
                {3, LocalizedResources.Time },
                {4, LocalizedResources.Events }
            };

        public SleepStatsControl()
        {
            // Must run first: toolbar and cnvCollection come from the XAML, and the date
            // assignments below already reach toolbar through OnPropertyChanged.
            this.InitializeComponent();

            // iOS gets a ScrollView around a StackLayout filled through BindableLayout, other
            // platforms a DXCollectionView; both bind to this control's Items with the same
            // template selector, so replacing Items redraws either one.
            if (DeviceHelper.IsIos)
            {
                var scroll = new ScrollView 
                {
                    Orientation = ScrollOrientation.Vertical,
                    VerticalScrollBarVisibility = ScrollBarVisibility.Never
                };
                
                var layout = new StackLayout 
                {
                    Spacing = 0
                };
                layout.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("Items", BindingMode.Default, null, null, null, this));
                BindableLayout.SetItemTemplateSelector(layout, new ShortReviewTextTemplateSelector());

                scroll.Content = layout;
                cnvCollection.Content = scroll;
            }
            else
            {
                var grid = new DXCollectionView
                {
                    ItemTemplate = new ShortReviewTextTemplateSelector()
                };
                grid.SetBinding(DXCollectionView.ItemsSourceProperty, new Binding("Items", BindingMode.Default, null, null, null, this));

                cnvCollection.Content = grid;
            }

            _sleepService = DependencyContainer.Current.Resolve<ISleepService>();
            _eventStatsDataFacade = DependencyContainer.Current.Resolve<IEventListSettingsRepository>();
            _eventService = DependencyContainer.Current.Resolve<IEventService>();
            _normDataFacade = DependencyContainer.Current.Resolve<ISleepNormsRepository>();
            _shortReviewStatsDataFacade = DependencyContainer.Current.Resolve<IShortReviewSettingsRepository>();
            _eventCategoryRepository = DependencyContainer.Current.Resolve<IEventCategoryRepository>();

            // Nothing in the constructor calls InitAsync, so the first timer tick, seeing
            // _lastUpdate at MinValue, is what first fills the list.
            EventAggregator.Subscribe<AppTimerTickMessage>(this, OnTimerTick);

            InitTopFilters();

            // Each date assignment that changes a value runs OnPropertyChanged, which saves the
            // current span; once EndDate is today the saved length is restored, e.g. a saved 10
            // gives today minus 10 to today and stores 10 again.
            StartDate = NodaTimeHelper.Today.AddDays(-StatsListPreferences.StatsList_LastPeriodInDays);
            EndDate = NodaTimeHelper.Today;

            // Hands the toolbar its commands and limit.
            InitToolbar();
        }

        /// <summary>
        /// Each access builds a new command through CommandHelper; the toolbar and the rows keep
        /// the instance they received.
        /// </summary>
        public ICommand PrevIntervalCommand => CommandHelper.Create(OnPrevInterval);
        private ICommand AcceptStartDateCommand => CommandHelper.Create(OnAcceptStartDate);
        private ICommand AcceptEndDateCommand => CommandHelper.Create(OnAcceptEndDate);
        public ICommand NextIntervalCommand => CommandHelper.Create(OnNextInterval);
        private ICommand SelectTopFilterCommand => CommandHelper.Create<ISelectable<int>>(OnSelectTopFilter);
        private ICommand AddToFavoritesCommand => CommandHelper.Create<ShortReviewCellItemBase>(OnShowCellMenu);
        
        /// <summary>
        /// Moves both ends back by the span clamped to 7..13 days, so the width stays the same: a
        /// 3-day span moves back 7 days and is still 3 days wide, a 20-day span moves back 13.
        /// </summary>
        private async Task OnPrevInterval()
        {
            // IsInProgress works as a reentrancy guard: taps that arrive while a load runs are
            // dropped.
            if (IsInProgress)
                return;

            IsInProgress = true;

            var daysCount = CheckDaysCount();
            StartDate = StartDate.AddDays(-daysCount);
            EndDate = EndDate.AddDays(-daysCount);

            await InitAsync();

            IsInProgress = false;
        }

        /// <summary>
        /// Does nothing when the range already ends today; otherwise both ends move forward by the
        /// clamped span, and if the end passes today the range is pinned to end today and start
        /// daysCount earlier, e.g. a 10-day span ending 4 days ago becomes today minus 10 to today.
        /// </summary>
        private async Task OnNextInterval()
        {
            if (NodaTimeHelper.IsToday(EndDate))
                return;

            if (IsInProgress)
                return;

            IsInProgress = true;

            var daysCount = CheckDaysCount();
            StartDate = StartDate.AddDays(daysCount);
            EndDate = EndDate.AddDays(daysCount);

            if (NodaTimeHelper.IsGreatToday(EndDate))
            {
                EndDate = NodaTimeHelper.Today;
                StartDate = EndDate.AddDays(-daysCount);
            }

            await InitAsync();

            IsInProgress = false;
        }

        /// <summary>
        /// Keeps StartDate and places EndDate daysCount after it, daysCount being the current span
        /// clamped to 7..13; an end beyond today is pulled back to today with the start recomputed.
        /// </summary>
        private async Task OnAcceptStartDate()
        {
            if (IsInProgress)
                return;

            IsInProgress = true;

            var daysCount = CheckDaysCount();
            EndDate = StartDate.AddDays(daysCount);

            if (NodaTimeHelper.IsGreatToday(EndDate))
            {
                EndDate = NodaTimeHelper.Today;
                StartDate = EndDate.AddDays(-daysCount);
            }

            await InitAsync();

            IsInProgress = false;
        }

        /// <summary>
        /// Keeps EndDate and places StartDate the clamped span before it; here EndDate is not
        /// compared with today.
        /// </summary>
        private async Task OnAcceptEndDate()
        {
            if (IsInProgress)
                return;

            IsInProgress = true;

            var daysCount = CheckDaysCount();
            StartDate = EndDate.AddDays(-daysCount);

            await InitAsync();

            IsInProgress = false;
        }
        
        /// <summary>
        /// SetSelection receives the whole filter list, and InitAsync reads the outcome through the
        /// Is...Selected properties, so the selection has to be applied before the reload.
        /// </summary>
        private async Task OnSelectTopFilter(ISelectable<int> item)
        {
            if(item is null)
                return;

            if(IsInProgress)
                return;

            IsInProgress = true;

            item.SetSelection(TopFilters);

            await InitAsync();

            IsInProgress = false;
        }

        /// <summary>
        /// Shows a context menu for a row and acts on the returned label, matched against the
        /// localized texts; the favorites entry offers removing or adding by the row's current
        /// flag, and rows not allowed for the user also get a full-version entry.
        /// </summary>
        private async Task OnShowCellMenu(ShortReviewCellItemBase item)
        {
            if(item is null)
                return;

            if(IsInProgress)
                return;

            IsInProgress = true;

            var config = new ContextMenuPopupConfig(item.Title);
            
            if (item.IsInFavorites)
                config.Items.Add(new ContextMenuSelectableItem(LocalizedResources.Favorites_Remove, true));
            else
                config.Items.Add(new ContextMenuSelectableItem(LocalizedResources.Favorites_Add));

            if (!item.IsAllowedForUser)
                config.SecondaryItems.Add(new ContextMenuSelectableItem(LocalizedResources.Billing_FullVersion));
                
            var result = await PopupManager.ShowContextMenu(config);

            if (result == LocalizedResources.Favorites_Remove)
            {
                // Event rows are stored by category and stat type in the event list settings,
                // other rows by stat type alone in the short review settings; each repository call
                // runs on a worker thread.
                if(item.IsEvents)
                    await Task.Run(() => _eventStatsDataFacade.RemoveFromFavorites(item.EventCategory, item.StatType));
                else
                    await Task.Run(()=> _shortReviewStatsDataFacade.RemoveFromFavorites(item.StatType));

                // The flag is changed in place; only the Favorites tab reloads, since a removed
                // favorite must leave that list while other tabs keep showing the row.
                item.IsInFavorites = false;

                if(IsFavoritesSelected)
                    await InitAsync();
            }
            else if (result == LocalizedResources.Favorites_Add)
            {
                if(item.IsEvents)
                    await Task.Run(() => _eventStatsDataFacade.AddToFavorites(item.EventCategory, item.StatType));
                else
                    await Task.Run(()=> _shortReviewStatsDataFacade.AddToFavorites(item.StatType));

                // No reload is needed when adding: the row is already shown and only its flag
                // changes.
                item.IsInFavorites = true;
            }
            else if(result == LocalizedResources.Billing_FullVersion)
            {
                // The billing page opens only with internet access; without it an error popup is
                // shown.
                if (Connectivity.NetworkAccess != NetworkAccess.Internet)
                    await PopupManager.ShowErrorAsync(LocalizedResources.Error_NoNetwork);
                else
                    await Shell.Current.GoToAsync("BillingPage");
            }
            else if (result == LocalizedResources.Common_ShowAdvertisement && Connectivity.NetworkAccess != NetworkAccess.Internet)
            {
                // Reached when the advertisement label comes back while offline; a result matching
                // none of the labels only resets IsInProgress below.
                await PopupManager.ShowErrorAsync(LocalizedResources.Error_NoNetwork);
            }

            IsInProgress = false;
        }

        public ObservableCollection<ISelectable<int>> TopFilters
        {
            get => _topFilters;
            set
            {
                _topFilters = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Each compares the Id of the first selected filter; with no selection, as with the empty
        /// RuStore filter list, all of them are false.
        /// </summary>
        private bool IsFavoritesSelected => TopFilters.FirstOrDefault(x => x.IsSelected)?.Id == 0;
        private bool IsSleepsSelected => TopFilters.FirstOrDefault(x => x.IsSelected)?.Id == 1;
        private bool IsWakesSelected => TopFilters.FirstOrDefault(x => x.IsSelected)?.Id == 2;
        private bool IsTimeSelected => TopFilters.FirstOrDefault(x => x.IsSelected)?.Id == 3;
        private bool IsEventsSelected => TopFilters.FirstOrDefault(x => x.IsSelected)?.Id == 4;

        /// <summary>
        /// InitAsync replaces the whole collection rather than editing it; the setter's
        /// notification is what makes the list views bound in the constructor pick up new rows.
        /// </summary>
        public ObservableCollection<CellItemBase> Items
        {
            get => _items;
            set
            {
                _items = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The default start is fourteen days before the date of type initialization; the
        /// constructor replaces it from the saved period.
        /// </summary>
        public static readonly BindableProperty StartDateProperty = BindableProperty.Create(
            "StartDate",
            typeof(DateTime),
            typeof(SleepStatsControl),
            NodaTimeHelper.Today.AddDays(-14),
            BindingMode.TwoWay);

        public static readonly BindableProperty EndDateProperty = BindableProperty.Create(
            "EndDate",
            typeof(DateTime),
            typeof(SleepStatsControl),
            NodaTimeHelper.Today,
            BindingMode.TwoWay);

        public DateTime StartDate
        {
            get => (DateTime)GetValue(StartDateProperty);
            set { SetValue(StartDateProperty, value); }
        }

        public DateTime EndDate
        {
            get => (DateTime)GetValue(EndDateProperty);
            set { SetValue(EndDateProperty, value); }
        }

        public static readonly BindableProperty IsParentPageSelectedProperty = BindableProperty.Create(
            "IsParentPageSelected",
            typeof(bool),
            typeof(SleepStatsControl),
            false);

        public bool IsParentPageSelected
        {
            get => (bool)GetValue(IsParentPageSelectedProperty);
            set { SetValue(IsParentPageSelectedProperty, value); }
        }

        private bool _isInProgress;

        /// <summary>
        /// Notifies on change so bound views can reflect a running load; the command handlers and
        /// the timer tick read it as their guard.
        /// </summary>
        public bool IsInProgress
        {
            get => _isInProgress;
            set
            {
                _isInProgress = value;
                OnPropertyChanged();
            }

        }

        /// <summary>
        /// Bindable date setters arrive here with the property name; each change of either date
        /// saves the current span as the preferred period length and shows the forward button only
        /// while EndDate is before today.
        /// </summary>
        protected override void OnPropertyChanged(string propertyName = null)
        {
            if (propertyName == nameof(StartDate) || propertyName == nameof(EndDate))
            {
                // Example: StartDate on the 1st and EndDate on the 8th store 7.
                StatsListPreferences.StatsList_LastPeriodInDays = GetDaysCountBetweenStartAndEnd();
                toolbar.IsRightButtonVisible = NodaTimeHelper.IsLessToday(EndDate);
            }
            
            base.OnPropertyChanged(propertyName);
        }

        /// <summary>
        /// Callers set IsInProgress around this; it loads each day's data, builds rows on worker
        /// threads and swaps Items in one step.
        /// </summary>
        private async Task InitAsync()
        {
            var rawData = await GetRawDataForPeriod(StartDate);

            var rows = new List<ShortReviewCellItemBase>();

            // Outside RuStore the tab decides the rows: Events gives every configured event
            // statistic, Favorites gives favorite short-review statistics followed by favorite
            // event statistics, and the other tabs give their fixed statistic lists.
            if (AppFeatureHelper.IsNotRuStore)
            {
                if (IsEventsSelected)
                {
                    var eventRows = await Task.Run(()=> GetEventCells(rawData, false));

                    rows.AddRange(eventRows);
                }
                else if (IsFavoritesSelected)
                {
                    var settings = await GetSettingsIds();
                    var statRows = await Task.Run(()=> GetTableData(rawData, settings, true));
                    rows.AddRange(statRows);

                    var eventRows = await Task.Run(()=> GetEventCells(rawData, true));
                    rows.AddRange(eventRows);
                }
                else
                {
                    var settings = await GetSettingsIds();
                    var statRows = await Task.Run(()=> GetTableData(rawData, settings, true));
                    rows.AddRange(statRows);
                }

                // Only these rows get the tap command that opens the favorites menu; RuStore rows
                // get none.
                foreach (var item in rows)
                    item.TapCommand = AddToFavoritesCommand;
            }
            else
            {
                // RuStore has no tabs, so GetSettingsIds returns its fixed list.
                var settings = await GetSettingsIds();
                var statRows = await Task.Run(()=> GetTableData(rawData, settings, true));
                rows.AddRange(statRows);
            }
            
            // The rows pass through ShortReviewData and ToList, giving a new list that
            // SetFirstAndLast marks before it is wrapped.
            var cells = new ShortReviewData
                {
                    Rows = rows
                }
                .Rows
                .ToList();

            UiListHelper.SetFirstAndLast(cells);

            Items = new ObservableCollection<CellItemBase>(cells);
            
            // Stored only after Items is replaced, so OnTimerTick counts its minute from the end
            // of the last full load.
            _lastUpdate = NodaTimeHelper.Now;
        }

        /// <summary>
        /// Maps the selected tab to short-review statistic ids in display order: Favorites from the
        /// repository, fixed lists for Sleeps, Wake and Time, and an empty list for Events or no
        /// selection; RuStore always gets its own fixed seven ids.
        /// </summary>
        private async Task<IEnumerable<int>> GetSettingsIds()
        {
            var result = new List<int>();

            if (AppFeatureHelper.IsNotRuStore)
            {
                if (IsFavoritesSelected)
                {
                    var statSettings = await Task.Run(()=> _shortReviewStatsDataFacade.GetAllFavorites());
                    result.AddRange(statSettings.Select(x => x.Type));
                }
                else if (IsSleepsSelected)
                {
                    result.Add((int)ShortReviewStatsTypeEnum.TotalSleepTime);
                    result.Add((int)ShortReviewStatsTypeEnum.TotalSleepTimeByNight);
                    result.Add((int)ShortReviewStatsTypeEnum.TotalSleepTimeByDay);
                    result.Add((int)ShortReviewStatsTypeEnum.NightSleepCountByNight);
                    result.Add((int)ShortReviewStatsTypeEnum.NightSleepAverageTime);
                    result.Add((int)ShortReviewStatsTypeEnum.NightSleepMaxTime);
                    result.Add((int)ShortReviewStatsTypeEnum.DaySleepCount);
                    result.Add((int)ShortReviewStatsTypeEnum.NightSleepAverageCount);
                    result.Add((int)ShortReviewStatsTypeEnum.DaySleepAverageTime);
                    result.Add((int)ShortReviewStatsTypeEnum.SleepWakeCount);
                    result.Add((int)ShortReviewStatsTypeEnum.SleepWakeAverageCount);
                    result.Add((int)ShortReviewStatsTypeEnum.NightWakeCount);
                    result.Add((int)ShortReviewStatsTypeEnum.DayWakeCount);
                }
                else if (IsWakesSelected)
                {
                    result.Add((int)ShortReviewStatsTypeEnum.TotalSleepTime);
                    result.Add((int)ShortReviewStatsTypeEnum.WakeCount);
                    result.Add((int)ShortReviewStatsTypeEnum.WakeAverageCount);
                    result.Add((int)ShortReviewStatsTypeEnum.WakeAverageTime);
                    result.Add((int)ShortReviewStatsTypeEnum.FirstWakeMinTime);
                    result.Add((int)ShortReviewStatsTypeEnum.FirstWakeAverageTime);
                    result.Add((int)ShortReviewStatsTypeEnum.FirstWakeMaxTime);
                    result.Add((int)ShortReviewStatsTypeEnum.LastWakeMinTime);
                    result.Add((int)ShortReviewStatsTypeEnum.LastWakeAverageTime);
                    result.Add((int)ShortReviewStatsTypeEnum.LastWakeMaxTime);
                }
                else if (IsTimeSelected)
                {
                    result.Add((int)ShortReviewStatsTypeEnum.AwakeTime);
                    result.Add((int)ShortReviewStatsTypeEnum.FallAsleepTimeMin);
                    result.Add((int)ShortReviewStatsTypeEnum.FallAsleepTimeAverage);
                    result.Add((int)ShortReviewStatsTypeEnum.FallAsleepTimeMax);
                    result.Add((int)ShortReviewStatsTypeEnum.FallAsleepTimeAfterWakeAverage);
                    result.Add((int)ShortReviewStatsTypeEnum.FallAsleepTimeForFirstSleepByDay);
                    result.Add((int)ShortReviewStatsTypeEnum.FallAsleepTimeAfterLastWakeNight);
                }
            }
            else
            {
                result.Add((int)ShortReviewStatsTypeEnum.TotalSleepTime);
                result.Add((int)ShortReviewStatsTypeEnum.TotalSleepTimeByNight);
                result.Add((int)ShortReviewStatsTypeEnum.TotalSleepTimeByDay);
                result.Add((int)ShortReviewStatsTypeEnum.NightSleepCountByNight);
                result.Add((int)ShortReviewStatsTypeEnum.WakeCount);
                result.Add((int)ShortReviewStatsTypeEnum.WakeAverageCount);
                result.Add((int)ShortReviewStatsTypeEnum.FirstWakeMinTime);
            }

            return result;
        }

        /// <summary>
        /// Builds one row per event statistic setting, favorites only or all, with a dates cell
        /// before each even index, so three settings give dates, row, row, dates, row.
        /// </summary>
        private IEnumerable<ShortReviewCellItemBase> GetEventCells(
            IDictionary<DateTime, SingleDayStatsModel> sleepsWithDate,
            bool onlyFavorites)
        {
            var rows = new List<ShortReviewCellItemBase>();
            
            var top = onlyFavorites
                ? _eventStatsDataFacade.GetFavorites()
                : _eventStatsDataFacade.GetAll();

            // Every setting's EventCategoryId has to be among these categories, since the indexer
            // below has no fallback.
            var allCategories = _eventCategoryRepository.All().ToDictionary(x => x.DbId, y => y);

            for (var i = 0; i < top.Count; i++)
            {
                if (i == 0 || i % 2 == 0)
                {
                    // Needs at least one day, as First and Last throw on an empty sequence; the
                    // cell spans the first and last keys as enumerated.
                    rows.Add(new StatsDatesCellItem(
                        sleepsWithDate
                            .First().Key,
                        sleepsWithDate
                            .Last().Key));
                }

                var item = top[i];
                var statValues = new List<IStats>(sleepsWithDate.Count);

                foreach (var day in sleepsWithDate)
                {
                    // Events are read per day for the currently selected child inside the
                    // per-setting loop, so every day is read once per setting.
                    var events = _eventService.GetEventsList(day.Key, AppSettings.SelectedChildId);
                    var stats = EventsListStatsFactory.GetStatsItem(
                        (EventsStatsPeriodEnum)item.Type,
                        allCategories[item.EventCategoryId],
                        events.OfType<Areas.Events.List.Models.IEvent>()

                        );

                    // Days where the factory returns null are skipped, so a row can hold fewer
                    // values than days.
                    if (stats != null)
                        statValues.Add(stats);
                }

                var header = LocalizationHelper.GetEventStatsLocalization(item.Type, allCategories[item.EventCategoryId].Text);

                var values = statValues.Select(x => x.StatsValue).ToArray();
                // Index numbers the kept values from 0 in day order, after any skipped days.
                for (int j=0; j < values.Length; j++)
                    values[j].Index = j;

                var row = CalculateValuesShortReviewCell(header, values);
                row.IsEvents = true;
                row.StatType = item.Type;
                row.EventCategory = item.EventCategoryId;
                row.IsInFavorites = _eventStatsDataFacade.IsInFavorites(item.EventCategoryId, item.Type);

                rows.Add(row);
            }

            return rows;
        }

        /// <summary>
        /// Outside RuStore creates one filter per section in key order with Favorites selected; in
        /// RuStore the list stays empty, leaving every Is...Selected check false.
        /// </summary>
        private void InitTopFilters()
        {
            var topFilters = new List<SelectableItem<int>>();

            if (AppFeatureHelper.IsNotRuStore)
            {
                foreach (var section in _sections)
                    topFilters.Add(new SelectableItem<int>(section.Key, section.Value){TapCommand = SelectTopFilterCommand});

                topFilters[0].IsSelected = true;
            }

            UiListHelper.SetFirstAndLast(topFilters);

            TopFilters = new ObservableCollection<ISelectable<int>>(topFilters);
        }

        private void InitToolbar()
        {
            // The toolbar gets the 13-day maximum plus the two step commands and the two
            // date-accept commands.
            toolbar.MaxInterval = _maximumDaysCount;
            toolbar.LeftCommand = PrevIntervalCommand;
            toolbar.RightCommand = NextIntervalCommand;

            toolbar.AcceptStartDateCommand = AcceptStartDateCommand;
            toolbar.AcceptEndDateCommand = AcceptEndDateCommand;
        }

        /// <summary>
        /// Builds one entry per day from startDate through EndDate inclusive, keyed by that date
        /// and holding only the sleeps and wakes whose PresentationDate falls on it; the 1st
        /// through the 8th gives 8 entries, and a start after EndDate gives none.
        /// </summary>
        private async Task<IDictionary<DateTime, SingleDayStatsModel>> GetRawDataForPeriod(DateTime startDate)
        {
            var result = new Dictionary<DateTime, SingleDayStatsModel>();

            var date = startDate;
            // The child id is read once before the worker thread starts, so every day uses the
            // same child.
            var childId = AppSettings.SelectedChildId;
            await Task.Run(()=>
            {
                while (date <= EndDate)
                {
                    var sleeps = _sleepService.GetSleepsAndWakesList(date, childId);

                    result.Add(date, new SingleDayStatsModel
                    {
                        SleepAndWakes = sleeps
                            .Where(x => x.PresentationDate.Date == date.Date)
                            .ToArray()
                    });

                    date = date.AddDays(1);
                }
            });

            return result;
        }

        /// <summary>
        /// Builds one row per statistic id in the given order, each holding that statistic's value
        /// for every day that produced one, with a dates cell before each pair of rows when
        /// withDates is set, as in GetEventCells.
        /// </summary>
        private IEnumerable<ShortReviewCellItemBase> GetTableData(
            IDictionary<DateTime, SingleDayStatsModel> sleepsWithDate,
            IEnumerable<int> filterIds,
            bool withDates)
        {
            var rows = new List<ShortReviewCellItemBase>();

            // Norms are used only when the feature exists and is enabled; otherwise norm stays
            // null for every call.
            var withNorms = AppFeatureHelper.WithNorms && NormsSettings.IsNormsEnabled;

            var filters = new List<ShortReviewStatsTypeEnum>();
            filters.AddRange(filterIds.Select(x=> (ShortReviewStatsTypeEnum)x));
            for (var f = 0; f < filters.Count; f++)
            {
                if (withDates)
                {
                    if (f == 0 || f % 2 == 0)
                    {
                        rows.Add(new StatsDatesCellItem(sleepsWithDate.First().Key, sleepsWithDate.Last().Key));
                    }
                }

                var shortFilter = filters[f];

                var statValues = new List<IStats>(7);

                int? currentAge = null;
                SleepNormDto norm = null;
                foreach (var day in sleepsWithDate)
                {
                    var age = AgeHelper.GetAgeInMonth(InMemoryCache.Child.Birthday, day.Key);

                    if (withNorms)
                    {
                        // The norm is fetched again only when the age in months differs from the
                        // previous day's or no norm is held yet, so a range within one age month
                        // needs a single lookup.
                        if (norm == null || currentAge != age)
                            norm = _normDataFacade.GetNormForDate(day.Key, InMemoryCache.Child.Birthday);

                        currentAge = age;    
                    }

                    // The factory is asked for one statistic type at a time; only its first result
                    // is kept, and days with no result are skipped.
                    var stats = ShortReviewStatsFactory.CalculateShortReviewStats(
                        day.Value.SleepAndWakes, 
                        day.Key, 
                        norm, 
                        age, 
                        new ShortReviewStatsTypeEnum[] { shortFilter });

                    if (stats.Any())
                    {
                        var stat = stats.First();
                        statValues.Add(stat);
                    }
                }

                var header = LocalizationHelper.GetShortStatsLocalization(shortFilter);

                var values = statValues.Select(x => x.StatsValue).ToArray();
                for (int i=0; i< values.Length; i++)
                    values[i].Index = i;

                var row = CalculateValuesShortReviewCell(header, values);
                row.StatType = (int)shortFilter;
                row.IsInFavorites = _shortReviewStatsDataFacade.IsInFavorites((int)shortFilter);

                rows.Add(row);
            }

            return rows;
        }

        /// <summary>
        /// Counts whole calendar days and ignores times: the 1st to the 8th gives 7, an end before
        /// the start gives a negative number.
        /// </summary>
        private int GetDaysCountBetweenStartAndEnd() => (EndDate.Date - StartDate.Date).Days;
        
        /// <summary>
        /// Clamps the span to 7..13 as the step of interval moves: 3 gives 7, 10 stays 10, 20 gives
        /// 13.
        /// </summary>
        private int CheckDaysCount()
        {
            var daysCount = GetDaysCountBetweenStartAndEnd();

            if (daysCount < _minimumDaysCount)
            {
                daysCount = _minimumDaysCount;
            }

            if (daysCount > _maximumDaysCount)
            {
                daysCount = _maximumDaysCount;
            }

            return daysCount;
        }

        /// <summary>
        /// Skips while a load runs; otherwise reloads once more than one minute has passed since
        /// _lastUpdate, which at MinValue is always exceeded.
        /// </summary>
        private async void OnTimerTick()
        {
            if (IsInProgress)
                return;

            var minuteFromLastUpdate = (NodaTimeHelper.Now - _lastUpdate).TotalMinutes;
            if (minuteFromLastUpdate > 1)
            {
                IsInProgress = true;
                await InitAsync();
                IsInProgress = false;
            }
        }

        /// <summary>
        /// Returns an empty cell when no value is active; otherwise a text cell with the daily
        /// values, a list of day-to-day changes and a min, median and max list, the last two filled
        /// only when their StatsListPreferences block is visible and outside RuStore.
        /// </summary>
        protected static ShortReviewCellItemBase CalculateValuesShortReviewCell(string header, IReadOnlyList<IStatsValueBase> values)
        {
            if (values.Any(x => x.IsActive))
            {
                var oldMethod = new List<IStatsValueBase>();
                if (StatsListPreferences.StatsList_CompareBlockVisible)
                {
                    if (AppFeatureHelper.IsNotRuStore)
                    {
                        // One entry per neighbouring pair, so values.Count - 1 entries: later
                        // minus earlier when both are active and differ, else a ZeroStatsValue;
                        // int values 5, 7, 7 give +2 then zero.
                        for (var i = 0; i < values.Count - 1; i++)
                        {
                            IStatsValueBase endValue = new ZeroStatsValue();

                            var firstStats = values.ElementAt(i);
                            var lastStats = values.ElementAt(i + 1);

                            if (firstStats.IsActive
                                && lastStats.IsActive)
                            {
                                switch (firstStats)
                                {
                                    case TimeStatsValue firstTimeStats:
                                        {
                                            // The cast expects both values of a pair to share the
                                            // first one's type.
                                            var lastStatsTimeStats = (TimeStatsValue)lastStats;
                                            if (lastStatsTimeStats.Value - firstTimeStats.Value != TimeSpan.Zero)
                                                endValue = new TimeStatsValue(
                                                    lastStatsTimeStats.Value - firstTimeStats.Value,
                                                    NormStatusEnum.None,
                                                    StatsCalculationTypeEnum.Sum);
                                            break;
                                        }
                                    case IntStatsValue firstIntStats:
                                        {
                                            var lastStatsIntStats = (IntStatsValue)lastStats;
                                            if (lastStatsIntStats.Value - firstIntStats.Value != 0)
                                                endValue = new IntStatsValue(
                                                    lastStatsIntStats.Value - firstIntStats.Value,
                                                    NormStatusEnum.None,
                                                    StatsCalculationTypeEnum.Sum);

                                            break;
                                        }
                                }
                            }

                            oldMethod.Add(endValue);
                        }
                    }
                }

                var newMethod = new List<IStatsValueBase>();

                // StatsAreaFacade computes the minimum, median and maximum over all the values of
                // the row.
                if (StatsListPreferences.StatsList_MinMaxBlockVisible && AppFeatureHelper.IsNotRuStore)
                {
                    newMethod.Add(StatsAreaFacade.GetMinStatsValue(values));
                    newMethod.Add(StatsAreaFacade.GetMedianStatsValue(values));
                    newMethod.Add(StatsAreaFacade.GetMaxStatsValue(values));
                }

                return new StatsTextCellItem(header, values, oldMethod, newMethod);
            }
            else
                return new StatsEmptyCellItem(header);
        }
    }
}
