/*
 * Builds the screen that exports a child's events to an Excel file, letting the user pick a
 * day-calculation mode, a date range, gap and comment options, and the event statistics to
 * include. OnAppearingAsync runs InitAsync, which restores the mode, the range and the statistics
 * selection from preferences. OnExport saves the selection and the range length back to
 * preferences, picks a report strategy that builds the workbook request, sends it to the reporting
 * API, writes the returned bytes under the cache directory and opens the share sheet. The
 * InputTransparent flag is shared by the command handlers and makes each of them return early
 * while a popup is open.
 */
using BabySleepTracker.Features.Events.EventExcelExport.Infrastructure;
using BabySleepTracker.Features.Events.Infrastructure;
using BabySleepTracker.Features.Popups.Common;
using BabySleepTracker.Features.Popups.Models;
using BabySleepTracker.Infrastructure;
using BabySleepTracker.Infrastructure.Const;
using BabySleepTracker.Infrastructure.Controls.Popups;
using BabySleepTracker.Infrastructure.Data.Repositories.Children;
using BabySleepTracker.Infrastructure.Data.Repositories.Events;
using BabySleepTracker.Infrastructure.Data.Repositories.Sleeps;
using BabySleepTracker.Infrastructure.Data.Repositories.StatsSettings;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Interfaces;
using BabySleepTracker.Infrastructure.Preferences;
using BabySleepTracker.Infrastructure.Rest.Services;
using BabySleepTracker.Infrastructure.ViewModels;
using BabySleepTracker.Models.Common;
using BabySleepTracker.Models.Enums;
using BabySleepTracker.Resources;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows.Input;
using AgeHelper = BabySleepTracker.Infrastructure.Helpers.AgeHelper;
using System.IO;
using Xamarin.Essentials;
using BabySleepTracker.Infrastructure.Services.Excel.Models;
using System.Collections.Generic;
using BabySleepTracker.Models.Dto.Events;
using BabySleepTracker.Models.Rest.Excel.Request;
using System;
using NodaTime;

namespace BabySleepTracker.Features.Events.EventExcelExport
{
    public sealed class EventExcelExportViewModel : ViewModelBase
    {
        #region Private fields

        /// <summary>
        /// Both repositories are resolved from the container when the view model is constructed,
        /// not injected.
        /// </summary>
        private readonly ISleepRepository _sleepRepository = DependencyContainer.Current.Resolve<ISleepRepository>();
        private readonly IEventStatsRepository _eventStatsRepository = DependencyContainer.Current.Resolve<IEventStatsRepository>();

        private EventDayCalculationEnum _selectedDayCalculation;
        private DateTime _startDate;
        private DateTime _endDate;
        private DateTime _minimumDate;
        private ObservableCollection<ISelectable<int>> _selectedEventStats = new ObservableCollection<ISelectable<int>>();

        #endregion


        #region Life cycle

        /// <summary>
        /// Init runs on the first appearance, or again when the navigation parameters carry
        /// NeedRefreshDataKey.
        /// </summary>
        public override async Task OnAppearingAsync(IDictionary<string, object> navParameters)
        {
            if (!IsInitCompleted || navParameters.ContainsKey(NeedRefreshDataKey))
            {
                // The flag is set before the await, so an appearance that arrives while init is
                // still running does not start init a second time.
                IsInitCompleted = true;

                ShowAnimation();
                await InitAsync();
                HideAnimation();
            }
        }

        #endregion


        #region Commands

        public ICommand SelectDayCalculationCommand =>
            CommandHelper.Create(OnSelectDayCalculation);

        public ICommand ExportCommand =>
            CommandHelper.Create(OnExport);

        public ICommand SelectEventsStatsCommand =>
            CommandHelper.Create(OnSelectEventsStats);

        /// <summary>
        /// This command is private because it is never bound by the view directly. It is attached
        /// as the TapCommand of each selected statistics item, so tapping an item removes it.
        /// </summary>
        private ICommand RemoveEventStatsCommand =>
            CommandHelper.Create<ISelectable<int>>(OnRemoveEventStats);

        public ICommand ResetEventStatsCommand =>
            CommandHelper.Create(OnResetEventStats);

        /// <summary>
        /// Lists every EventDayCalculationEnum value in a single-choice popup, with the current
        /// mode pre-selected. The mode changes only when the popup is confirmed.
        /// </summary>
        private async Task OnSelectDayCalculation()
        {
            if (InputTransparent)
            {
                return;
            }

            // This blocks the other commands until the popup closes.
            InputTransparent = true;

            var popupConfig = new SingleSelectionPopupConfig(LocalizedResources.DayCalculation);
            foreach (EventDayCalculationEnum state in Enum.GetValues(typeof(EventDayCalculationEnum)))
            {
                var isCurrentTemplate = SelectedDayCalculation == state;
                var stateName = L10nHelper.GetEventDayCalculationLocalization(state);

                popupConfig.Items.Add(new SelectableItem<EventDayCalculationEnum>(state, stateName, isCurrentTemplate));
            }

            var popupResult = await PopupManager.ShowPopupAsync<ISelectable>(new SingleSelectionPopup(popupConfig));
            if (popupResult.IsConfirmed)
            {
                var selectedItemId = ((ISelectable<EventDayCalculationEnum>)popupResult.Result).Id;
                SelectedDayCalculation = selectedItemId;
            }

            InputTransparent = false;
        }

        /// <summary>
        /// The report is built from the current screen state. The selected statistics ids and the
        /// range length are written to preferences at this point, so a later visit restores them.
        /// </summary>
        private async Task OnExport()
        {
            if (InputTransparent)
            {
                return;
            }

            ShowAnimation();

            EventExcelReportPreferences.EventsReportEventStatsIds = string.Join(",", SelectedEventStats.Select(x => x.Id));

            // The range length is stored in days, for example 1 March to 8 March gives 7.
            // LoadDateFromSettings later counts that many days back from today.
            var daysDiff = NodaTimeHelper.GetPeriod(StartDate, EndDate, PeriodUnits.Days).Days;
            EventExcelReportPreferences.EventsReportLastPeriodInDays = daysDiff;

            // FileName is a random name in the temp folder. The strategy uses it as the workbook
            // name, while the file shared with the user is saved under pathToSave instead.
            var reportConfig = new ExcelReportConfig
            {
                FileName = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()) + "." + OtherConstant.ExcelExtension,
                StartDate = StartDate.Date,
                EndDate = EndDate.Date,
                WithGaps = WithGaps,
                WithComments = WithComments
            };
            reportConfig.EventStatsIds.AddRange(SelectedEventStats.Select(x => x.Id));

            var age = AgeHelper.GetAgeStringInYearsMonthDays(ChildrenRepository.Cache.Birthday, NodaTimeHelper.Today, " ");
            // The spaces in the age string become underscores, so the saved file name contains
            // none.
            var fileName = $"{ChildrenRepository.Cache.Name}_{age.Replace(" ", "_")}_{LocalizedResources.Events.ToLower()}.{OtherConstant.ExcelExtension}";
            var pathToSave = Path.Combine(FileSystem.CacheDirectory, fileName);

            // SimilarSleeps selects the similar-sleeps strategy. Every other mode falls back to
            // the midnight strategy.
            IEventReportStrategy strategy = SelectedDayCalculation == EventDayCalculationEnum.SimilarSleeps
                ? DependencyContainer.Current.Resolve<EventReportSimilarStrategy>()
                : DependencyContainer.Current.Resolve<EventReportMidnightStrategy>();

            try
            {
                // The request is built on a background thread because the strategy reads events
                // for every day in the range.
                var request = await Task.Run(() => strategy.GetRequest(reportConfig, ChildrenRepository.Cache.SyncId));
                var response = await ExcelReportingApi.Current.GenerateReport(request);
                // A failed call or empty content shows the generic error. In both branches, and
                // when an exception is thrown, the animation is then hidden.
                if (response.IsSuccess && response.Content != null)
                {
                    var bytes = await response.Content.ReadAsByteArrayAsync();
                    await File.WriteAllBytesAsync(pathToSave, bytes);
                    await ShareHelper.ShareFileAsync(pathToSave);
                }
                else
                {
                    await PopupManager.ShowErrorAsync(LocalizedResources.Error_Common);
                }
            }
            finally
            {
                HideAnimation();
            }
        }

        /// <summary>
        /// Offers the enabled event statistics, ordered by Order, in a multi-choice popup, with the
        /// currently selected ids pre-checked.
        /// </summary>
        private async Task OnSelectEventsStats()
        {
            if (InputTransparent)
            {
                return;
            }

            InputTransparent = true;

            var eventStats = await Task.Run(() => _eventStatsRepository.GetOrdered());
            var currentSelectedStatsId = SelectedEventStats.Select(x => x.Id).ToArray();

            var popupConfig = new MultiSelectionPopupConfig(LocalizedResources.Event_Type);
            foreach (var item in eventStats.OrderBy(x => x.Order).Where(x => x.IsEnabled))
            {
                // If the category is not in the cache, eventCategory is null and a null text is
                // passed to the localization helper. Unlike LoadEventStatsFromSettings, the item
                // is still listed.
                EventCategoryRepository.Cache.TryGetValue(item.EventCategoryIdForSync, out var eventCategory);

                var name = L10nHelper.GetEventStatsLocalization(item.Type, eventCategory?.Text);

                popupConfig.Items.Add(new SelectableItem<int>(item.DbId, name)
                {
                    IsSelected = currentSelectedStatsId.Contains(item.DbId)
                });
            }

            var popupResult = await PopupManager.ShowPopupAsync<SelectableReadonlyCollection>(new MultiSelectionPopup(popupConfig));

            // The selection is replaced only when the popup returns a result and was not
            // dismissed.
            if (!popupResult.IsDismissed && popupResult.Result != null)
            {
                var result = popupResult.Result.OfType<ISelectable<int>>().ToArray();

                foreach (var item in result)
                {
                    // Each returned item gets the remove command, so it behaves the same as the
                    // items restored at init.
                    item.TapCommand = RemoveEventStatsCommand;
                }

                // A new collection is assigned rather than edited in place, so SetProperty raises
                // the change for the whole list.
                SelectedEventStats = new ObservableCollection<ISelectable<int>>(result);
            }

            InputTransparent = false;
        }

        /// <summary>
        /// It removes by reference from the current collection, which the UI observes.
        /// </summary>
        private void OnRemoveEventStats(ISelectable<int>? item)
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

        /// <summary>
        /// Clears the selection on screen only. Preferences keep the old ids until the next export.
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

        #endregion


        #region Properties

        public EventDayCalculationEnum SelectedDayCalculation
        {
            get => _selectedDayCalculation;
            private set
            {
                SetProperty(ref _selectedDayCalculation, value);
                // DayCalculationString is derived from this value, so its change has to be raised
                // here too.
                OnPropertyChanged(nameof(DayCalculationString));
            }
        }

        public string DayCalculationString =>
            L10nHelper.GetEventDayCalculationLocalization(SelectedDayCalculation);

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

        public DateTime MaximumDate => NodaTimeHelper.Today;

        /// <summary>
        /// This option reads and writes the preference directly, so it persists as soon as it is
        /// toggled, not only on export. The same holds for WithComments.
        /// </summary>
        public bool WithGaps
        {
            get => EventExcelReportPreferences.EventsReportWithGaps;
            set
            {
                EventExcelReportPreferences.EventsReportWithGaps = value;
                OnPropertyChanged();
            }
        }

        public bool WithComments
        {
            get => EventExcelReportPreferences.EventsReportWithComments;
            set
            {
                EventExcelReportPreferences.EventsReportWithComments = value;
                OnPropertyChanged();
            }
        }

        public ObservableCollection<ISelectable<int>> SelectedEventStats
        {
            get => _selectedEventStats;
            private set => SetProperty(ref _selectedEventStats, value);
        }

        #endregion


        #region Utility methods

        /// <summary>
        /// Order matters: the mode, then the dates, then the statistics, which need the
        /// repositories and the category cache.
        /// </summary>
        private async Task InitAsync()
        {
            SelectedDayCalculation = EventPreferences.EventDayCalculation;

            LoadDateFromSettings();

            await LoadEventStatsFromSettings();
        }

        /// <summary>
        /// The range starts from the first sleep's day, which is also the picker minimum. The
        /// period length is the EventsReportLastPeriodInDays value saved by OnExport.
        /// </summary>
        private void LoadDateFromSettings()
        {
            var birthday = _sleepRepository.GetFirstSleepStartDate().Date;

            DateTime fromDate;
            // This guard keeps AddDays from going below DateTime.MinValue. For example, with a
            // saved period of 30 days, the start is today minus 30 days, raised to the first
            // sleep's date if that date is later.
            if ((NodaTimeHelper.Today - DateTime.MinValue).TotalDays > EventExcelReportPreferences.EventsReportLastPeriodInDays)
            {
                fromDate = NodaTimeHelper.Today.AddDays(EventExcelReportPreferences.EventsReportLastPeriodInDays * -1);
                fromDate = fromDate < birthday ? birthday : fromDate;
            }
            else
            {
                fromDate = NodaTimeHelper.Today;
            }

            StartDate = fromDate;
            EndDate = NodaTimeHelper.Today;
            MinimumDate = birthday;
        }

        /// <summary>
        /// The saved ids are a comma-separated list. Empty entries are dropped, so an empty
        /// preference gives an empty selection.
        /// </summary>
        private async Task LoadEventStatsFromSettings()
        {
            var settingsIds = EventExcelReportPreferences.EventsReportEventStatsIds.Split(",", StringSplitOptions.RemoveEmptyEntries);
            var eventStats = await Task.Run(() => _eventStatsRepository.GetOrdered());
            var selectedItems = new List<ISelectable<int>>();
            // The restored items follow the saved order of ids, not the repository order.
            foreach (var settingsId in settingsIds.Select(x => int.Parse(x)))
            {
                var eventStat = eventStats.FirstOrDefault(x => x.DbId == settingsId);
                // An id is silently dropped when its statistic no longer exists or when its
                // category is not in the cache.
                if (eventStat != null && EventCategoryRepository.Cache.TryGetValue(eventStat.EventCategoryIdForSync, out var eventCategory))
                {
                    selectedItems.Add(new SelectableItem<int>(eventStat.DbId, L10nHelper.GetEventStatsLocalization(eventStat.Type, eventCategory.Text))
                    {
                        TapCommand = RemoveEventStatsCommand
                    });
                }
            }

            SelectedEventStats = new ObservableCollection<ISelectable<int>>(selectedItems);
        }

        #endregion
    }
}
