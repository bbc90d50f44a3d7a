/*
 * Drives a screen that exports tracked events to an Excel file for a chosen date range. On
 * appearing, it loads the date range and the previously chosen event statistics from persisted
 * report settings. The user can pick statistics in a multi-selection popup, tap a picked item to
 * remove it, or clear them all. Export saves the current selection and period length back to
 * settings, generates the file on a background thread, then saves it to Downloads or opens the
 * system share sheet. Each selected item carries the remove command, so tapping it removes it from
 * the bound collection.
 */
using BabySleepTracker.Areas.Popups.Common;
using BabySleepTracker.Areas.Popups.Models;
using BabySleepTracker.Data.Infrastructure.Helpers;
using BabySleepTracker.Data.Infrastructure.Settings;
using BabySleepTracker.Data.Models.Child;
using BabySleepTracker.Data.Models.Dto.StatsSettings;
using BabySleepTracker.Data.Repositories.Child;
using BabySleepTracker.Data.Repositories.Events;
using BabySleepTracker.Data.Repositories.Sleeps;
using BabySleepTracker.Data.Repositories.StatsSettings;
using BabySleepTracker.Infrastructure.Controls.Popups;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Interfaces;
using BabySleepTracker.Infrastructure.ViewModels;
using BabySleepTracker.Infrastructure.Navigation;
using BabySleepTracker.Infrastructure.Services.Excel;
using BabySleepTracker.Infrastructure.Services.Excel.Helpers;
using BabySleepTracker.Models;
using BabySleepTracker.Resources;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using BabySleepTracker.Data.Infrastructure.Settings;
using BabySleepTracker.Infrastructure.Settings;
using NodaTime;
using Xamarin.Essentials;

namespace BabySleepTracker.Areas.ExcelExport.Events
{
    public sealed class EventsExportViewModel : ViewModelBase
    {
        /// <summary>
        /// The data sources and the report service are resolved from the dependency container in
        /// the constructor.
        /// </summary>
        private readonly ISleepRepository _sleepDataFacade;
        private readonly IEventListSettingsRepository _eventStatsDataFacade;
        private readonly IEventCategoryRepository _eventCategoryDataFacade;
        private readonly IEventsReportService _eventsReportService;

        /// <summary>
        /// These backing fields are written through SetProperty so the bound view gets change
        /// notifications.
        /// </summary>
        private DateTime _startDate;
        private DateTime _endDate;
        private DateTime _minimumDate;

        public override async Task OnAppearingAsync(IDictionary<string, object> navParameters)
        {
            // Loads on the first appearance and again whenever navigation passes the refresh key.
            // The flag is set before the await, so a second appearance during loading does not
            // start another load.
            if (!IsInitCompleted || navParameters.ContainsKey(NeedRefreshDataKey))
            {
                IsInitCompleted = true;

                ShowAnimation();

                await InitAsync();

                HideAnimation();
            }
        }

        /// <summary>
        /// Unlike the gap and comment options, this value is not persisted. It starts as true for
        /// every new instance.
        /// </summary>
        private bool _wthSleepRelation = true;

        /// <summary>
        /// It starts empty so bindings and the Select calls work before InitAsync replaces it.
        /// </summary>
        private ObservableCollection<ISelectable<int>> _selectedEventStats = new();

        public EventsExportViewModel()
        {
            _sleepDataFacade = DependencyContainer.Current.Resolve<ISleepRepository>();
            _eventStatsDataFacade = DependencyContainer.Current.Resolve<IEventListSettingsRepository>();
            _eventCategoryDataFacade = DependencyContainer.Current.Resolve<IEventCategoryRepository>();
            _eventsReportService = DependencyContainer.Current.Resolve<IEventsReportService>();
        }
        

        public ICommand ExportCommand => CommandHelper.Create(OnExport);
        public ICommand SelectEventsStatsCommand => CommandHelper.Create(OnSelectEventsStats);

        /// <summary>
        /// This command is not bound directly. It is assigned as the TapCommand of each selected
        /// item.
        /// </summary>
        private ICommand RemoveEventStatsCommand => CommandHelper.Create<ISelectable<int>>(OnRemoveEventStats);
        public ICommand ResetEventStatsCommand => CommandHelper.Create(OnResetEventStats);

        private async Task OnExport()
        {
            if (InputTransparent)
            {
                return;
            }

            ShowAnimation();


            // Stores the selection as comma-separated ids, for example "3,7", and the span in
            // days, for example 7 for the 1st to the 8th. The next InitAsync reads both back.
            EventsReportSettings.EventsReportEventStatsIds = string.Join(",", SelectedEventStats.Select(x=> x.Id));
            EventsReportSettings.EventsReportLastPeriodInDays = NodaTimeHelper.GetPeriod(StartDate, EndDate, PeriodUnits.Days).Days; 
            
            // Only the date parts are passed, so any time of day on the chosen dates is dropped.
            var criteria = new EventsReportService.ReportConfig
            {
                FileName = $"{ExcelReportHelper.CreateExcelFileName(InMemoryCache.Child)}_{LocalizedResources.Events}", 
                StartDate = StartDate.Date,
                EndDate = EndDate.Date,
                WithGaps = WithGaps,
                WithComments = WithComments,
                WithSleepRelation = WithSleepRelation,
                EventStatsIds = SelectedEventStats.Select(x=> x.Id).ToArray(),
            };

            // Generating the file on the thread pool keeps the UI thread free. The returned path
            // is used for both saving and sharing.
            var filePath = await Task.Run(() => _eventsReportService.GenerateExcelFile(criteria, AppSettings.SelectedChildId));
            
            await Task.Delay(1000);

            var needCommonShareDialog = true;
            // On Android the user can save straight to Downloads, which skips sharing. Any other
            // answer, including dismissing the sheet, falls through to the share sheet.
            if (DeviceHelper.IsAndroid)
            {
                var confirmSave = await PopupManager.ShowActionSheetAsync(new ContextMenuPopupConfig(LocalizedResources.SaveFile)
                {
                    Items =
                    {
                        new ContextMenuSelectableItem(LocalizedResources.SaveFile_InDownloads, isStaticPopup: false),
                        new ContextMenuSelectableItem(LocalizedResources.SaveFile_Other, isStaticPopup: false),
                    }
                });

                if (confirmSave == LocalizedResources.SaveFile_InDownloads)
                {
                    needCommonShareDialog = false;
                    // The file is read into memory and handed over with its original file name.
                    await FileHelper.SaveFileInDroidAsync(await File.ReadAllBytesAsync(filePath), Path.GetFileName(filePath));
                }
            }

            if (needCommonShareDialog)
            {
                await Share.RequestAsync(new ShareFileRequest(new ShareFile(filePath)));
            }

            HideAnimation();
        }

        /// <summary>
        /// Builds the popup from the enabled settings in their configured Order and pre-checks the
        /// ids that are already selected.
        /// </summary>
        private async Task OnSelectEventsStats()
        {
            var allCategories = await Task.Run(() => _eventCategoryDataFacade.GetOrdered());
            var allSettings = await Task.Run(() => _eventStatsDataFacade.GetAll());

            var selected = SelectedEventStats.Select(x=> x.Id).ToArray();

            var config = new MultiSelectionPopupConfig(LocalizedResources.Event_Type);
            
            foreach (var item in allSettings.OrderBy(x => x.Order).Where(x => x.IsEnabled))
            {
                var category = allCategories.First(x => x.DbId == item.EventCategoryId);

                // The label combines the statistic type with the category text.
                // LoadEventStatsFromSettings builds the same label, so items look the same after a
                // restart.
                var category2 = LocalizationHelper.GetEventStatsLocalization(item.Type, category.Text);
                
                config.Items.Add(new SelectableItem<int>(item.DbId, category2)
                {
                    IsSelected = selected.Contains(item.DbId)
                });
            }

            var result = await PopupManager.ShowPopupAsync<SelectableReadonlyCollection>(new MultiSelectionPopup(config));
            // A dismissed popup or a null result leaves the current selection untouched.
            if (result.IsDismissed || result.Result == null)
            {
                return;
            }

            var newSelected = result.Result.OfType<ISelectable<int>>().ToArray();
            foreach (var item in newSelected)
            {
                // Returned items get the remove command, so tapping one removes it from the list.
                item.TapCommand = RemoveEventStatsCommand;
            }
            
            // The whole collection is replaced rather than edited, so the bound list gets one
            // property change.
            SelectedEventStats = new ObservableCollection<ISelectable<int>>(newSelected);
        }

        private void OnRemoveEventStats(ISelectable<int> item)
        {
            if (item == null)
            {
                return;
            }

            ShowAnimation();
            // Removes the item from the existing collection. The change reaches the view through
            // the collection's own notification.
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

        #region Properties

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

        public DateTime MinimumDate
        {
            get => _minimumDate;
            set => SetProperty(ref _minimumDate, value);
        }

        /// <summary>
        /// This is computed on every read, so it follows the current day.
        /// </summary>
        public DateTime MaximumDate => NodaTimeHelper.Today;

        public bool WithGaps
        {
            // WithGaps and WithComments have no backing field. They read and write the persisted
            // settings directly, so OnPropertyChanged is raised by hand.
            get => EventsReportSettings.EventsReportWithGaps;
            set
            {
                EventsReportSettings.EventsReportWithGaps = value;
                OnPropertyChanged();
            }
        }

        public bool WithComments
        {
            get => EventsReportSettings.EventsReportWithComments;
            set
            {
                EventsReportSettings.EventsReportWithComments = value;
                OnPropertyChanged();
            }
        }

        public bool WithSleepRelation
        {
            get => _wthSleepRelation;
            set => SetProperty(ref _wthSleepRelation, value);
        }

        public ObservableCollection<ISelectable<int>> SelectedEventStats
        {
            get => _selectedEventStats;
            // The private setter means the collection is replaced only by initialization or by the
            // popup.
            private set => SetProperty(ref _selectedEventStats, value);
        }

        #endregion Properties

        
        #region Init

        private async Task InitAsync()
        {
            // Dates load synchronously first. Event statistics follow after their repositories
            // have been queried on background threads.
            LoadDateFromSettings();
            await LoadEventStatsFromSettings();
        }

        private void LoadDateFromSettings()
        {
            var minDate = _sleepDataFacade.GetFirstSleepStartDate();

            DateTime startDate;
            // Compares the days since DateTime.MinValue with the stored period so that AddDays
            // cannot go below the smallest DateTime. For example, with a period of 30 and today
            // June 30, the start is May 31. If the first sleep began June 10, the start is raised
            // to June 10.
            if ((NodaTimeHelper.Today - DateTime.MinValue).TotalDays > EventsReportSettings.EventsReportLastPeriodInDays)
            {
                startDate = NodaTimeHelper.Today.AddDays((EventsReportSettings.EventsReportLastPeriodInDays) * -1);
                if (startDate < minDate)
                {
                    startDate = minDate;
                }
            }
            else
            {
                startDate = NodaTimeHelper.Today;
            }

            StartDate = startDate;
            EndDate = NodaTimeHelper.Today;
            // The earliest selectable date is the start of the first recorded sleep, the same
            // bound used to clamp startDate.
            MinimumDate = minDate;
        }

        private async Task LoadEventStatsFromSettings()
        {
            // RemoveEmptyEntries drops empty pieces, such as the one produced by a doubled or
            // trailing comma.
            var settingsIds = EventsReportSettings.EventsReportEventStatsIds.Split(",", StringSplitOptions.RemoveEmptyEntries);
            var allSettings = await Task.Run(() => _eventStatsDataFacade.GetAll());
            var allCategories = await Task.Run(() => _eventCategoryDataFacade.GetOrdered());

            var selected = new List<ISelectable<int>>();
            foreach (var settingsId in settingsIds.Select(x => int.Parse(x)))
            {
                // Ids whose setting or category no longer exists are skipped, so deleted
                // statistics quietly drop out of the saved selection.
                var setting = allSettings.FirstOrDefault(x => x.DbId == settingsId);
                if (setting == null)
                {
                    continue;
                }

                var eventCategory = allCategories.FirstOrDefault(c => c.DbId == setting.EventCategoryId);
                if (eventCategory == null)
                {
                    continue;
                }
                
                // Restored items get the remove command, just like items picked in the popup.
                selected.Add(new SelectableItem<int>(setting.DbId, LocalizationHelper.GetEventStatsLocalization(setting.Type, eventCategory.Text))
                {
                    TapCommand = RemoveEventStatsCommand
                });
            }

            SelectedEventStats = new ObservableCollection<ISelectable<int>>(selected);
        }

        #endregion Init
    }
}
