/*
 * Builds the settings screen for a sleep report that is exported as an Excel file. On first
 * appearance, or when navigation passes the refresh key, it restores the date range and the chosen
 * sleep and event statistics from the saved report preferences. Popups let the user pick the day
 * calculation and the statistics, and each chosen item gets a tap command that removes it again.
 * Export checks that the server answers, writes the current choices back to preferences, and
 * builds a request with a strategy chosen by the day calculation. It then sends the request to the
 * reporting API, writes the returned bytes to the cache directory and shares the file.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using BabySleepTracker.Features.Popups.Common;
using BabySleepTracker.Features.Popups.Models;
using BabySleepTracker.Features.Sleeps.SleepExcelExport.Infrastructure;
using BabySleepTracker.Infrastructure;
using BabySleepTracker.Infrastructure.Const;
using BabySleepTracker.Infrastructure.Controls.Popups;
using BabySleepTracker.Infrastructure.Data.Repositories.Children;
using BabySleepTracker.Infrastructure.Data.Repositories.Events;
using BabySleepTracker.Infrastructure.Data.Repositories.Sleeps;
using BabySleepTracker.Infrastructure.Data.Repositories.StatsSettings;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Interfaces;
using BabySleepTracker.Infrastructure.Preferences;
using BabySleepTracker.Infrastructure.Rest.Services;
using BabySleepTracker.Infrastructure.Services.Excel.Models;
using BabySleepTracker.Infrastructure.ViewModels;
using BabySleepTracker.Models.Common;
using BabySleepTracker.Models.Dto.StatsSettings;
using BabySleepTracker.Models.Enums;
using BabySleepTracker.Models.Rest;
using BabySleepTracker.Models.Rest.Excel.Request;
using BabySleepTracker.Resources;
using Xamarin.Essentials;

namespace BabySleepTracker.Features.Sleeps.SleepExcelExport
{
    public sealed class SleepExcelExportViewModel : ViewModelBase
    {
        /// <summary>
        /// IsInitCompleted is set before the awaited load, so a second appearance during loading
        /// does not start another load. Later appearances reload only when navParameters carries
        /// NeedRefreshDataKey.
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
        /// Starts from the app-wide day calculation preference. The popup changes only this field,
        /// and the shown code never writes the choice back to AppPreferences.
        /// </summary>
        private SleepDayCalculationEnum _calculationType
            = AppPreferences.DayCalculation;
        private readonly ISleepRepository _sleepRepository
            = DependencyContainer.Current.Resolve<ISleepRepository>();
        private readonly ISleepStatsRepository _sleepStatsRepository
            = DependencyContainer.Current.Resolve<ISleepStatsRepository>();
        /// <summary>
        /// Supplies the list of event statistics, both for the picker and for restoring the saved
        /// selection.
        /// </summary>
        private readonly IEventStatsRepository _eventStatsDataFacade
            = DependencyContainer.Current.Resolve<IEventStatsRepository>();
        private DateTime _startDate;
        private DateTime _endDate;
        private DateTime _minimumDate;

        /// <summary>
        /// These are expression-bodied properties, so every read calls CommandHelper.Create again.
        /// </summary>
        public ICommand ShowCalculationTypeCommand
            => CommandHelper.Create(OnShowCalculationType);
        public ICommand SelectSleepStatsCommand
            => CommandHelper.Create(OnSelectSleepStats);
        /// <summary>
        /// Private because it is never bound directly. It is assigned to each selected sleep item's
        /// TapCommand, so tapping a shown item removes it.
        /// </summary>
        private ICommand RemoveSleepStatsCommand
            => CommandHelper.Create<ISelectable<string>>(OnRemoveSleepStats);
        public ICommand ResetSleepStatsCommand
            => CommandHelper.Create(OnResetSleepStats);
        public ICommand SelectEventsStatsCommand
            => CommandHelper.Create(OnSelectEventsStats);
        private ICommand RemoveEventStatsCommand
            => CommandHelper.Create<ISelectable<int>>(OnRemoveEventStats);
        public ICommand ResetEventStatsCommand
            => CommandHelper.Create(OnResetEventStats);
        public ICommand ExportCommand
            => CommandHelper.Create(OnExport);

        /// <summary>
        /// Has no backing field and is recomputed from _calculationType on each read.
        /// OnShowCalculationType raises its change notification by hand.
        /// </summary>
        public string SelectedDayCalculation
            => L10nHelper.GetDayCalculationLocalization(
                _calculationType);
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
        /// Today is the upper bound for the pickers. LoadDateFromSettings also uses it as the
        /// initial EndDate.
        /// </summary>
        public DateTime MaximumDate
            => NodaTimeHelper.Today;

        /// <summary>
        /// After a popup the whole collection is replaced through SetProperty, so bindings receive
        /// the new instance. Removing one item or resetting changes the existing instance in place.
        /// </summary>
        private ObservableCollection<ISelectable<string>>
            _selectedSleepStats = new();
        public ObservableCollection<ISelectable<string>>
            SelectedSleepStats
        {
            get => _selectedSleepStats;
            private set => SetProperty(ref _selectedSleepStats, value);
        }

        private ObservableCollection<ISelectable<int>>
            _selectedEventStats = new();
        public ObservableCollection<ISelectable<int>>
            SelectedEventStats
        {
            get => _selectedEventStats;
            private set => SetProperty(ref _selectedEventStats, value);
        }

        /// <summary>
        /// Has no field: it reads and writes SleepExcelReportPreferences directly, so each toggle
        /// is saved at once.
        /// </summary>
        public bool WithSleepIndicators
        {
            get => SleepExcelReportPreferences
                .WithSleepIndicators;
            set
            {
                SleepExcelReportPreferences
                    .WithSleepIndicators = value;

                OnPropertyChanged();
            }
        }
        public bool WithComments
        {
            get => SleepExcelReportPreferences
                .SleepReportWithComments;
            set
            {
                SleepExcelReportPreferences
                    .SleepReportWithComments = value;

                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Builds one popup item per SleepDayCalculationEnum value and marks the current one as
        /// selected. The cast of the result assumes the popup returns one of these items. If the
        /// popup is dismissed, _calculationType is left unchanged.
        /// </summary>
        private async Task OnShowCalculationType()
        {
            if (InputTransparent)
                return;

            InputTransparent = true;

            var config = new SingleSelectionPopupConfig(
                LocalizedResources.DayCalculation);

            foreach (SleepDayCalculationEnum itemValue
                in Enum.GetValues(typeof(SleepDayCalculationEnum)))
            {
                var itemName = L10nHelper
                    .GetDayCalculationLocalization(itemValue);
                var isEnabled = itemValue == _calculationType;

                config.Items.Add(new SelectableItem<SleepDayCalculationEnum>(
                    itemValue,
                    itemName,
                    false)
                {
                    IsSelected = isEnabled
                });
            }

            var result = await PopupManager
                .ShowPopupAsync<ISelectable>(new SingleSelectionPopup(config));

            if (result.IsConfirmed)
            {
                var newCalculation = ((ISelectable<SleepDayCalculationEnum>)
                        result.Result)
                    .Id;

                _calculationType = newCalculation;

                OnPropertyChanged(nameof(SelectedDayCalculation));
            }

            InputTransparent = false;
        }

        /// <summary>
        /// Loads the statistics off the UI thread and pre-checks the ones already selected,
        /// matching them by their Type string.
        /// </summary>
        private async Task OnSelectSleepStats()
        {
            var sleepStatuses = await Task
                .Run(() =>
                    _sleepStatsRepository.GetOrdered());
            var selectedSleepsIds = SelectedSleepStats
                .Select(x => x.Id)
                .ToList();
            var config = new MultiSelectionPopupConfig(
                LocalizedResources.Stats);

            // The popup lists entries in their Order value.
            foreach (SleepStatsDto sleepStats
                in sleepStatuses.OrderBy(x => x.Order))
            {
                var itemName = L10nHelper
                    .SleepStats(sleepStats.Type);
                var isEnabled = selectedSleepsIds
                    .Contains(sleepStats.Type);

                config.Items.Add(new SelectableItem<string>(
                    sleepStats.Type,
                    itemName,
                    false)
                {
                    IsSelected = isEnabled
                });
            }

            var result = await PopupManager
                .ShowPopupAsync<SelectableReadonlyCollection>(
                    new MultiSelectionPopup(config));

            if (result.IsConfirmed)
            {
                // OfType keeps only string-keyed items. The confirmed set replaces the previous
                // selection entirely, so unchecked entries drop out.
                var selected = result.Result
                    .OfType<ISelectable<string>>()
                    .ToArray();

                foreach (ISelectable<string> item in selected)
                {
                    // Re-attaching the remove command is needed because the popup returns its own
                    // items, which carry no tap action.
                    item.TapCommand = RemoveSleepStatsCommand;
                }

                SelectedSleepStats = new ObservableCollection<ISelectable<string>>(
                    selected);
            }
        }

        /// <summary>
        /// A null argument or a busy screen (InputTransparent) makes this a no-op.
        /// </summary>
        private void OnRemoveSleepStats(
            ISelectable<string> item)
        {
            if (item is null)
                return;

            if (InputTransparent)
                return;

            ShowAnimation();

            SelectedSleepStats.Remove(item);

            HideAnimation();
        }

        /// <summary>
        /// Empties the list in place; the saved preference is changed only on the next export.
        /// </summary>
        private void OnResetSleepStats()
        {
            if (InputTransparent)
                return;

            ShowAnimation();

            SelectedSleepStats.Clear();

            HideAnimation();
        }

        /// <summary>
        /// Works like OnSelectSleepStats, but items are keyed by the integer DbId. It also blocks
        /// re-entry by setting InputTransparent for the time the popup is open.
        /// </summary>
        private async Task OnSelectEventsStats()
        {
            if (InputTransparent)
                return;

            InputTransparent = true;

            var eventStatusesInfo = await Task
                .Run(() =>
                    _eventStatsDataFacade.GetOrdered());
            var selectedEventIds = SelectedEventStats
                .Select(x => x.Id)
                .ToArray();
            var config = new MultiSelectionPopupConfig(
                LocalizedResources.Event_Type);

            foreach (var eventStatsInfo
                in eventStatusesInfo.OrderBy(x => x.Order))
            {
                // When the category is not cached, eventCategory stays null and the name is built
                // with null text. The item is still listed here, unlike in
                // LoadEventStatsFromSettings.
                EventCategoryRepository.Cache.TryGetValue(
                    eventStatsInfo.EventCategoryIdForSync,
                    out var eventCategory);

                var itemName = L10nHelper
                    .GetEventStatsLocalization(
                        eventStatsInfo.Type,
                        eventCategory?.Text);
                var isEnabled = selectedEventIds
                    .Contains(eventStatsInfo.DbId);

                config.Items.Add(new SelectableItem<int>(
                    eventStatsInfo.DbId,
                    itemName,
                    false)
                {
                    IsSelected = isEnabled
                });
            }

            var result = await PopupManager
                .ShowPopupAsync<SelectableReadonlyCollection>(
                    new MultiSelectionPopup(config));

            // The selection is applied only when the popup was not dismissed and returned a
            // collection; otherwise the old selection stays.
            if (!result.IsDismissed && result.Result is not null)
            {
                var selected = result.Result
                    .OfType<ISelectable<int>>()
                    .ToArray();

                foreach (ISelectable<int> item in selected)
                {
                    item.TapCommand = RemoveEventStatsCommand;
                }

                SelectedEventStats = new ObservableCollection<ISelectable<int>>(
                    selected);
            }

            InputTransparent = false;
        }

        /// <summary>
        /// Mirrors OnRemoveSleepStats for the integer-keyed event items.
        /// </summary>
        private void OnRemoveEventStats(
            ISelectable<int> item)
        {
            if (item is null)
                return;

            if (InputTransparent)
                return;

            ShowAnimation();

            SelectedEventStats.Remove(item);

            HideAnimation();
        }

        private void OnResetEventStats()
        {
            if (InputTransparent)
                return;

            ShowAnimation();

            SelectedEventStats.Clear();

            HideAnimation();
        }

        /// <summary>
        /// The reachability check runs before the animation starts. If it fails, a warning toast is
        /// the only effect and no preferences are saved.
        /// </summary>
        private async Task OnExport()
        {
            if (InputTransparent)
                return;

            var isNetworkEnabled = await
                NetworkHelper.IsServerAlive(5);

            if (isNetworkEnabled == false)
            {
                ToastHelper.ShowWarning(
                    LocalizedResources.Error_NoNetwork);
                return;
            }

            ShowAnimation();

            // The choices are saved before the request is sent, so they persist even if the export
            // fails. Ids are joined with commas: for example, event ids 3 and 7 become "3,7",
            // which LoadEventStatsFromSettings splits again.
            SleepExcelReportPreferences.LastEventStatsIds = string.Join(
                ",",
                SelectedEventStats.Select(x => x.Id));
            SleepExcelReportPreferences.LastSleepStatsIds = string.Join(
                ",",
                SelectedSleepStats.Select(x => x.Id));
            // Only the length of the period is stored, not its dates. If the helper yields 14, the
            // next load puts StartDate 14 days before that day's today.
            SleepExcelReportPreferences.ExcelReportLastPeriodInDays = NodaTimeHelper
                .GetPeriod(StartDate, EndDate, NodaTime.PeriodUnits.Days)
                .Days;

            // Dates are cut to midnight with .Date. FileName is a random name in the temp
            // directory with the Excel extension, separate from the shared file path built below.
            var reportConfig = new SleepReportConfig
            {
                DayCalculation = _calculationType,
                FileName = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()) + "." + OtherConstant.ExcelExtension,
                StartDate = StartDate.Date,
                EndDate = EndDate.Date,
                WithSleepIndicators = WithSleepIndicators,
                WithComments = WithComments
            };

            reportConfig
                .SleepStatsTypes
                .AddRange(SelectedSleepStats
                    .Select(x => x.Id));
            reportConfig
                .EventStatsIds
                .AddRange(SelectedEventStats
                    .Select(x => x.Id));

            // The shared file is named after the child and the child's age, with the spaces in the
            // age string turned into underscores. For the same child on the same day the path
            // repeats, and WriteAllBytesAsync overwrites the earlier file.
            var age = AgeHelper.GetAgeStringInYearsMonthDays(
                ChildrenRepository.Cache.Birthday,
                NodaTimeHelper.Today,
                " ");
            var fileNameWithAge = 
                ChildrenRepository.Cache.Name + "_" + 
                age.Replace(" ", "_") + "." + 
                OtherConstant.ExcelExtension;
            var pathToSave = Path.Combine(
                FileSystem.CacheDirectory,
                fileNameWithAge);

            // The strategy is chosen from the day calculation selected on this screen, not from
            // the app preference.
            var strategy = SleepReportStrategy.Get(_calculationType);
            try
            {
                // Building the request runs on a background thread; it receives the cached child
                // along with the report settings.
                var excelWorkbookRequest = await Task
                    .Run(() =>
                        strategy.CreateRequest(
                            reportConfig,
                            ChildrenRepository.Cache));

                ApiResult<HttpContent> apiResponse = await ExcelReportingApi
                    .Current
                    .GenerateReport(excelWorkbookRequest);
                
                // A null response, a failed result or missing content all end in the same generic
                // error popup. Exceptions are not caught here; they pass through after the finally
                // block.
                if (apiResponse is not null
                    && apiResponse.IsSuccess
                    && apiResponse.Content is not null)
                {
                    var content = await apiResponse
                        .Content
                        .ReadAsByteArrayAsync();
                    
                    // The bytes are written to the cache directory first because sharing works
                    // from a file path.
                    await File
                        .WriteAllBytesAsync(
                            pathToSave,
                            content);

                    await ShareHelper
                        .ShareFileAsync(pathToSave);
                }
                else
                {
                    await PopupManager
                        .ShowErrorAsync(
                            LocalizedResources.Error_Common);
                }
            }
            finally
            {
                // Hidden on both the success and the error path, and also when an exception is
                // thrown.
                HideAnimation();
            }
        }

        /// <summary>
        /// Dates are loaded first, then sleep statistics, then event statistics; the two statistics
        /// loads are independent of each other.
        /// </summary>
        private async Task InitAsync()
        {
            LoadDateFromSettings();
            await LoadSleepStatsFromSettings();
            await LoadEventStatsFromSettings();
        }

        private void LoadDateFromSettings()
        {
            // The end comes first: it is the start picker's maximum, and a minimum past the
            // maximum is refused.
            EndDate = NodaTimeHelper.Today;

            // The earliest selectable date is the day of the first recorded sleep.
            // LoadDateFromSettings also uses it to clamp the start date.
            MinimumDate = _sleepRepository
                .GetFirstSleepStartDate()
                .Date;

            // The first branch guards AddDays: subtracting more days than lie between
            // DateTime.MinValue and today would throw ArgumentOutOfRangeException. When the stored
            // period is that large, the start falls back to today.
            DateTime initPeriodStart;
            
            if ((NodaTimeHelper.Today - DateTime.MinValue).TotalDays 
                > SleepExcelReportPreferences.ExcelReportLastPeriodInDays)
            {
                initPeriodStart = NodaTimeHelper.Today
                    .AddDays(SleepExcelReportPreferences.ExcelReportLastPeriodInDays * -1);

                // For example, a stored period of 30 days when the first sleep was 10 days ago
                // moves the start up to that first sleep date.
                if (initPeriodStart < MinimumDate)
                {
                    initPeriodStart = MinimumDate;
                }
            }
            else
            {
                initPeriodStart = NodaTimeHelper.Today;
            }

            StartDate = initPeriodStart;
        }
        
        /// <summary>
        /// Splitting with RemoveEmptyEntries turns an empty preference into an empty selection, and
        /// Distinct drops repeated ids. Saved types that the repository no longer returns are
        /// skipped. The restored order follows the saved string, not the Order value.
        /// </summary>
        private async Task LoadSleepStatsFromSettings()
        {
            var settingsIds = SleepExcelReportPreferences
                .LastSleepStatsIds
                .Split(
                    ",",
                    StringSplitOptions.RemoveEmptyEntries);
            var sleepStatuses = await Task
                .Run(() =>
                    _sleepStatsRepository.GetOrdered());

            var items = new List<ISelectable<string>>();
            foreach (var settingsId
                in settingsIds
                    .Select(x => x)
                    .Distinct())
            {
                var details = sleepStatuses
                    .FirstOrDefault(
                        x => x.Type == settingsId);

                if (details is null)
                    continue;

                // Restored items get the remove command directly, just like the items confirmed in
                // the picker.
                items.Add(new SelectableItem<string>(
                    details.Type,
                    L10nHelper
                        .SleepStats(details.Type),
                    false)
                {
                    TapCommand = RemoveSleepStatsCommand
                });
            }

            SelectedSleepStats = new ObservableCollection<ISelectable<string>>(
                items);
        }
        
        /// <summary>
        /// Distinct compares the raw strings before int.Parse, and a non-numeric entry makes
        /// int.Parse throw. Ids missing from the repository are skipped.
        /// </summary>
        private async Task LoadEventStatsFromSettings()
        {
            var settingsIds = SleepExcelReportPreferences
                .LastEventStatsIds
                .Split(
                    ",",
                    StringSplitOptions.RemoveEmptyEntries);
            var eventStatusesInfo = await Task
                .Run(() =>
                    _eventStatsDataFacade.GetOrdered());

            var items = new List<ISelectable<int>>();
            foreach (var settingsId
                in settingsIds
                    .Distinct()
                    .Select(x => int.Parse(x)))
            {
                var details = eventStatusesInfo
                    .FirstOrDefault(
                        x => x.DbId == settingsId);

                if(details is null)
                    continue;
                
                // An event whose category is not cached is skipped here, whereas the picker would
                // still list it with a null category text.
                if (!EventCategoryRepository.Cache.TryGetValue(
                    details.EventCategoryIdForSync,
                    out var eventCategory))
                    continue;
                
                var itemName = L10nHelper
                    .GetEventStatsLocalization(
                        details.Type,
                        eventCategory.Text);

                items.Add(new SelectableItem<int>(
                    details.DbId,
                    itemName,
                    false)
                {
                    TapCommand = RemoveEventStatsCommand
                });
            }

            SelectedEventStats = new ObservableCollection<ISelectable<int>>(
                items);
        }
    }
}
