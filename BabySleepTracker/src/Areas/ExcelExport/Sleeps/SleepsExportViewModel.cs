/*
 * Builds the spreadsheet export screen from a date range, two lists of chosen statistics and two
 * on/off options, then writes and hands off the file. On first appearance, or when a refresh key
 * is passed, the screen restores the last period and statistic ids from saved settings and turns
 * them into removable chips. Popups replace a chip list, while tapping a chip or a reset command
 * shrinks it. Export first saves the current choices, then picks a report strategy by
 * day-calculation mode and builds the file on a worker thread. On Android the user may save to
 * Downloads instead of the share sheet.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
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
using BabySleepTracker.Infrastructure.Interfaces;
using BabySleepTracker.Infrastructure.Services.Excel.Helpers;
using BabySleepTracker.Infrastructure.Services.Excel.Models;
using BabySleepTracker.Infrastructure.Services.Excel.Strategies;
using BabySleepTracker.Infrastructure.Settings;
using BabySleepTracker.Infrastructure.ViewModels;
using BabySleepTracker.Models;
using BabySleepTracker.Resources;
using NodaTime;
using Xamarin.Essentials;

namespace BabySleepTracker.Areas.ExcelExport.Sleeps
{
    /// <summary>
    /// Keeps the chosen statistic lists in two observable collections, while the two options read
    /// and write persisted settings directly.
    /// </summary>
    public sealed class SleepsExportViewModel : ViewModelBase
    {
        /// <summary>
        /// Supplies the first sleep's start date, which sets the earliest date the pickers allow.
        /// </summary>
        private readonly ISleepRepository _sleepRepository;
        /// <summary>
        /// Source of sleep statistic definitions, each with a database id, a type and a sort order.
        /// </summary>
        private readonly ISleepListSettingsRepository _sleepStatsRepository;
        /// <summary>
        /// Source of event statistic definitions, each linked to an event category by id.
        /// </summary>
        private readonly IEventListSettingsRepository _eventStatsDataFacade;
        /// <summary>
        /// Event categories, whose text is part of each event statistic's label.
        /// </summary>
        private readonly IEventCategoryRepository _eventCategoryDataFacade;

        /// <summary>
        /// Backing fields for the date range, only set through SetProperty so bindings are
        /// notified.
        /// </summary>
        private DateTime _startDate;
        private DateTime _endDate;

        public override async Task OnAppearingAsync(IDictionary<string, object> navParameters)
        {
            // IsInitCompleted is set before the first await, so a second appearance during loading
            // does not start a second load.
            if (!IsInitCompleted || navParameters.ContainsKey(NeedRefreshDataKey))
            {
                IsInitCompleted = true;
                ShowAnimation();
                await InitAsync();
                HideAnimation();
            }
        }

        /// <summary>
        /// Start empty rather than null so bindings and Select calls work before loading finishes.
        /// </summary>
        private ObservableCollection<ISelectable<int>> _selectedSleepStats = new ObservableCollection<ISelectable<int>>();
        private ObservableCollection<ISelectable<int>> _selectedEventStats = new ObservableCollection<ISelectable<int>>();

        /// <summary>
        /// Resolves the repositories once from the shared container; the rest of the class assumes
        /// they are non-null.
        /// </summary>
        public SleepsExportViewModel()
        {
            _sleepRepository = DependencyContainer.Current.Resolve<ISleepRepository>();
            _sleepStatsRepository = DependencyContainer.Current.Resolve<ISleepListSettingsRepository>();
            _eventStatsDataFacade = DependencyContainer.Current.Resolve<IEventListSettingsRepository>();
            _eventCategoryDataFacade = DependencyContainer.Current.Resolve<IEventCategoryRepository>();
        }

        #region Commands

        public ICommand SelectSleepStatsCommand
        {
            get { return CommandHelper.Create(async () => await OnSelectSleepStats()); }
        }

        /// <summary>
        /// Attached to each sleep chip as its TapCommand, so tapping a chip removes it.
        /// </summary>
        private ICommand RemoveSleepStatsCommand
        {
            get { return CommandHelper.Create<ISelectable<int>>(OnRemoveSleepStats); }
        }

        public ICommand ResetSleepStatsCommand
        {
            get { return CommandHelper.Create(OnResetSleepStats); }
        }

        public ICommand SelectEventsStatsCommand
        {
            get { return CommandHelper.Create(async () => await OnSelectEventsStats()); }
        }

        private ICommand RemoveEventStatsCommand
        {
            get { return CommandHelper.Create<ISelectable<int>>(OnRemoveEventStats); }
        }

        public ICommand ResetEventStatsCommand
        {
            get { return CommandHelper.Create(OnResetEventStats); }
        }

        public ICommand ExportCommand
        {
            get { return CommandHelper.Create(async () => await OnExport()); }
        }

        private async Task OnSelectSleepStats()
        {
            // The full list is read on a worker thread, and ids already chosen mark the matching
            // popup items as selected.
            var allSleepStats = await Task.Run(() =>
                _sleepStatsRepository.GetOrdered());

            var preSelectedItems = SelectedSleepStats
                .Select(x => x.Id)
                .ToArray();

            var popupConfig = new MultiSelectionPopupConfig(LocalizedResources.Stats);
            foreach (var item in allSleepStats.OrderBy(x => x.Order))
            {
                var text = LocalizationHelper.GetSleepListStatsLocalization(item.Type);

                popupConfig.Items.Add(new SelectableItem<int>(item.DbId, text)
                {
                    IsSelected = preSelectedItems.Contains(item.DbId)
                });
            }
            var multiSelectionPopupResult = await PopupManager.ShowPopupAsync<SelectableReadonlyCollection>(
                new MultiSelectionPopup(popupConfig));

            // Only a confirmed popup with a result replaces the list; a cancelled popup leaves the
            // current chips as they were.
            if (multiSelectionPopupResult.IsConfirmed && multiSelectionPopupResult.Result != null)
            {
                var selectedItems = multiSelectionPopupResult.Result.OfType<ISelectable<int>>().ToArray();
                foreach (var item in selectedItems)
                {
                    // Popup items come back without a tap action, so each one gets the remove
                    // command before it becomes a chip.
                    item.TapCommand = RemoveSleepStatsCommand;
                }

                // A new collection is assigned instead of being refilled, which raises a change
                // for the whole property.
                SelectedSleepStats = new ObservableCollection<ISelectable<int>>(selectedItems);
            }
        }

        private void OnRemoveSleepStats(ISelectable<int> item)
        {
            if (item == null)
            {
                return;
            }

            // Returns without change while InputTransparent is set.
            if (InputTransparent)
            {
                return;
            }

            ShowAnimation();

            SelectedSleepStats.Remove(item);

            HideAnimation();
        }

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

        private async Task OnSelectEventsStats()
        {
            // Categories are loaded too, because each event statistic's label combines its type
            // with its category text.
            var allCategories = await Task.Run(() => _eventCategoryDataFacade.GetOrdered());
            var allSleepStats = await Task.Run(() => _eventStatsDataFacade.GetAll());

            var preSelectedItems = SelectedEventStats
                .Select(x => x.Id)
                .ToArray();

            var popupConfig = new MultiSelectionPopupConfig(LocalizedResources.Event_Type);
            foreach (var item in allSleepStats.OrderBy(x => x.Order))
            {
                // A statistic whose category id has no match in the category list is skipped.
                var category = allCategories.FirstOrDefault(x => x.DbId == item.EventCategoryId);
                if (category == null)
                {
                    continue;
                }
                var text = LocalizationHelper.GetEventStatsLocalization(item.Type,category.Text);

                popupConfig.Items.Add(new SelectableItem<int>(item.DbId, text)
                {
                    IsSelected = preSelectedItems.Contains(item.DbId)
                });
            }
            var multiSelectionPopupResult = await PopupManager.ShowPopupAsync<SelectableReadonlyCollection>(
                new MultiSelectionPopup(popupConfig));

            // Any result that is not dismissed and not null replaces the event chips.
            if (!multiSelectionPopupResult.IsDismissed && multiSelectionPopupResult.Result != null)
            {
                var selectedItems = multiSelectionPopupResult.Result.OfType<ISelectable<int>>().ToArray();
                foreach (var item in selectedItems)
                {
                    item.TapCommand = RemoveEventStatsCommand;
                }

                SelectedEventStats = new ObservableCollection<ISelectable<int>>(selectedItems);
            }
        }

        private void OnRemoveEventStats(ISelectable<int> item)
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

            SelectedEventStats.Remove(item);

            HideAnimation();
        }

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
        /// Saves the current choices before building the file, so they are kept even if a later
        /// step fails.
        /// </summary>
        private async Task OnExport()
        {
            if (InputTransparent)
            {
                return;
            }

            ShowAnimation();

            try
            {
            // Ids are stored comma-separated, for example chips with ids 3, 5 and 8 give "3,5,8";
            // an empty list stores an empty string.
            SleepReportSettings.LastEventStatsIds = string.Join(",", SelectedEventStats.Select(x => x.Id));
            SleepReportSettings.LastSleepStatsIds = string.Join(",", SelectedSleepStats.Select(x => x.Id));
            // Only the length of the range is kept: a range of 7 days stores 7, and the next visit
            // starts 7 days before today.
            SleepReportSettings.ExcelReportLastPeriodInDays = NodaTimeHelper.GetPeriod(StartDate, EndDate, PeriodUnits.Days).Days;

            // Time parts are dropped, so the report covers whole days from StartDate to EndDate.
            var criteria = new SleepReportConfig
            {
                FileName = ExcelReportHelper.CreateExcelFileName(InMemoryCache.Child),
                StartDate = StartDate.Date,
                EndDate = EndDate.Date,
                WithComments = WithComments,
                SleepStatsIds = SelectedSleepStats.Select(x => x.Id).ToArray(),
                WithSleepIndicators = WithSleepIndicators,
                EventStatsIds = SelectedEventStats.Select(x => x.Id).ToArray()
            };

            // Any day-calculation mode other than AfterNight uses the midnight-to-midnight
            // strategy.
            ISleepReportStrategyBase strategy = AppSettings.DayCalculation != DayCalculation.AfterNight
                ? DependencyContainer.Current.Resolve<SleepReportMidByMidStrategy>()
                : DependencyContainer.Current.Resolve<SleepReportAfterNightStrategy>();

            // The workbook is built off the UI thread, and the strategy returns the path of the
            // written file.
            var pathToExcel = await Task.Run(() =>
                strategy.CreateExcelFile(criteria, InMemoryCache.Child));

            await Task.Delay(1000);

            var needCommonShareDialog = true;
            // Only Android offers Downloads; choosing the other item, or closing the sheet, leaves
            // needCommonShareDialog true, so the share dialog opens.
            if (DeviceHelper.IsAndroid)
            {
                var selectedShareOption = await PopupManager.ShowActionSheetAsync(
                    new ContextMenuPopupConfig(LocalizedResources.SaveFile)
                    {
                        Items =
                        {
                            new ContextMenuSelectableItem(LocalizedResources.SaveFile_InDownloads),
                            new ContextMenuSelectableItem(LocalizedResources.SaveFile_Other)
                        }
                    });
                if (selectedShareOption == LocalizedResources.SaveFile_InDownloads)
                {
                    needCommonShareDialog = false;

                    // The file is read back into memory because FileHelper takes the bytes and the
                    // bare file name, not the path.
                    var fileBytes = await File.ReadAllBytesAsync(pathToExcel);

                    await FileHelper.SaveFileInDroidAsync(fileBytes, Path.GetFileName(pathToExcel));
                }
            }

            if (needCommonShareDialog)
            {
                await Share.RequestAsync(new ShareFileRequest(new ShareFile(pathToExcel)));
            }
            }
            finally
            {
                HideAnimation();
            }
        }

        #endregion

        #region Public Properties

        public DateTime StartDate
        {
            get { return _startDate; }
            set { SetProperty(ref _startDate, value); }
        }

        public DateTime EndDate
        {
            get { return _endDate; }
            set { SetProperty(ref _endDate, value); }
        }

        public DateTime MinimumDate { get; set; }

        /// <summary>
        /// Read anew on every access, so the pickers never allow dates after today.
        /// </summary>
        public DateTime MaximumDate => NodaTimeHelper.Today;

        public ObservableCollection<ISelectable<int>> SelectedSleepStats
        {
            get { return _selectedSleepStats; }
            private set { SetProperty(ref _selectedSleepStats, value); }
        }

        public ObservableCollection<ISelectable<int>> SelectedEventStats
        {
            get { return _selectedEventStats; }
            private set { SetProperty(ref _selectedEventStats, value); }
        }

        /// <summary>
        /// Reads and writes persisted settings directly, so a change is remembered at once, not
        /// only on export.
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

        public bool WithComments
        {
            get => SleepReportSettings.SleepReportWithComments;
            set
            {
                SleepReportSettings.SleepReportWithComments = value;
                OnPropertyChanged(nameof(WithComments));
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Dates load first, then sleep statistics, then event statistics; each step replaces its
        /// own properties.
        /// </summary>
        private async Task InitAsync()
        {
            LoadDateFromSettings();

            await LoadSleepStatsFromSettings();
            await LoadEventStatsFromSettings();
        }

        private void LoadDateFromSettings()
        {
            // The first recorded sleep is the earliest date the start picker allows.
            MinimumDate = _sleepRepository.GetFirstSleepStartDate();

            DateTime startDate;
            // Guards AddDays, which throws if the result would fall before DateTime.MinValue; when
            // the saved period is too long, the start becomes today.
            if (NodaTimeHelper.Today.Subtract(DateTime.MinValue).TotalDays > SleepReportSettings.ExcelReportLastPeriodInDays)
            {
                startDate = NodaTimeHelper.Today.AddDays(SleepReportSettings.ExcelReportLastPeriodInDays * -1);
                // Clamps to the first sleep: with a saved 30-day period and a first sleep 10 days
                // ago, the start is 10 days ago.
                if (startDate < MinimumDate)
                {
                    startDate = MinimumDate;
                }
            }
            else
            {
                startDate = NodaTimeHelper.Today;
            }

            StartDate = startDate;
            // The end always resets to today, whatever range was used last.
            EndDate = NodaTimeHelper.Today;
        }

        private async Task LoadSleepStatsFromSettings()
        {
            // RemoveEmptyEntries makes an empty setting give no ids, so no chips appear.
            var settingsIds = SleepReportSettings.LastSleepStatsIds.Split(",", StringSplitOptions.RemoveEmptyEntries);

            var allSettings = await Task.Run(() =>
                 _sleepStatsRepository.GetOrdered());

            var items = new List<ISelectable<int>>();

            // Distinct removes repeated ids before parsing; int.Parse throws FormatException on an
            // entry that is not a whole number.
            foreach (var settingsId in settingsIds.Distinct().Select(x => int.Parse(x)))
            {
                // Stored ids with no matching statistic, for example after one was deleted, are
                // skipped.
                var setting = allSettings.FirstOrDefault(x => x.DbId == settingsId);
                if (setting != null)
                {
                    items.Add(new SelectableItem<int>(setting.DbId, LocalizationHelper.GetSleepListStatsLocalization(setting.Type))
                    {
                        TapCommand = RemoveSleepStatsCommand
                    });
                }
            }

            SelectedSleepStats = new ObservableCollection<ISelectable<int>>(items);
        }

        private async Task LoadEventStatsFromSettings()
        {
            var settingsIds = SleepReportSettings
                .LastEventStatsIds
                .Split(",", StringSplitOptions.RemoveEmptyEntries);

            // An event statistic becomes a chip only when both it and its category still exist;
            // others are dropped.
            var allSettings = await Task.Run(() => _eventStatsDataFacade.GetAll());
            var allCategories = await Task.Run(() => _eventCategoryDataFacade.GetOrdered());

            var items = new List<ISelectable<int>>();

            foreach (var settingsId in settingsIds.Distinct().Select(x => int.Parse(x)))
            {
                var setting = allSettings.FirstOrDefault(x => x.DbId == settingsId);

                if (setting != null)
                {
                    var category = allCategories.FirstOrDefault(c => c.DbId == setting.EventCategoryId);

                    if (category != null)
                    {
                        items.Add(new SelectableItem<int>(setting.DbId, LocalizationHelper.GetEventStatsLocalization(setting.Type, category.Text))
                        {
                            TapCommand = RemoveEventStatsCommand
                        });
                    }
                }
            }

            SelectedEventStats = new ObservableCollection<ISelectable<int>>(items);
        }

        #endregion
    }
}
