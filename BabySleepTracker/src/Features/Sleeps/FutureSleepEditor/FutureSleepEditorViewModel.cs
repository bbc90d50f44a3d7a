/*
 * Editor for planning a future sleep for the current child. The target start comes from one of two
 * tabs. Tab 0 uses the Date plus Time fields; tab 1 adds Interval to either now or the end of the
 * last finished sleep. OnAppearingAsync seeds the fields from a navigation parameter or from
 * defaults. OnSave validates the target, stores it, remembers the interval, may schedule
 * notifications, flags the sleep list for refresh and closes. InputTransparent works as a busy
 * flag, so a command started while another is running returns at once.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using BabySleepTracker.Features.Notifications.Infrastructure;
using BabySleepTracker.Features.Popups.Common;
using BabySleepTracker.Features.Popups.Models;
using BabySleepTracker.Features.Sleeps.Infrastructure;
using BabySleepTracker.Infrastructure;
using BabySleepTracker.Infrastructure.Controls.Popups;
using BabySleepTracker.Infrastructure.Data.Repositories.Children;
using BabySleepTracker.Infrastructure.Data.Repositories.Sleeps;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Factories;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Interfaces;
using BabySleepTracker.Infrastructure.Navigation;
using BabySleepTracker.Infrastructure.Preferences;
using BabySleepTracker.Infrastructure.Services;
using BabySleepTracker.Infrastructure.ViewModels;
using BabySleepTracker.Models.Common;
using BabySleepTracker.Models.Common.EventAggregator.Widget;
using BabySleepTracker.Models.Db.Sleeps;
using BabySleepTracker.Models.Dto.Planning;
using BabySleepTracker.Models.Dto.Sleep;
using BabySleepTracker.Resources;
using NodaTime;
using Xamarin.Forms;
using DateTimeOffset = System.DateTimeOffset;

namespace BabySleepTracker.Features.Sleeps.FutureSleepEditor
{
    public sealed class FutureSleepEditorViewModel : ViewModelBase
    {
        /// <summary>
        /// DbId of the sleep being edited. It is set in OnAppearingAsync and copied into the saved
        /// DTO's DbId.
        /// </summary>
        private int _sleepId;
        /// <summary>
        /// 0 means counted from now and 1 means counted from the end of the last sleep. These match
        /// the popup item ids in OnSelectIntervalStart.
        /// </summary>
        private int _selectedIntervalType;
        
        public FutureSleepEditorViewModel()
        {
            _sleepRepository = DependencyContainer.Current.Resolve<ISleepRepository>();
            _sleepPlaceFacade = DependencyContainer.Current.Resolve<ISleepPlaceFacade>();
            _planningSleepRepository = DependencyContainer.Current.Resolve<IPlanningSleepRepository>();
            _notificationsFacade = DependencyContainer.Current.Resolve<INotificationsFacade>();
            
            Tabs = new ObservableCollection<ISelectable<int>>();
            
            // Initial values until OnAppearingAsync reassigns them. Adding the hour before taking
            // Date matters: at 23:30 this gives date tomorrow and time 00:30.
            _time = NodaTimeHelper.Now.AddHours(1).TimeOfDay;
            _date = NodaTimeHelper.Now.AddHours(1).Date;

            // Order matters because IsFirstTabActive reads Tabs[0] as the Date tab.
            Tabs.Add(new SelectableItem<int>(0, LocalizedResources.Date, isSelected: true) { TapCommand = TabSelectionChangeCommand });
            Tabs.Add(new SelectableItem<int>(1, LocalizedResources.Interval) { TapCommand = TabSelectionChangeCommand });
            
            UiListHelper.SetFirstAndLast(Tabs);
        }
        
        private readonly ISleepRepository _sleepRepository;  
        private readonly ISleepPlaceFacade _sleepPlaceFacade;
        private readonly IPlanningSleepRepository _planningSleepRepository; 
        private readonly INotificationsFacade _notificationsFacade;

        #region Tabs

        public ObservableCollection<ISelectable<int>> Tabs { get; }
        
        /// <summary>
        /// Each read creates a new command; the constructor reads it once per tab.
        /// </summary>
        private ICommand TabSelectionChangeCommand => CommandHelper.Create<ISelectable<int>>(OnTabSelectionChange);
        
        public bool IsFirstTabActive => Tabs[0].IsSelected;

        #endregion
        
        #region Commands

        public ICommand SelectIntervalStartCommand => CommandHelper.Create(OnSelectIntervalStart);
        
        public ICommand SaveCommand => CommandHelper.Create(OnSave);

        public ICommand SelectSleepPlaceCommand => CommandHelper.Create(OnSelectSleepPlace);
        
        #endregion
        
        #region Command handlers

        /// <summary>
        /// The busy flag is set and cleared synchronously around the selection change, so taps
        /// arriving during another command are ignored.
        /// </summary>
        private void OnTabSelectionChange(ISelectable<int> item)
        {
            if (item == null)
                return;
            
            if (InputTransparent)
                return;
            
            InputTransparent = true;
            
            item.SetSelection(Tabs);
            
            // The IntervalString preview depends on which tab is active, so it is raised again
            // here.
            OnPropertyChanged(nameof(IsFirstTabActive));
            OnPropertyChanged(nameof(IntervalString));
            
            InputTransparent = false;
        }
        
        private async Task OnSelectIntervalStart()
        {
            if (InputTransparent)
                return;
            
            InputTransparent = true;

            // The current interval type is pre-checked in the popup.
            var config = new SingleSelectionPopupConfig(LocalizedResources.Notifications_StartingPoint)
            {
                Items =
                {
                    new SelectableItem<int>(0, LocalizedResources.StartingPoint_FromNow) { IsSelected = _selectedIntervalType == 0 },
                    new SelectableItem<int>(1, LocalizedResources.StartingPoint_FromLastSleep) { IsSelected = _selectedIntervalType == 1 }
                }
            };
            
            var result = await PopupManager.ShowPopupAsync<ISelectable>(new SingleSelectionPopup(config));

            // A dismissed popup keeps the previous type. The cast relies on the popup returning
            // one of the SelectableItem<int> entries built above.
            if (result.IsConfirmed)
            {
                var selectedIntervalType = ((ISelectable<int>)result.Result).Id;
                _selectedIntervalType = selectedIntervalType;
                
                OnPropertyChanged(nameof(SelectedIntervalType));
                OnPropertyChanged(nameof(IntervalString));
            }
            
            // Cleared whether or not the popup was confirmed.
            InputTransparent = false;
        }

        private async Task OnSelectSleepPlace()
        {
            if (InputTransparent)
                return;
            
            InputTransparent = true;

            // Passes the current place id, or null when none is set.
            var (result, placeId) = await PopupManager.ShowPlacesPopupAsync(SleepPlace?.Id);
            if (result)
            {
                // A confirmed selection with an empty id, or with an id missing from the place
                // cache, clears the place.
                if (!string.IsNullOrEmpty(placeId)
                    && PlaceRepository.Cache.TryGetValue(placeId, out var dto))
                {
                    SleepPlace = new(dto.SyncId, dto.Text);
                }
                else
                    SleepPlace = null;
            }
            
            InputTransparent = false;
        }

        private async Task OnSave()
        {
            if (InputTransparent)
                return;
            
            ShowAnimation();

            DateTimeOffset futureDateTimeOffset;
            // Example on the interval tab with type 1: if the last sleep ended at 14:10 and
            // Interval is 2:30, the target is 16:40. With no finished sleep, the base falls back
            // to now.
            if (IsFirstTabActive)
            {
                futureDateTimeOffset = TimeZoneHelper.FromLocal(Date.Add(Time));
            }
            else
            {
                var now = TimeZoneHelper.Now();
                var baseTime = _selectedIntervalType == 0
                    ? now
                    : GetLastSleep()?.End ?? now;
                
                futureDateTimeOffset = baseTime.Add(Interval);
            }
            
            // A non-empty message means the target is rejected. The error is shown, the animation
            // stops and nothing is saved.
            var validationMessage = FutureSleepsValidator.Validate(futureDateTimeOffset);
            if (!string.IsNullOrEmpty(validationMessage))
            {
                await PopupManager.ShowErrorAsync(validationMessage);
                HideAnimation();
                
                return;
            }
            
            // The child ids come from ChildrenRepository.Cache. The start is stored without
            // seconds.
            var sleep = new FutureSleepDto
            {
                DbId = _sleepId,
                ChildId = ChildrenRepository.Cache.DbId,
                ChildIdForSync = ChildrenRepository.Cache.SyncId,

                Start = futureDateTimeOffset.TrimSeconds(),
                PlaceId = SleepPlace?.Id
            };
            
            _planningSleepRepository.AddOrUpdate(sleep);

            // OnAppearingAsync reads this value as the default Interval for the next new sleep.
            FutureSleepPreferences.LastIntervalInput = Interval.TimeSpanToString();
            
            // The permission check is awaited last, so && short-circuiting skips it unless both
            // feature flags are on.
            if (AppFeatures.WithNotifications
                && AppFeatures.IsPaidVersion
                && await PermissionHelper.CheckNotificationsAsync())
                await _notificationsFacade.ProcessFutureSleepAsync(ChildrenRepository.Cache.SyncId);
            
            NavigationHelper.Add("SleepListPage", NeedRefreshDataKey);
            EventAggregator.SendMessage(new UpdateSleepWidgetMessage());
            CloseCommand.Execute(null);
            
            // Called after CloseCommand, so the animation stays up until closing has been
            // requested.
            HideAnimation();
        }
        
        #endregion

        #region Properties

        /// <summary>
        /// Without a navigation parameter, a new DTO is used. New sleeps start one hour from now
        /// with the last saved interval and the default place, which is fetched through Task.Run.
        /// Edited sleeps take their stored start and place, and Interval is derived from now and
        /// that start. The fields are assigned directly, which bypasses the setters.
        /// </summary>
        public override async Task OnAppearingAsync(IDictionary<string, object> navParameters)
        {
            var sleepToEdit = ParseNavParameters<FutureSleepDto>(navParameters, FutureSleepEditorPage.SleepToEditKey)
                ?? new FutureSleepDto();
            _sleepId = sleepToEdit.DbId;
            
            string placeId;
            var now = TimeZoneHelper.Now();
            if (sleepToEdit.IsNew)
            {
                _time = now.AddHours(1).TimeOfDay;
                _date = now.AddHours(1).Date;
                
                _interval = FutureSleepPreferences.LastIntervalInput.StringToTimeSpan();
                
                placeId = await Task.Run(() => _sleepPlaceFacade.GetDefaultSleepPlace());
            }
            else
            {
                _time = sleepToEdit.Start.TimeOfDay;
                _date = sleepToEdit.Start.Date;
                
                _interval = TimeSpanHelper.GetDuration(now, sleepToEdit.Start);
                
                placeId = sleepToEdit.PlaceId;
            }
            
            // The place is set only when places are enabled and the id is in the cache. Otherwise
            // SleepPlace keeps its previous value.
            if (AppFeatures.WithPlaces
                && !string.IsNullOrEmpty(placeId)
                && PlaceRepository.Cache.TryGetValue(placeId, out var dto))
            {
                SleepPlace = new(dto.SyncId, dto.Text);
            }
            
            // Raised by hand because the backing fields were written directly above.
            OnPropertyChanged(nameof(Time));
            OnPropertyChanged(nameof(Date));
            OnPropertyChanged(nameof(Interval));
            OnPropertyChanged(nameof(IntervalString));
        }

        public bool WithTimeZones => DateAndTimePreferences.TimeZone_EnabledInEditors;

        private TimeSpan _time;
        public TimeSpan Time
        {
            get => _time;
            set
            {
                // IntervalString is raised as well because the preview depends on Date and Time.
                SetProperty(ref _time, value);
                OnPropertyChanged(nameof(IntervalString));
            }
        }
        
        private DateTime _date;
        public DateTime Date
        {
            get => _date;
            set
            {
                SetProperty(ref _date, value);
                OnPropertyChanged(nameof(IntervalString));
            }
        }

        public DateTime MaximumDate => NodaTimeHelper.Today.AddDays(1);
        
        private TimeSpan _interval;
        public TimeSpan Interval
        {
            get => _interval;
            set
            {
                SetProperty(ref _interval, value);
                OnPropertyChanged(nameof(IntervalString));
            }
        }
        
        /// <summary>
        /// Recomputed on every read. On the interval tab with type 1, each read queries the sleep
        /// repository through GetLastSleep.
        /// </summary>
        public FormattedString IntervalString => CalculatePeriodBetweenDates();
        
        #region Sleep place

        private SelectableItem<string> _sleepPlace;
        public SelectableItem<string> SleepPlace
        {
            get => _sleepPlace;
            private set
            {
                SetProperty(ref _sleepPlace, value);
                // SleepPlaceString is derived from SleepPlace, so it is raised alongside it.
                OnPropertyChanged(nameof(SleepPlaceString));
            }
        }
        
        #endregion
        
        /// <summary>
        /// Any value other than 0 shows the from-last-sleep label.
        /// </summary>
        public string SelectedIntervalType =>
            _selectedIntervalType == 0
                ? LocalizedResources.StartingPoint_FromNow
                : LocalizedResources.StartingPoint_FromLastSleep;
        
        public string SleepPlaceString => SleepPlace?.Text ?? string.Empty;
        
        #endregion
        
        #region Methods

        /// <summary>
        /// Repeats OnSave's target calculation, so the preview and the saved start stay equal only
        /// while both use the same rules. The output is three spans: bold day and month, ", ", then
        /// bold time.
        /// </summary>
        private FormattedString CalculatePeriodBetweenDates()
        {
            var formattedString = new FormattedString();
            
            var now = TimeZoneHelper.Now();
            var futureDateTimeOffset = IsFirstTabActive
                ? TimeZoneHelper.FromLocal(Date.Add(Time))
                : (_selectedIntervalType == 0 ? now : GetLastSleep()?.End ?? now).Add(Interval);
            
            formattedString.Spans.Add(SpanFactory.Secondary(futureDateTimeOffset.DayMonthFull(), FontSizes.Hint, FontAttributes.Bold));
            formattedString.Spans.Add(SpanFactory.Secondary(", ", FontSizes.Hint));
            formattedString.Spans.Add(SpanFactory.Secondary(futureDateTimeOffset.Time(), FontSizes.Hint, FontAttributes.Bold));

            return formattedString;
        }

        /// <summary>
        /// Considers only sleeps with an EndTime and takes the one with the latest StartTime, not
        /// the latest end. Returns null when no sleep has ended.
        /// </summary>
        private SleepDto GetLastSleep()
        {
            var sleep = _sleepRepository.Table()
                .Where(x => x.EndTime != default(DateTime?))
                .OrderByDescending(x => x.StartTime)
                .FirstOrDefault();

            return sleep == null ? null : _sleepRepository.ToDto(sleep);
        }
        
        #endregion
    }
}
