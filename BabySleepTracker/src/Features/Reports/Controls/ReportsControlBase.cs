/*
 * Base Grid for report views that keeps a start/end date window in bindable properties and reloads
 * its data through the abstract InitAsync whenever the control becomes active or the window moves.
 * Toolbar commands, wired by InitToolbar, shift or re-anchor the window, clamp its length with
 * CheckDaysCount, keep the end from passing today, then call InitAsync; IsInProgress makes them
 * return early while set. GetRawDataForPeriod gives subclasses per-day sleep/wake lists for the
 * current child up to EndDate, built on a background thread. Chart controls store the chosen
 * period length in preferences on each date change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using BabySleepTracker.Features.Reports.Controls.Chart;
using BabySleepTracker.Features.Sleeps.Infrastructure;
using BabySleepTracker.Infrastructure;
using BabySleepTracker.Infrastructure.Controls.Toolbars;
using BabySleepTracker.Infrastructure.Data.Repositories.Children;
using BabySleepTracker.Infrastructure.Data.Repositories.Sleeps;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Preferences;
using BabySleepTracker.Infrastructure.Services;
using BabySleepTracker.Models.Dto.Sleep;
using BabySleepTracker.Models.Extensions;
using BabySleepTracker.Resources;
using NodaTime;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;

namespace BabySleepTracker.Features.Reports.Controls
{
    public abstract class ReportsControlBase : Grid
    {
        private readonly ISleepRepository _sleepRepository;
        protected readonly ISleepFacade SleepFacade;

        private bool _isInProgress;

        /// <summary>
        /// Both services come from the global container, so it must be configured before any report
        /// control is constructed.
        /// </summary>
        protected ReportsControlBase()
        {
            _sleepRepository = DependencyContainer.Current.Resolve<ISleepRepository>();
            SleepFacade = DependencyContainer.Current.Resolve<ISleepFacade>();
        }

        #region View

        public bool IsActive
        {
            get => (bool)GetValue(IsActiveProperty);
            set => SetValue(IsActiveProperty, value);
        }

        public DateTime StartDate
        {
            get => (DateTime)GetValue(StartDateProperty);
            set => SetValue(StartDateProperty, value);
        }

        public DateTime EndDate
        {
            get => (DateTime)GetValue(EndDateProperty);
            set => SetValue(EndDateProperty, value);
        }

        /// <summary>
        /// MinValue is the reset state that ResetLastUpdate writes back.
        /// </summary>
        protected DateTime LastUpdate { get; set; } = DateTime.MinValue;

        protected abstract Task InitAsync();

        public virtual void OnAppearing()
        {
        }

        /// <summary>
        /// Clears LastUpdate and reloads at once, without awaiting, only when active; an inactive
        /// control reloads when IsActive later turns true.
        /// </summary>
        public void ResetLastUpdate()
        {
            LastUpdate = DateTime.MinValue;
            if (IsActive)
            {
                InitAsync().FireAndForget(null);
            }
        }

        public static readonly BindableProperty IsActiveProperty = BindableProperty.Create(
            propertyName: $"{nameof(IsActive)}",
            returnType: typeof(bool),
            declaringType: typeof(ReportsControlBase),
            defaultValue: false,
            propertyChanged: OnIsActiveChanged);

        /// <summary>
        /// The default is evaluated once, when the type is initialized, giving a window that starts
        /// 14 days before that day; two-way binding lets command-driven changes reach the bound
        /// pickers.
        /// </summary>
        public static readonly BindableProperty StartDateProperty = BindableProperty.Create(
            propertyName: $"{nameof(StartDate)}",
            returnType: typeof(DateTime),
            declaringType: typeof(ReportsControlBase),
            defaultValue: NodaTimeHelper.Today.AddDays(-14),
            defaultBindingMode: BindingMode.TwoWay,
            propertyChanged: OnStartDateChanged);

        public static readonly BindableProperty EndDateProperty = BindableProperty.Create(
            propertyName: $"{nameof(EndDate)}",
            returnType: typeof(DateTime),
            declaringType: typeof(ReportsControlBase),
            defaultValue: NodaTimeHelper.Today,
            defaultBindingMode: BindingMode.TwoWay,
            propertyChanged: OnEndDateChanged);

        /// <summary>
        /// Each property access builds a new command object; InitToolbar reads them once and hands
        /// them to the toolbar.
        /// </summary>
        public ICommand PrevIntervalCommand => CommandHelper.Create(OnPrevInterval);
        private ICommand AcceptStartDateCommand => CommandHelper.Create(OnAcceptStartDate);
        private ICommand AcceptEndDateCommand => CommandHelper.Create(OnAcceptEndDate);
        public ICommand NextIntervalCommand => CommandHelper.Create(OnNextInterval);
        private ICommand GoToBillingCommand => CommandHelper.Create(OnGoToBilling);
        private ICommand ShowAdvCommand => CommandHelper.Create(OnShowAdv);

        #endregion

        #region Data

        /// <summary>
        /// Base limits are equal, so CheckDaysCount returns 6 for any window unless a subclass
        /// overrides them; a 10-day or a 2-day window both become 6.
        /// </summary>
        protected virtual int FreeForUpdatesMinutes => 10;

        protected virtual int MinimumDaysCount => 6;

        protected virtual int MaximumDaysCount => 6;

        /// <summary>
        /// Raises a change notification on every set, even when the value is unchanged.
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

        public bool IsFreeVersion => AppFeatures.IsFreeVersion;

        /// <summary>
        /// Horizontal padding is 8 on phones and otherwise 32 in portrait or 48 in landscape.
        /// </summary>
        public Thickness LeftRightPagePadding =>
            new Thickness(DeviceHelper.IsPhone ? 8 : DeviceHelper.IsPortrait ? 32 : 48, 0);

        /// <summary>
        /// Loads only on a change to true; turning inactive does nothing.
        /// </summary>
        private static async void OnIsActiveChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (ReportsControlBase)bindable;

            if ((bool)newValue)
            {
                await control.InitAsync();
            }
        }

        private static void OnStartDateChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (ReportsControlBase)bindable;

            // Only chart controls persist the absolute day count between the two dates.
            if (control is ChartRootControl)
            {
                ChartPreferences.LastSelectedPeriodForChart = control.GetDaysCountBetweenStartAndEnd();
            }
        }

        private static void OnEndDateChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (ReportsControlBase)bindable;

            if (control is ChartRootControl)
            {
                ChartPreferences.LastSelectedPeriodForChart = control.GetDaysCountBetweenStartAndEnd();
            }
        }

        /// <summary>
        /// Maps every day from startDate through EndDate inclusive to that day's items that pass
        /// IsPresent; a start after EndDate yields an empty map, and a start on day 1 with an end
        /// on day 3 yields three entries.
        /// </summary>
        protected async Task<IDictionary<DateTime, IReadOnlyList<ISleepOrWake>>> GetRawDataForPeriod(
            DateTime startDate)
        {
            var result = new Dictionary<DateTime, IReadOnlyList<ISleepOrWake>>();

            var date = startDate;
            // Child id and strategy are read before the background work starts, so the loop uses
            // fixed values for both.
            var childId = ChildrenRepository.Cache.SyncId;
            var strategy = SleepListStrategy.Get();

            await Task.Run(() =>
            {
                while (date <= EndDate)
                {
                    var sleeps = strategy.GetSleepsAndWakes(date, childId);

                    // Each key is a day later than the last, so Add never meets a duplicate;
                    // ToArray fixes the filtered list at load time.
                    result.Add(date, sleeps.Where(x => x.IsPresent()).ToArray());

                    // Go to the next day
                    date = date.AddDays(1);
                }
            });

            return result;
        }

        private async Task OnPrevInterval()
        {
            if (IsInProgress)
            {
                return;
            }

            // Start is computed from the already moved end, so the window keeps the clamped
            // length: end on day 20 with a count of 6 gives end day 14 and start day 8.
            var daysCount = CheckDaysCount();

            EndDate = EndDate.AddDays(-daysCount);
            StartDate = EndDate.AddDays(-daysCount);

            await InitAsync();
        }

        private async Task OnNextInterval()
        {
            // The window already ends today, so there is nothing later to show.
            if (EndDate.Date == NodaTimeHelper.Today)
            {
                return;
            }

            if (IsInProgress)
            {
                return;
            }

            var daysCount = CheckDaysCount();

            EndDate = EndDate.AddDays(daysCount);
            StartDate = EndDate.AddDays(-daysCount);

            // Pins the window to today so it never reaches the future: an end 3 days before today
            // with a count of 6 becomes end today and start 6 days earlier.
            if (EndDate.Date > NodaTimeHelper.Today)
            {
                EndDate = NodaTimeHelper.Today;
                StartDate = EndDate.AddDays(-daysCount);
            }

            await InitAsync();
        }

        /// <summary>
        /// Keeps the picked start and places the end daysCount later, falling back to a window
        /// ending today if that passes today.
        /// </summary>
        private async Task OnAcceptStartDate()
        {
            if (IsInProgress)
            {
                return;
            }

            var daysCount = CheckDaysCount();

            EndDate = StartDate.AddDays(daysCount);

            if (EndDate.Date > NodaTimeHelper.Today)
            {
                EndDate = NodaTimeHelper.Today;
                StartDate = EndDate.AddDays(-daysCount);
            }

            await InitAsync();
        }

        /// <summary>
        /// Keeps the picked end and recomputes the start; no future check is applied here.
        /// </summary>
        private async Task OnAcceptEndDate()
        {
            if (IsInProgress)
            {
                return;
            }

            var daysCount = CheckDaysCount();

            StartDate = EndDate.AddDays(-daysCount);

            await InitAsync();
        }

        /// <summary>
        /// Needs a network connection; IsInProgress stays set for the navigation so the date
        /// commands return early meanwhile.
        /// </summary>
        private async Task OnGoToBilling()
        {
            if (IsInProgress)
            {
                return;
            }

            if (!NetworkHelper.HasConnection)
            {
                ToastHelper.ShowWarning(LocalizedResources.Error_NoNetwork);
                return;
            }

            IsInProgress = true;

            await Shell.Current.GoToAsync("BillingPage");

            IsInProgress = false;
        }

        private async void OnShowAdv()
        {
            if (IsInProgress)
            {
                return;
            }

            if (!NetworkHelper.HasConnection)
            {
                ToastHelper.ShowWarning(LocalizedResources.Error_NoNetwork);
                return;
            }

            IsInProgress = true;
        }

        /// <summary>
        /// Whole days between the dates as a non-negative number, so their order does not matter.
        /// </summary>
        private int GetDaysCountBetweenStartAndEnd() => Math.Abs(
            NodaTimeHelper.GetPeriod(StartDate, EndDate, PeriodUnits.Days)
                .Days);

        /// <summary>
        /// Clamps to the range from MinimumDaysCount to MaximumDaysCount; the maximum is checked
        /// last, so it wins if an override sets it below the minimum.
        /// </summary>
        private int CheckDaysCount()
        {
            var dayCount = GetDaysCountBetweenStartAndEnd();

            // Small day period is prohibited
            if (dayCount < MinimumDaysCount)
            {
                dayCount = MinimumDaysCount;
            }

            // Widening of the daily period is prohibited
            if (dayCount > MaximumDaysCount)
            {
                dayCount = MaximumDaysCount;
            }

            return dayCount;
        }

        /// <summary>
        /// Gives the toolbar the same upper limit that CheckDaysCount enforces.
        /// </summary>
        protected void InitToolbar(ToolbarWithTwoDatePickers toolbar)
        {
            toolbar.MaxInterval = MaximumDaysCount;

            toolbar.LeftCommand = PrevIntervalCommand;
            toolbar.RightCommand = NextIntervalCommand;

            toolbar.AcceptStartDateCommand = AcceptStartDateCommand;
            toolbar.AcceptEndDateCommand = AcceptEndDateCommand;
        }

        /// <summary>
        /// Routes the trial control's buy button to the billing command, with its network check.
        /// </summary>
        protected void InitTrialControl(ReportsTrialControl ctrlTrial)
        {
            ctrlTrial.BtnBuy.Command = GoToBillingCommand;
        }

        #endregion
    }
}
