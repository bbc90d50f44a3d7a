/*
 * Drives a screen that exports sleep data to an Excel file: the user picks a date range, sleep
 * stats and event stats, and can toggle comments and sleep indicators. On first appearance, or
 * when a refresh key is passed, it restores the last range and stat selections from
 * SleepReportSettings, loading repositories on background threads. The pick commands rebuild each
 * selection through a multi-selection popup, and every selected item carries a remove command for
 * its own tap. Export saves the current choices back to settings, builds the file with a strategy
 * chosen by AppSettings.DayCalculation, then saves or shares it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using BabySleepTracker.Areas.Popups.Common;
using BabySleepTracker.Areas.Popups.Models;
using BabySleepTracker.Data.Infrastructure.Helpers;
using BabySleepTracker.Data.Infrastructure.Settings;
using BabySleepTracker.Data.Repositories.Events;
using BabySleepTracker.Data.Repositories.Sleeps;
using BabySleepTracker.Data.Repositories.StatsSettings;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Services.Excel.Helpers;
using BabySleepTracker.Infrastructure.Services.Excel.Models;
using BabySleepTracker.Infrastructure.Services.Excel.Strategies;
using BabySleepTracker.Infrastructure.Settings;
using BabySleepTracker.Resources;
using Xamarin.Core.Interfaces;
using Xamarin.Core.Models;
using XamarinForms.Core.Helpers;
using XamarinForms.Core.ViewModels;

namespace BabySleepTracker.Areas.ExcelExport.Sleeps.ViewModels
{
    public sealed class SleepsExportViewModel : ViewModelBase
    {
        /// <summary>
        /// Repositories are resolved once in the constructor and read on worker threads through
        /// Task.Run.
        /// </summary>
        private readonly ISleepRepository _sleepRepository;
        private readonly ISleepListSettingsRepository _sleepStatsRepository;
        private readonly IEventListSettingsRepository _eventStatsDataFacade;
        private readonly IEventCategoryRepository _eventCategoryDataFacade;

        private DateTime _startDate;
        private DateTime _endDate;

        /// <summary>
        /// IsInitCompleted is set before the first await, so a second appearance while loading is
        /// still running does not start another InitAsync; later appearances reload only when
        /// navParameters carries NeedRefreshDataKey.
        /// </summary>
        public override async Task OnAppearingAsync(IDictionary<string, object> navParameters)
        {
            if (!IsInitCompleted || navParameters.ContainsKey(NeedRefreshDataKey))
            {
                IsInitCompleted = true;

                ShowAnimation();
                await InitAsync();
                HideAnimation();
            }
        }

        /// <summary>
        /// Both selections are swapped for new collections rather than rebuilt in place when a
        /// popup is confirmed or settings load, and the private setters raise property change so
        /// bindings pick up the new instance.
        /// </summary>
        private ObservableCollection<ISelectable<int>> _selectedSleepStats = new();
        private ObservableCollection<ISelectable<int>> _selectedEventStats = new();

        /// <summary>
        /// Dependencies come from DependencyContainer.Current, so these interfaces must be
        /// registered before the view model is constructed.
        /// </summary>
        public SleepsExportViewModel()
        {
            _sleepRepository = DependencyContainer.Current.Resolve<ISleepRepository>();

            _sleepStatsRepository = DependencyContainer.Current.Resolve<ISleepListSettingsRepository>();
            _eventStatsDataFacade = DependencyContainer.Current.Resolve<IEventListSettingsRepository>();
            _eventCategoryDataFacade = DependencyContainer.Current.Resolve<IEventCategoryRepository>();
        }

        /// <summary>
        /// Each of these properties builds a new command through CommandHelper.Create on every
        /// read.
        /// </summary>
        public ICommand SelectSleepStatsCommand => CommandHelper.Create(OnSelectSleepStats);
        /// <summary>
        /// The remove commands are private because they are attached to each selected item as its
        /// TapCommand rather than bound from the view.
        /// </summary>
        private ICommand RemoveSleepStatsCommand => CommandHelper.Create<ISelectable<int>?>(OnRemoveSleepStats);
        public ICommand ResetSleepStatsCommand => CommandHelper.Create(OnResetSleepStats);

        public ICommand SelectEventsStatsCommand => CommandHelper.Create(OnSelectEventsStats);
        private ICommand RemoveEventStatsCommand => CommandHelper.Create<ISelectable<int>?>(OnRemoveEventStats);
        public ICommand ResetEventStatsCommand => CommandHelper.Create(OnResetEventStats);

        public ICommand ExportCommand => CommandHelper.Create(OnExport);

        /// <summary>
        /// Lists every sleep stat in Order, preselecting those whose DbId is already selected. A
        /// confirmed popup replaces the selection, while a cancelled or empty result leaves it as
        /// it was.
        /// </summary>
        private async Task OnSelectSleepStats()
        {
            var allStats = await Task.Run(() => _sleepStatsRepository.GetOrdered());
            var selectedStatIds = SelectedSleepStats.Select(x => x.Id).ToArray();

            var config = new MultiSelectionPopupConfig(LocalizedResources.Stats);

            foreach (var item in allStats.OrderBy(x => x.Order))
            {
                var text = LocalizationHelper.GetSleepListStatsLocalization(item.Type);

                config.Items.Add(new SelectableItem<int>(item.DbId, text, false)
                    { IsSelected = selectedStatIds.Contains(item.DbId) });
            }

            var result = await PopupManager.ShowPopupAsync<SelectableReadonlyCollection>(new MultiSelectionPopup(config));

            if (result is { IsConfirmed: true, Result: not null })
            {
                // OfType drops any result entries that are not ISelectable<int>, and each kept
                // item gets the remove command so tapping it takes it out of the list.
                var selectedItems = result.Result.OfType<ISelectable<int>>().ToArray();

                foreach (var item in selectedItems)
                {
                    item.TapCommand = RemoveSleepStatsCommand;
                }

                SelectedSleepStats = new ObservableCollection<ISelectable<int>>(selectedItems);
            }
        }

        /// <summary>
        /// A null item or a set InputTransparent flag makes the tap do nothing. Otherwise the item
        /// is removed between ShowAnimation and HideAnimation.
        /// </summary>
        private void OnRemoveSleepStats(ISelectable<int>? item)
        {
            if (item == null)
            {
                return;
            }

            if (InputTransparent)
            {
                return;
            }

            ShowAnimation();

            SelectedSleepStats.Remove(item);

            HideAnimation();
        }

        /// <summary>
        /// Clears all selected sleep stats unless InputTransparent is set.
        /// </summary>
        private void OnResetSleepStats()
        {
            if (InputTransparent)
            {
                return;
            }

            ShowAnimation();

            SelectedSleepStats.Clear();

            HideAnimation();
        }

        /// <summary>
        /// Event stat labels combine the stat type with its category text. First throws if a stat's
        /// EventCategoryId matches no loaded category. The loader below skips such stats instead.
        /// </summary>
        private async Task OnSelectEventsStats()
        {
            var allCategories = await Task.Run(() => _eventCategoryDataFacade.GetOrdered());
            var allStats = await Task.Run(() => _eventStatsDataFacade.GetAll());
            var selectedStatIds = SelectedEventStats.Select(x => x.Id).ToArray();

            var config = new MultiSelectionPopupConfig(LocalizedResources.Event_Type);

            foreach (var item in allStats.OrderBy(x => x.Order))
            {
                var parentCategory = allCategories.First(x => x.DbId == item.EventCategoryId);
                var text = LocalizationHelper.GetEventStatsLocalization(item.Type, parentCategory.Text);

                config.Items.Add(new SelectableItem<int>(item.DbId, text, false)
                    { IsSelected = selectedStatIds.Contains(item.DbId) });
            }

            var result = await PopupManager.ShowPopupAsync<SelectableReadonlyCollection>(new MultiSelectionPopup(config));

            if (result is { IsConfirmed: true, Result: not null })
            {
                var selectedItems = result.Result.OfType<ISelectable<int>>().ToArray();

                foreach (var item in selectedItems)
                {
                    item.TapCommand = RemoveEventStatsCommand;
                }

                SelectedEventStats = new ObservableCollection<ISelectable<int>>(selectedItems);
            }
        }

        /// <summary>
        /// Removes one event stat from the selection; a null item is ignored.
        /// </summary>
        private void OnRemoveEventStats(ISelectable<int>? item)
        {
            if (item == null)
            {
                return;
            }

            ShowAnimation();

            SelectedEventStats.Remove(item);

            HideAnimation();
        }

        /// <summary>
        /// Clears all selected event stats unless InputTransparent is set.
        /// </summary>
        private void OnResetEventStats()
        {
            if (InputTransparent)
            {
                return;
            }

            ShowAnimation();

            SelectedEventStats.Clear();

            HideAnimation();
        }

        /// <summary>
        /// Does nothing while InputTransparent is set. Otherwise it shows the animation, hides it
        /// again only after the save or share step, and persists the current choices before
        /// building the report.
        /// </summary>
        private async Task OnExport()
        {
            if (InputTransparent)
            {
                return;
            }

            ShowAnimation();

            //last state
            SleepReportSettings.LastEventStatsIds = string.Join(",", SelectedEventStats.Select(x => x.Id));
            SleepReportSettings.LastSleepStatsIds = string.Join(",", SelectedSleepStats.Select(x => x.Id));
            // The stored day count is what LoadDateFromSettings subtracts from today next time, so
            // the range restored is relative to the current day, not the old start date.
            SleepReportSettings.ExcelReportLastPeriodInDays = NodaTimeHelper.GetPeriod(StartDate, EndDate, NodaTime.PeriodUnits.Days).Days;

            var criteria = new SleepReportConfig()
            {
                FileName = ExcelReportHelper.CreateExcelFileName(InMemoryCache.Child),
                StartDate = StartDate.Date,
                EndDate = EndDate.Date,
                WithComments = WithComments,
                SleepStatsIds = SelectedSleepStats.Select(x => x.Id).ToArray(),
                WithSleepIndicators = WithSleepIndicators,
                EventStatsIds = SelectedEventStats.Select(x => x.Id).ToArray(),
            };

            // MidByMid selects SleepReportMidByMidStrategy; any other DayCalculation value selects
            // SleepReportAfterNightStrategy. Both are used through ISleepReportStrategyBase.
            var strategy = AppSettings.DayCalculation == DayCalculation.MidByMid
                ? DependencyContainer.Current.Resolve<SleepReportMidByMidStrategy>() as ISleepReportStrategyBase
                : DependencyContainer.Current.Resolve<SleepReportAfterNightStrategy>() as ISleepReportStrategyBase;

            // The Excel file is written on a worker thread, and the returned path is what is later
            // saved or shared.
            var pathToExcel = await Task.Run(() => strategy.CreateExcelFile(criteria, InMemoryCache.Child));

            // Waits a fixed one second after the file is created before offering it.
            await Task.Delay(1000);

            // Starts true so every platform gets the share sheet unless the Android branch below
            // handles the file itself.
            var needCommonShareDialog = true;

            //for Android may exist variant save file in Download folder of Droid device. You can't share every where
            if (DeviceHelper.IsAndroid)
            {
                var config = new ContextMenuPopupConfig(LocalizedResources.SaveFile);

                config.Items.Add(new ContextMenuSelectableItem(LocalizedResources.SaveFile_InDownloads, false));
                config.Items.Add(new ContextMenuSelectableItem(LocalizedResources.SaveFile_Other, false));

                // The chosen option is matched by its localized text. Only the Downloads entry
                // saves to the device folder, and any other result falls through to the share
                // sheet.
                var actionResult = await PopupManager.ShowContextMenu(config);
                
                if (actionResult == LocalizedResources.SaveFile_InDownloads)
                {
                    needCommonShareDialog = false;

                    await FileHelper.SaveFileInDroidAsync(pathToExcel);
                }
            }

            if (needCommonShareDialog)
            {
                // Hands the file path to the system share sheet from Xamarin.Essentials.
                await Xamarin.Essentials.Share.RequestAsync(new Xamarin.Essentials.ShareFileRequest(new Xamarin.Essentials.ShareFile(pathToExcel)));
            }

            HideAnimation();
        }

        /// <summary>
        /// Both dates raise change notification through SetProperty; they are set from settings on
        /// init and read by Export.
        /// </summary>
        public DateTime StartDate
        {
            get => _startDate;
            set => SetProperty(ref _startDate, value);
        }

        public DateTime EndDate
        {
            get => _endDate;
            set => SetProperty(ref _endDate, value);
        }

        /// <summary>
        /// MinimumDate is a plain auto-property without notification, and LoadDateFromSettings sets
        /// it to the first sleep's start date.
        /// </summary>
        public DateTime MinimumDate { get; set; }

        /// <summary>
        /// Recomputed on each read, so the upper bound follows the current day.
        /// </summary>
        public DateTime MaximumDate => DateTime.Today;

        public ObservableCollection<ISelectable<int>> SelectedSleepStats
        {
            get => _selectedSleepStats;
            private set => SetProperty(ref _selectedSleepStats, value);
        }

        public ObservableCollection<ISelectable<int>> SelectedEventStats
        {
            get => _selectedEventStats;
            private set => SetProperty(ref _selectedEventStats, value);
        }

        /// <summary>
        /// Reads and writes the persisted setting directly, so the toggle keeps its value across
        /// sessions. Change notification is raised by hand because there is no backing field.
        /// </summary>
        public bool WithSleepIndicators
        {
            get => SleepReportSettings.WithSleepIndicators;
            set
            {
                SleepReportSettings.WithSleepIndicators = value;

                OnPropertyChanged(nameof(WithSleepIndicators));
            }
        }

        /// <summary>
        /// Like WithSleepIndicators, this toggle is stored straight in SleepReportSettings.
        /// </summary>
        public bool WithComments
        {
            get => SleepReportSettings.SleepReportWithComments;
            set
            {
                SleepReportSettings.SleepReportWithComments = value;

                OnPropertyChanged(nameof(WithComments));
            }
        }

        #region private

        /// <summary>
        /// Loads the dates first, then sleep stats, then event stats, one after another.
        /// </summary>
        private async Task InitAsync()
        {
            LoadDateFromSettings();
            await LoadSleepStatsFromSettings();
            await LoadEventStatsFromSettings();
        }

        private void LoadDateFromSettings()
        {
            MinimumDate = _sleepRepository.GetFirstSleepStartDate();

            DateTime startDate;

            // The check keeps AddDays from going below DateTime.MinValue, which would throw. With
            // a stored period of 30, start is today minus 30 days, raised to MinimumDate if the
            // first recorded sleep is later.
            if ((DateTime.Today - DateTime.MinValue).TotalDays > SleepReportSettings.ExcelReportLastPeriodInDays)
            {
                startDate = DateTime.Today.AddDays(SleepReportSettings.ExcelReportLastPeriodInDays * -1);

                if (startDate < MinimumDate)
                {
                    startDate = MinimumDate;
                }
            }
            else
            {
                startDate = DateTime.Today;
            }

            StartDate = startDate;
            // The end date is always reset to today, whatever range was exported last.
            EndDate = DateTime.Today;
        }

        private async Task LoadSleepStatsFromSettings()
        {
            // RemoveEmptyEntries turns an empty stored string into no ids. Distinct works on the
            // raw strings and int.Parse throws on any non-numeric entry. "3,3,7" yields ids 3 and
            // 7.
            var settingsIds = SleepReportSettings.LastSleepStatsIds.Split(",", StringSplitOptions.RemoveEmptyEntries);

            var allSettings = await Task.Run(() => _sleepStatsRepository.GetOrdered());
            var selectedItems = new List<ISelectable<int>>();

            foreach (var settingsId in settingsIds.Distinct().Select(x => int.Parse(x)))
            {
                // Ids whose stat no longer exists in the repository are dropped silently, and the
                // rest keep their stored order.
                var config = allSettings.FirstOrDefault(x => x.DbId == settingsId);

                if (config != null)
                {
                    // Restored items get the same remove command as items picked through the
                    // popup.
                    selectedItems.Add(new SelectableItem<int>(config.DbId, LocalizationHelper.GetSleepListStatsLocalization(config.Type), false)
                        { TapCommand = RemoveSleepStatsCommand });
                }
            }

            SelectedSleepStats = new ObservableCollection<ISelectable<int>>(selectedItems);
        }

        private async Task LoadEventStatsFromSettings()
        {
            // Same parsing as the sleep stats: comma split, empties removed, duplicates dropped
            // and int.Parse on each id.
            var settingsIds = SleepReportSettings.LastEventStatsIds.Split(",", StringSplitOptions.RemoveEmptyEntries);

            var allSettings = await Task.Run(() => _eventStatsDataFacade.GetAll());
            var categories = await Task.Run(() => _eventCategoryDataFacade.GetOrdered());
            var selectedItems = new List<ISelectable<int>>();

            foreach (var settingsId in settingsIds.Distinct().Select(x => int.Parse(x)))
            {
                var setting = allSettings.FirstOrDefault(x => x.DbId == settingsId);

                if (setting != null)
                {
                    // Unlike the popup path, a stat whose category is missing is skipped here
                    // rather than throwing.
                    var category = categories.FirstOrDefault(c => c.DbId == setting.EventCategoryId);

                    if (category != null)
                    {
                        selectedItems.Add(new SelectableItem<int>(setting.DbId, LocalizationHelper.GetEventStatsLocalization(setting.Type, category.Text), false)
                            { TapCommand = RemoveEventStatsCommand });
                    }
                }
            }

            SelectedEventStats = new ObservableCollection<ISelectable<int>>(selectedItems);
        }

        #endregion
    }
}
