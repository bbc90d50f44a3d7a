/*
 * Provides a Xamarin.Forms Grid base for report views that keeps a StartDate..EndDate window,
 * moves that window in response to toolbar commands, and loads per-day sleep data for derived
 * controls. The navigation handlers set the window length with CheckDaysCount, keep EndDate from
 * passing today, and then call the abstract InitAsync, which each subclass implements to reload
 * its view. Setting IsActive to true also calls InitAsync, and ResetLastUpdate clears LastUpdate
 * and reloads only while the control is active. IsInProgress works as a shared busy flag, and
 * every command handler returns early while it is set. The data helpers visit each day from a
 * given start date through EndDate inclusive, on a background task.
 */
using System; 
using System.Collections.Generic; 
using System.Linq; 
using System.Threading.Tasks; 
using System.Windows.Input; 
using BabySleepTracker.Areas.Reports.Controls.Chart; 
using BabySleepTracker.Areas.Reports.Infrastructure; 
using BabySleepTracker.Areas.Reports.ViewModels.Diagram; 
using BabySleepTracker.Areas.Stats.Controls; 
using BabySleepTracker.Data.Infrastructure.Helpers; 
using BabySleepTracker.Data.Infrastructure.Settings; 
using BabySleepTracker.Data.Models.Dto.Sleep; 
using BabySleepTracker.Data.Repositories.Sleeps; 
using BabySleepTracker.Infrastructure.Controls.Toolbars; 
using BabySleepTracker.Infrastructure.Extensions; 
using BabySleepTracker.Infrastructure.Helpers; 
using BabySleepTracker.Infrastructure.Services; 
using BabySleepTracker.Infrastructure.Settings; 
using BabySleepTracker.Infrastructure.Strategies; 
using BabySleepTracker.Resources; 
using BabySleepTracker.Theme; 
using Xamarin.Essentials; 
using Xamarin.Forms; 

namespace BabySleepTracker.Areas.Reports.Controls 
{ 
    public abstract class ReportsControlBase : Grid 
    { 
        private readonly ISleepRepository _sleepRepository; 
        protected readonly ISleepService SleepService; 
        private bool _isInProgress; 

        /// <summary>
        /// Both services come from DependencyContainer.Current, so the container must be populated
        /// before any derived control is constructed.
        /// </summary>
        protected ReportsControlBase() 
        { 
            _sleepRepository = DependencyContainer.Current.Resolve<ISleepRepository>(); 
            SleepService = DependencyContainer.Current.Resolve<ISleepService>(); 
        } 

        public static readonly BindableProperty IsActiveProperty = BindableProperty.Create(nameof(IsActive), 
            typeof(bool), typeof(ReportsControlBase), false, defaultBindingMode: BindingMode.OneWay, 
            propertyChanged: OnIsActiveChanged); 

        /// <summary>
        /// These expression-bodied properties call CommandHelper.Create on every read, so each read
        /// returns a command produced by a fresh call.
        /// </summary>
        public ICommand PrevIntervalCommand => CommandHelper.Create(OnPrevInterval); 
        private ICommand AcceptStartDateCommand => CommandHelper.Create(OnAcceptStartDate); 
        private ICommand AcceptEndDateCommand => CommandHelper.Create(OnAcceptEndDate); 
        public ICommand NextIntervalCommand => CommandHelper.Create(OnNextInterval); 
        private ICommand GoToBillingCommand => CommandHelper.Create(OnGoToBilling); 
        private ICommand ShowAdvCommand => CommandHelper.Create(OnShowAdv); 

        /// <summary>
        /// The new window ends where the old one started. If StartDate is Jan 1 and EndDate is Jan
        /// 7, and the clamped count is 6, EndDate becomes Jan 1 and StartDate becomes Dec 26.
        /// </summary>
        private async Task OnPrevInterval() 
        { 
            if (IsInProgress) 
                return; 
            var daysCount = CheckDaysCount(); 
            EndDate = EndDate.AddDays(-daysCount); 
            StartDate = EndDate.AddDays(-daysCount); 
            await InitAsync(); 
        } 

        private async Task OnNextInterval() 
        { 
            // Once the window already ends today, moving forward does nothing.
            if (NodaTimeHelper.IsToday(EndDate)) 
                return; 
            if (IsInProgress) 
                return; 
            var daysCount = CheckDaysCount(); 
            EndDate = EndDate.AddDays(daysCount); 
            StartDate = EndDate.AddDays(-daysCount); 
            // If the shift passes today, the window is pinned to end today and keeps the same
            // length.
            if (NodaTimeHelper.IsGreatToday(EndDate)) 
            { 
                EndDate = NodaTimeHelper.Today; 
                StartDate = EndDate.AddDays(-daysCount); 
            } 
            await InitAsync(); 
        } 

        private async Task OnAcceptStartDate() 
        { 
            if (IsInProgress) 
                return; 

            var daysCount = CheckDaysCount(); 

            // A newly picked start date drives the end date. The window is pushed back so that it
            // ends today if the derived end falls after today.
            EndDate = StartDate.AddDays(daysCount); 

            if (NodaTimeHelper.IsGreatToday(EndDate)) 
            { 
                EndDate = NodaTimeHelper.Today; 
                StartDate = EndDate.AddDays(-daysCount); 
            } 

            await InitAsync(); 
        } 

        private async Task OnAcceptEndDate() 
        { 
            if (IsInProgress) 
                return; 
            var daysCount = CheckDaysCount(); 
            // A newly picked end date drives the start date, so the window keeps the clamped
            // length that ends on the picked day.
            StartDate = EndDate.AddDays(-daysCount); 
            await InitAsync(); 
        } 

        private async Task OnGoToBilling() 
        { 
            if (IsInProgress) 
                return; 

            // Navigating to billing requires internet access; without it, an error popup is shown
            // and nothing changes.
            if (Connectivity.NetworkAccess != NetworkAccess.Internet) 
            { 
                await PopupManager.ShowErrorAsync(LocalizedResources.Error_NoNetwork); 
                return; 
            } 

            // Holding IsInProgress during navigation makes every other command handler ignore
            // input until GoToAsync completes.
            IsInProgress = true; 
            await Shell.Current.GoToAsync("BillingPage"); 
            IsInProgress = false; 
        } 

        private async void OnShowAdv() 
        { 
            if (IsInProgress) 
                return; 

            if (Connectivity.NetworkAccess != NetworkAccess.Internet) 
            { 
                await PopupManager.ShowErrorAsync(LocalizedResources.Error_NoNetwork); 
                return; 
            } 

            IsInProgress = true; 
        } 

        public bool IsActive 
        { 
            get => (bool)GetValue(IsActiveProperty); 
            set => SetValue(IsActiveProperty, value); 
        } 

        /// <summary>
        /// Only a change to true triggers a reload. Deactivating the control does nothing.
        /// </summary>
        private static async void OnIsActiveChanged(BindableObject bindable, object oldValue, object newValue) 
        { 
            var control = (ReportsControlBase)bindable; 
            if ((bool)newValue) 
                await control.InitAsync(); 
        } 

        /// <summary>
        /// The default is computed once, when the static field initializes, so it is 14 days before
        /// the day the type was first used and not before the current day.
        /// </summary>
        public static readonly BindableProperty StartDateProperty = BindableProperty.Create(nameof(StartDate), 
            typeof(DateTime), typeof(ReportsControlBase), NodaTimeHelper.Today.AddDays(-14), 
            propertyChanged: OnStartDateChanged, defaultBindingMode: BindingMode.TwoWay); 

        public DateTime StartDate 
        { 
            get => (DateTime)GetValue(StartDateProperty); 
            set => SetValue(StartDateProperty, value); 
        } 

        /// <summary>
        /// For a ChartRootControl, every change to StartDate or EndDate stores the current window
        /// length in ChartSettings. Because the handlers set EndDate before StartDate, an interim
        /// length is stored first. For a 6-day window moved back, EndDate then equals the old
        /// StartDate, so 0 is stored and then 6.
        /// </summary>
        private static void OnStartDateChanged(BindableObject bindable, object oldValue, object newValue) 
        { 
            var control = (ReportsControlBase)bindable; 
            if (control is ChartRootControl) 
            { 
                ChartSettings.LastSelectedPeriodForChart = control.GetDaysCountBetweenStartAndEnd(); 
            } 
        } 

        public static readonly BindableProperty EndDateProperty = BindableProperty.Create(nameof(EndDate), 
            typeof(DateTime), typeof(ReportsControlBase), NodaTimeHelper.Today, 
            propertyChanged: OnEndDateChanged, defaultBindingMode: BindingMode.TwoWay); 

        public DateTime EndDate 
        { 
            get => (DateTime)GetValue(EndDateProperty); 
            set => SetValue(EndDateProperty, value); 
        } 

        private static void OnEndDateChanged(BindableObject bindable, object oldValue, object newValue) 
        { 
            var control = (ReportsControlBase)bindable; 
            if (control is ChartRootControl) 
            { 
                ChartSettings.LastSelectedPeriodForChart = control.GetDaysCountBetweenStartAndEnd(); 
            } 
        } 

        /// <summary>
        /// DateTime.MinValue marks the control as not yet updated, and ResetLastUpdate restores it.
        /// </summary>
        protected DateTime LastUpdate { get; set; } = DateTime.MinValue; 

        protected virtual int FreeForUpdatesMinutes => 10; 
        /// <summary>
        /// With both bounds at 6, CheckDaysCount always yields 6 unless a subclass overrides them.
        /// </summary>
        protected virtual int MinimumDaysCount => 6; 
        protected virtual int MaximumDaysCount => 6; 

        /// <summary>
        /// The setter raises PropertyChanged on every assignment, even when the value is unchanged.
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

        public bool IsFreeVersion => AppFeatureHelper.IsFreeVersion; 

        public Thickness LeftRightPagePadding 
        { 
            get 
            { 
                // The horizontal padding is 8 on phones, 32 on other devices in portrait, and 48
                // otherwise.
                var leftRightMargins = DeviceHelper.IsPhone ? 8 : DeviceHelper.IsPortrait ? 32 : 48; 
                return new(leftRightMargins, 0); 
            } 
        } 

        protected abstract Task InitAsync(); 

        /// <summary>
        /// Returns one entry per day from startDate through EndDate inclusive. For example, Jan 1
        /// to Jan 3 gives three keys. If startDate is after EndDate, the result is empty. Each day
        /// keeps only the rows whose PresentationDate falls on that day.
        /// </summary>
        protected async Task<IDictionary<DateTime, SingleDayStatsModel>> GetRawDataForPeriod(DateTime startDate) 
        { 
            var result = new Dictionary<DateTime, SingleDayStatsModel>(); 

            var date = startDate; 
            // The selected child is read once, before the background task, so every day in the
            // result uses the same child.
            var childId = AppSettings.SelectedChildId; 

            await Task.Run(() => 
            { 
                while (date <= EndDate) 
                { 
                    var rows = SleepService.GetSleepsAndWakesList(date, childId); 
                    result.Add(date, new SingleDayStatsModel 
                    { 
                        SleepAndWakes = rows.Where(x => x.PresentationDate.Date == date.Date).ToArray() 
                    }); 

                    date = date.AddDays(1); 
                } 
            }); 

            return result; 
        } 

        protected async Task<IDictionary<DateTime, SleepDayDiagramSegmentsCollection>> GetRawDataForDiagram(DateTime startDate, bool withEvents = false) 
        { 
            // For each day, the loop loads that day's and the previous day's ordered sleeps and
            // lets a strategy build the sleep/wake list. The results are keyed by day and then
            // converted into diagram segments.
            var rawData = new Dictionary<DateTime, IReadOnlyList<Models.Dto.Sleeps.ISleepOrWakeDto>>(); 

            var childId = AppSettings.SelectedChildId; 

            await Task.Run(() => 
            { 
                var currentDate = startDate; 

                while (currentDate <= EndDate) 
                { 
                    var currentDayList = _sleepRepository.GetOrderedSleepsForDate(childId, currentDate, true); 
                    var prevDayList = _sleepRepository.GetOrderedSleepsForDate(childId, currentDate.AddDays(-1), true); 
                    SleepDto nextDaySleep = null; 
                    SleepListStrategyBase strategy; 

                    // In Standart mode, LastNightSleepListStrategy is used. Any other mode uses
                    // the midnight strategy, which also receives the first sleep that starts on
                    // the next day, but only for days before today.
                    if (AppSettings.DayCalculation == DayCalculationMode.Standart) 
                    { 
                        strategy = new LastNightSleepListStrategy(); 
                    } 
                    else 
                    { 
                        strategy = new MidnightSleepListStrategy(); 
                        if (NodaTimeHelper.IsLessToday(currentDate.Date)) 
                        { 
                            var nextDayCollection = _sleepRepository.GetOrderedSleepsForDate(childId, currentDate.AddDays(1), true); 
                            nextDaySleep = nextDayCollection.FirstOrDefault(x => x.StartTime.Date == currentDate.AddDays(1)); 
                        } 
                    } 

                    var list = strategy.GenerateSleepList(currentDate, currentDayList, prevDayList, nextDaySleep).ToArray(); 

                    // Add prev day for turquoise line if need 
                    if (currentDate == StartDate) 
                    { 
                        // The day before StartDate is built with an empty earlier list and with
                        // the current day's first sleep as its following sleep. It is keyed by
                        // prevDate and filtered to that date.
                        var prevDate = currentDate.AddDays(-1); 
                        var prevList = strategy.GenerateSleepList(prevDate, prevDayList, Array.Empty<SleepDto>(), 
                            currentDayList.FirstOrDefault(x => x.StartTime.Date == currentDate)); 
                        rawData.Add(prevDate, prevList.Where(x => x.PresentationDate == prevDate).ToArray()); 
                    } 

                    // The match on PresentationDate is exact, so rows are kept only when their
                    // presentation date equals currentDate with the same time part.
                    rawData.Add(currentDate, list.Where(x => x.PresentationDate == currentDate).ToArray()); 

                    currentDate = currentDate.AddDays(1); 
                } 
            }); 

            return StatsAreaDiagramHelper.GetDiagramData(rawData, withEvents); 
        } 

        /// <summary>
        /// Math.Abs makes the result independent of which date is earlier.
        /// </summary>
        private int GetDaysCountBetweenStartAndEnd() 
            => Math.Abs(NodaTimeHelper.GetPeriod(StartDate, EndDate, NodaTime.PeriodUnits.Days).Days); 

        /// <summary>
        /// Clamps the current span into the range MinimumDaysCount..MaximumDaysCount. For example,
        /// with bounds of 7 and 30, a 3-day span becomes 7 and a 40-day span becomes 30.
        /// </summary>
        private int CheckDaysCount() 
        { 
            var daysCount = GetDaysCountBetweenStartAndEnd(); 

            if (daysCount < MinimumDaysCount) 
                daysCount = MinimumDaysCount; 
            if (daysCount > MaximumDaysCount) 
                daysCount = MaximumDaysCount; 

            return daysCount; 
        } 

        /// <summary>
        /// The arrow buttons and both date pickers are wired to this control's handlers, and the
        /// toolbar's MaxInterval is limited to MaximumDaysCount.
        /// </summary>
        protected void InitToolbar(ToolbarWithTwoDatePickers toolbar) 
        { 
            toolbar.MaxInterval = MaximumDaysCount; 
            toolbar.LeftCommand = PrevIntervalCommand; 
            toolbar.RightCommand = NextIntervalCommand; 
            toolbar.AcceptStartDateCommand = AcceptStartDateCommand; 
            toolbar.AcceptEndDateCommand = AcceptEndDateCommand; 
        } 


        protected void InitTrialControl(ReportsTrialControl ctrlTrial) 
        { 
            // The buy button opens the billing page through the same network check and busy flag
            // as the other commands.
            ctrlTrial.BtnBuy.Command = GoToBillingCommand; 
        } 

        /// <summary>
        /// This is an empty hook for subclasses to override.
        /// </summary>
        public virtual void OnAppearing() 
        { 
        } 

        public void ResetLastUpdate() 
        { 
            LastUpdate = DateTime.MinValue; 
            // An inactive control is not reloaded here. It reloads through OnIsActiveChanged when
            // IsActive next becomes true.
            if (IsActive) 
                InitAsync().FireAndForget(); 
        } 
    } 
} 
