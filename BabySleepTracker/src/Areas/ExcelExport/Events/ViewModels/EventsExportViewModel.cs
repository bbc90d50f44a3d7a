/*
 * Backs a screen that exports a child's events to an Excel file for a chosen date range. On first
 * appearance, or when navigation passes the refresh key, it rebuilds the date range from a saved
 * period length and restores the chosen event statistics from a comma-separated ID list in
 * settings. The user picks statistics in a multi-selection popup, and each chosen item carries a
 * tap command that removes it. Export writes the selection and period back to settings, generates
 * the file off the UI thread, then either saves it to Downloads on Android or opens the system
 * share sheet.
 */
using BabySleepTracker.Areas.Popups.Common;
using BabySleepTracker.Areas.Popups.Models;
using BabySleepTracker.Data.Infrastructure.Helpers;
using BabySleepTracker.Data.Infrastructure.Settings;
using BabySleepTracker.Data.Models.Dto.Events;
using BabySleepTracker.Data.Models.Dto.StatsSettings;
using BabySleepTracker.Data.Repositories.Events;
using BabySleepTracker.Data.Repositories.Sleeps;
using BabySleepTracker.Data.Repositories.StatsSettings;
using BabySleepTracker.Infrastructure.Controls.Popups;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Services.Excel;
using BabySleepTracker.Infrastructure.Services.Excel.Helpers;
using BabySleepTracker.Infrastructure.Settings;
using BabySleepTracker.Resources;
using NodaTime;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Core.Interfaces;
using Xamarin.Core.Models;
using Xamarin.Essentials;
using Xamarin.Forms;
using XamarinForms.Core.Helpers;
using XamarinForms.Core.ViewModels;

namespace BabySleepTracker.Areas.ExcelExport.Events.ViewModels
{
    public sealed class EventsExportViewModel : ViewModelBase
    {
        /// <summary>
        /// These four services are taken from the shared dependency container in the constructor,
        /// not passed in.
        /// </summary>
        private readonly ISleepRepository _sleepDataFacade;
        private readonly IEventListSettingsRepository _eventStatsDataFacade;
        private readonly IEventCategoryRepository _eventCategoryDataFacade;
        private readonly IEventsReportService _eventsReportService;

        private DateTime _startDate;
        private DateTime _endDate;
        private DateTime _minimumDate;

        public override async Task OnAppearingAsync(IDictionary<string, object> navParameters)
        {
            // The flag is set before awaiting, so appearing again while loading does not start a
            // second load unless the refresh key is present.
            if (!IsInitCompleted || navParameters.ContainsKey(NeedRefreshDataKey))
            {
                IsInitCompleted = true;

                ShowAnimation();
                await InitAsync();
                HideAnimation();
            }
        }

        public EventsExportViewModel()
        {
            _sleepDataFacade = DependencyContainer.Current.Resolve<ISleepRepository>();
            _eventStatsDataFacade = DependencyContainer.Current.Resolve<IEventListSettingsRepository>();
            _eventCategoryDataFacade = DependencyContainer.Current.Resolve<IEventCategoryRepository>();
            _eventsReportService = DependencyContainer.Current.Resolve<IEventsReportService>();
        }

        /// <summary>
        /// Each read of these expression-bodied properties builds a new command object through
        /// CommandHelper.Create.
        /// </summary>
        public ICommand ExportCommand => CommandHelper.Create(OnExport);
        public ICommand SelectEventsStatsCommand => CommandHelper.Create(OnSelectEventsStats);
        /// <summary>
        /// Kept private because it is only attached to each selected item as its TapCommand, so
        /// tapping an item removes it.
        /// </summary>
        private ICommand RemoveEventStatsCommand => CommandHelper.Create<ISelectable<int>>(OnRemoveEventStats);
        public ICommand ResetEventStatsCommand => CommandHelper.Create(OnResetEventStats);

        #region Commands

        private async Task OnExport()
        {
            if (InputTransparent)
            {
                return;
            }

            ShowAnimation();

            // The saved ID string and whole-day period are what LoadEventStatsFromSettings and
            // LoadDateFromSettings read on the next init; for example, 1 to 8 March stores 7,
            // later rebuilt as today minus 7 days.
            EventsReportSettings.EventsReportEventStatsIds = string.Join(",", SelectedEventStats.Select(x => x.Id));
            EventsReportSettings.EventsReportLastPeriodInDays = NodaTimeHelper.GetPeriod(
                StartDate,
                EndDate,
                PeriodUnits.Days)
                .Days;

            // Only the Date parts go into the config, so any time of day on the pickers is
            // dropped.
            var criteria = new EventsReportService.ReportConfig()
            {
                FileName = $"{ExcelReportHelper.CreateExcelFileName(InMemoryCache.Child)}_{LocalizedResources.Events}",
                StartDate = StartDate.Date,
                EndDate = EndDate.Date,
                WithGaps = WithGaps,
                WithComments = WithComments,
                WithSleepRelation = WithSleepRelation,
                EventStatsIds = SelectedEventStats.Select(x => x.Id).ToArray()
            };

            // Generation runs on the thread pool so the UI and busy animation stay responsive.
            var filePath = await Task.Run(() => _eventsReportService.GenerateExcelFile(criteria, AppSettings.SelectedChildId));

            await Task.Delay(1000);

            var needCommonShareDialog = true;

            // On Android the choice is matched against the localized Downloads label; only that
            // choice skips the share sheet, while any other result, including dismissal, falls
            // through to it.
            if (DeviceHelper.IsAndroid)
            {
                var result = await PopupManager.ShowContextMenu(new ContextMenuPopupConfig(LocalizedResources.SaveFile)
                {
                    Items =
                    {
                        new ContextMenuSelectableItem(LocalizedResources.SaveFile_InDownloads),
                        new ContextMenuSelectableItem(LocalizedResources.SaveFile_Other)
                    }
                });

                if (result == LocalizedResources.SaveFile_InDownloads)
                {
                    needCommonShareDialog = false;

                    await FileHelper.SaveFileInDroidAsync(filePath);
                }
            }

            if (needCommonShareDialog)
            {
                await Share.RequestAsync(new ShareFileRequest(new ShareFile(filePath)));
            }

            HideAnimation();
        }

        private async Task OnSelectEventsStats()
        {
            var allCategories = await Task.Run(() => _eventCategoryDataFacade.GetOrdered());
            var savedSettings = await Task.Run(() => _eventStatsDataFacade.GetAll());

            var checkedIds = SelectedEventStats.Select(x => x.Id).ToArray();

            var popupConfig = new MultiSelectionPopupConfig(LocalizedResources.Event_Type);

            // Only enabled settings are offered, in their saved Order, with items already in the
            // selection pre-checked; First throws if a setting's category is absent from
            // allCategories.
            foreach (var item in savedSettings.OrderBy(x => x.Order).Where(x => x.IsEnabled))
            {
                var category = allCategories.First(x => x.DbId == item.EventCategoryId);

                var localization = LocalizationHelper.GetEventStatsLocalization(item.Type, category.Text);

                popupConfig.Items.Add(new SelectableItem<int>(item.DbId, localization) { IsSelected = checkedIds.Contains(item.DbId) });
            }

            var result = await PopupManager.ShowPopupAsync<SelectableReadonlyCollection>(new MultiSelectionPopup(popupConfig));

            // Dismissing the popup or getting a null result leaves the current selection as it
            // was; otherwise the whole collection is replaced.
            if (result.IsDismissed == false && result.Result != null)
            {
                var selectedSettings = result.Result.OfType<ISelectable<int>>().ToArray();

                foreach (var item in selectedSettings)
                {
                    // The popup's returned items get the remove command here so they behave like
                    // items restored by LoadEventStatsFromSettings.
                    item.TapCommand = RemoveEventStatsCommand;
                }

                SelectedEventStats = new ObservableCollection<ISelectable<int>>(selectedSettings);
            }
        }

        /// <summary>
        /// Reached through an item's TapCommand; unlike export and reset it does not check
        /// InputTransparent.
        /// </summary>
        private void OnRemoveEventStats(ISelectable<int> item)
        {
            if (item is null)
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

            // Only the on-screen list is cleared; the saved ID string in settings changes only on
            // the next export.
            SelectedEventStats.Clear();

            HideAnimation();
        }

        #endregion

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
        /// Recomputed on every read, so the picker limit moves to the new day if the screen stays
        /// open past midnight.
        /// </summary>
        public DateTime MaximumDate => DateTime.Today;

        /// <summary>
        /// WithGaps and WithComments write straight to persisted settings on every set, while
        /// WithSleepRelation lives only in this instance.
        /// </summary>
        public bool WithGaps
        {
            get => EventsReportSettings.EventsReportWithGaps;
            set
            {
                EventsReportSettings.EventsReportWithGaps = value;
                OnPropertyChanged(nameof(WithGaps));
            }
        }

        public bool WithComments
        {
            get => EventsReportSettings.EventsReportWithComments;
            set
            {
                EventsReportSettings.EventsReportWithComments = value;
                OnPropertyChanged(nameof(WithComments));
            }
        }

        /// <summary>
        /// Starts true on each new instance and is never persisted.
        /// </summary>
        private bool _wthSleepRelation = true;

        public bool WithSleepRelation
        {
            get => _wthSleepRelation;
            set => SetProperty(ref _wthSleepRelation, value);
        }

        /// <summary>
        /// Replaced wholesale by the popup and by loading, which raises a property change, but
        /// changed in place by remove and reset, which rely on the collection's own notifications.
        /// </summary>
        private ObservableCollection<ISelectable<int>> _selectedEventStats = new ObservableCollection<ISelectable<int>>();

        public ObservableCollection<ISelectable<int>> SelectedEventStats
        {
            get => _selectedEventStats;
            private set => SetProperty(ref _selectedEventStats, value);
        }

        #endregion

        #region Private methods

        private async Task InitAsync()
        {
            // Dates are set synchronously first; the statistics lookup then awaits repository
            // reads.
            LoadDateFromSettings();

            await LoadEventStatsFromSettings();
        }

        private void LoadDateFromSettings()
        {
            // The first sleep start becomes both the lower clamp for the start date and the
            // picker's MinimumDate.
            var minDate = _sleepDataFacade.GetFirstSleepStartDate();

            DateTime startDate;

            // This guards AddDays: a saved period longer than the days since DateTime.MinValue
            // would push the date below MinValue and throw ArgumentOutOfRangeException, so such a
            // value falls back to today. Otherwise, with a period of 30, the start is today minus
            // 30 days, raised to the first sleep date if earlier.
            if ((DateTime.Today - DateTime.MinValue).TotalDays > EventsReportSettings.EventsReportLastPeriodInDays)
            {
                startDate = DateTime.Today.AddDays(EventsReportSettings.EventsReportLastPeriodInDays * -1);

                if (startDate < minDate)
                {
                    startDate = minDate;
                }
            }
            else
            {
                startDate = DateTime.Today;
            }

            StartDate = startDate;
            EndDate = DateTime.Today;
            MinimumDate = minDate;
        }

        private async Task LoadEventStatsFromSettings()
        {
            // An empty setting gives no IDs because empty entries are removed; int.Parse throws on
            // any non-numeric entry.
            var settingsIds = EventsReportSettings.EventsReportEventStatsIds.Split(",", StringSplitOptions.RemoveEmptyEntries);

            var allSettings = await Task.Run(() => _eventStatsDataFacade.GetAll());
            var allCategories = await Task.Run(() => _eventCategoryDataFacade.GetOrdered());

            var savedSettings = new List<ISelectable<int>>();

            // IDs are restored in stored order and any whose setting or category no longer exists
            // is skipped, so "5,2,9" with setting 2 deleted yields items 5 and 9. Unlike the
            // popup, disabled settings are still restored here.
            foreach (var settingsId in settingsIds.Select(x => int.Parse(x)))
            {
                var setting = allSettings.FirstOrDefault(x => x.DbId == settingsId);

                if (setting != null)
                {
                    var category = allCategories.FirstOrDefault(c => c.DbId == setting.EventCategoryId);

                    if (category != null)
                    {
                        savedSettings.Add(new SelectableItem<int>(setting.DbId, LocalizationHelper.GetEventStatsLocalization(setting.Type, category.Text)) { TapCommand = RemoveEventStatsCommand });
                    }
                }
            }

            SelectedEventStats = new ObservableCollection<ISelectable<int>>(savedSettings);
        }

        #endregion
    }
}
