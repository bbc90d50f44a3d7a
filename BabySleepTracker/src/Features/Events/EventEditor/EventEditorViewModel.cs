/*
 * Handles adding or editing a single event. On appearing it loads an event from the navigation
 * parameters and splits it into separate date, time and UTC offset fields, then works out which
 * category is selected. On save it joins those fields back into offset-aware start and end values,
 * validates them and writes the event through the repository. Once initialization is complete, the
 * EndDate and EndTime setters fill in each other's missing half. The commands use InputTransparent
 * as a busy flag, so a second tap is ignored while a popup or save is running.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using BabySleepTracker.Features.Events.Infrastructure;
using BabySleepTracker.Infrastructure;
using BabySleepTracker.Infrastructure.Data.Repositories.Children;
using BabySleepTracker.Infrastructure.Data.Repositories.Events;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Navigation;
using BabySleepTracker.Infrastructure.Preferences;
using BabySleepTracker.Infrastructure.Services;
using BabySleepTracker.Infrastructure.ViewModels;
using BabySleepTracker.Models.Common.EventAggregator.Widget;
using BabySleepTracker.Models.Db.DataSync;
using BabySleepTracker.Models.Dto.Events;
using BabySleepTracker.Resources;
using Xamarin.Forms;

namespace BabySleepTracker.Features.Events.EventEditor
{
    public sealed class EventEditorViewModel : ViewModelBase
    {
        /// <summary>
        /// Holds the event loaded from navigation. DbId 0 means a new event for the button text,
        /// page title, saved category preference and widget prompt, while IsNew controls how the
        /// fields are loaded and whether the old month's key is queued.
        /// </summary>
        private EventDto _originalItem = new EventDto();

        /// <summary>
        /// Key into EventCategoryRepository.Cache. It is kept across appearances, so a category
        /// picked in the popup is not overwritten by the original item's CategoryId.
        /// </summary>
        private string _selectedEventCategoryId;
        /// <summary>
        /// Is true only while OnResetEndTime runs. The EndTime and EndDate setters check it before
        /// filling in the other half.
        /// </summary>
        private bool _isResetting;

        private string _selectedEventCategoryText;
        private TimeSpan _startTime;
        private DateTime _startDate;
        private TimeSpan _startOffset;
        private TimeSpan? _endTime;
        private DateTime? _endDate;
        private TimeSpan _endOffset;
        private string _comment;

        private readonly ICacheService _cacheService = DependencyContainer.Current.Resolve<ICacheService>();
        private readonly IEventRepository _eventRepository = DependencyContainer.Current.Resolve<IEventRepository>();

        #region Overrides

        public override async Task OnAppearingAsync(IDictionary<string, object> navParameters)
        {
            // Fields reload only on the first appearance or when another page set
            // NeedRefreshDataKey. In every other case the values already being edited are kept.
            if (navParameters.ContainsKey(NeedRefreshDataKey) || !IsInitCompleted)
            {
                ShowAnimation();
                _originalItem = ParseNavParameters(navParameters, EventEditorPage.EventKey, new EventDto());
                // A new event starts at the current time of day on the date selected in the cache,
                // and both offsets use the selected time zone. End date and time stay null.
                if (_originalItem.IsNew)
                {
                    StartTime = TimeZoneHelper.Now().TimeOfDay;
                    StartDate = _cacheService.SelectedDate.Date;

                    StartOffset = TimeZoneHelper.SelectedOffset;
                    EndOffset = TimeZoneHelper.SelectedOffset;
                }
                else
                {
                    // An existing event is split into local date and time parts. If End is null,
                    // the end fields stay unset and EndOffset falls back to the start offset.
                    StartTime = _originalItem.Start.TimeOfDay;
                    StartDate = _originalItem.Start.Date;
                    if (_originalItem.End != null)
                    {
                        EndTime = _originalItem.End.Value.TimeOfDay;
                        EndDate = _originalItem.End.Value.Date;
                    }
                    StartOffset = _originalItem.Start.Offset;
                    EndOffset = _originalItem.End?.Offset ?? _originalItem.Start.Offset;
                }

                Comment = _originalItem.Comment;
                
                HideAnimation();
                // This is set only after all fields are assigned. During the first load
                // IsInitCompleted is still false, so the end setters return before filling in any
                // defaults.
                IsInitCompleted = true;
            }

            OnPropertyChanged(nameof(ButtonText));
            OnPropertyChanged(nameof(PageTitle));
            
            // The category is resolved in this order: the last category saved from this editor
            // (only when DbId is 0), then the already selected id, then the original item's
            // CategoryId, and finally the first cache entry.
            if (_originalItem.DbId == 0 && !string.IsNullOrWhiteSpace(EventPreferences.LastSelectedEventTypeNew)) // for new event
            {
                _selectedEventCategoryId = EventPreferences.LastSelectedEventTypeNew;
            }

            if (_selectedEventCategoryId == null)
            {
                _selectedEventCategoryId = _originalItem.CategoryId;
            }
            
            // If the cache is empty, the id and text stay as they are. An id that is not found in
            // the cache is replaced by the first entry so that the id and text stay in step.
            if (EventCategoryRepository.Cache.Any())
            {
                // Set default event type
                var firstEventType = EventCategoryRepository.Cache.First();

                _selectedEventCategoryId ??= firstEventType.Key;

                // Try to set last log or first
                if (EventCategoryRepository.Cache.TryGetValue(_selectedEventCategoryId, out var eventCategory))
                {
                    SelectedEventCategoryText = eventCategory.Text;
                }
                else
                {
                    _selectedEventCategoryId = firstEventType.Key;
                    SelectedEventCategoryText = firstEventType.Value.Text;
                }
            }
            
            await base.OnAppearingAsync(navParameters);
        }
        #endregion

        #region Commands

        /// <summary>
        /// These are expression-bodied properties, so CommandHelper.Create is called on every read
        /// of a command property.
        /// </summary>
        public ICommand ResetEndTimeCommand => CommandHelper.Create(OnResetEndTime);
        public ICommand SetEndTimeToNowCommand => CommandHelper.Create(OnSetEndTimeToNow);
        public ICommand SelectEventTypeCommand => CommandHelper.Create(OnSelectEventType);

        public ICommand ResetCommentCommand => CommandHelper.Create(OnResetComment);

        public ICommand SaveCommand => CommandHelper.Create(OnSave);

        public ICommand ShowStartOffsetPopupCommand => CommandHelper.Create(OnShowStartOffsetPopup);
        public ICommand ShowEndOffsetPopupCommand => CommandHelper.Create(OnShowEndOffsetPopup);

        #endregion

        #region Methods

        /// <summary>
        /// Backing fields are written directly and notifications are raised by hand, so neither end
        /// setter runs its fill-in logic. MaximumStartDate is raised because once EndDate is null
        /// it falls back to today.
        /// </summary>
        private void OnResetEndTime()
        {
            _isResetting = true;
            
            _endTime = null;
            OnPropertyChanged(nameof(EndTime));

            _endDate = null;
            OnPropertyChanged(nameof(EndDate));
            OnPropertyChanged(nameof(MaximumStartDate));

            _isResetting = false;
        }

        /// <summary>
        /// EndDate is set first. Its setter fills in a default time while _endTime is null, and the
        /// EndTime assignment then overwrites it. Because _endDate is already set at that point,
        /// the EndTime setter leaves the date alone.
        /// </summary>
        private void OnSetEndTimeToNow()
        {
            EndDate = TimeZoneHelper.Now().Date;
            EndTime = TimeZoneHelper.Now().TimeOfDay;
        }

        private async Task OnSelectEventType()
        {
            if (InputTransparent)
            {
                return;
            }

            InputTransparent = true;

            // The flag stays set while the popup is open. If the returned id is missing from the
            // cache, the id still changes but the displayed text keeps its old value.
            var (isOk, id) = await PopupManager.ShowEventCategoryPopup(_selectedEventCategoryId);
            if (isOk)
            {
                _selectedEventCategoryId = id;

                if (EventCategoryRepository.Cache.TryGetValue(_selectedEventCategoryId, out var eventCategory))
                {
                    SelectedEventCategoryText = eventCategory.Text;
                }
            }

            InputTransparent = false;
        }

        private void OnResetComment()
        {
            if (InputTransparent)
            {
                return;
            }

            InputTransparent = true;
            Comment = string.Empty;
            InputTransparent = false;
        }

        /// <summary>
        /// The busy check blocks repeated taps before ShowAnimation runs. If validation fails, the
        /// error is shown and nothing is stored.
        /// </summary>
        private async Task OnSave()
        {
            if (InputTransparent)
            {
                return;
            }
            
            ShowAnimation();

            var validationResult = Validate();
            if (!string.IsNullOrEmpty(validationResult))
            {
                await PopupManager.ShowErrorAsync(validationResult);
                HideAnimation();
                return;
            }

            // Saved before persisting. The next new event then opens with this category.
            EventPreferences.LastSelectedEventTypeNew = _selectedEventCategoryId;

            // Captured before AddOrUpdate runs, so it reflects whether this save creates the
            // event.
            var isNewEvent = _originalItem.DbId == 0;

            var eventForSave = new EventDto
            {
                DbId = _originalItem.DbId,
                ChildId = ChildrenRepository.Cache.DbId,
                ChildIdForSync = ChildrenRepository.Cache.SyncId,
                Comment = Comment,
                CategoryId = _selectedEventCategoryId
            };

            // Date and time are recombined as a local value with TrimSeconds applied, then
            // converted using the chosen StartOffset.
            var startDateTime = StartDate.Date.Add(StartTime).TrimSeconds();
            eventForSave.Start = TimeZoneHelper.FromLocal(startDateTime, StartOffset);

            // End is written only when both parts are present. Otherwise the saved event has a
            // null End.
            if (EndTime.HasValue && EndDate.HasValue)
            {
                var endDateTime = EndDate.Value.Date.Add(EndTime.Value).TrimSeconds();
                eventForSave.End = TimeZoneHelper.FromLocal(endDateTime, EndOffset);
            }

            // The repository write and key queuing run on a thread-pool thread through Task.Run,
            // and the method awaits them before moving on.
            await Task.Run(() =>
            {
                _eventRepository.AddOrUpdate(eventForSave, true);

                // Only events whose _originalItem.IsNew is false are handled here. When the saved
                // start falls in a different year and month than the original start, that month's
                // events key is also queued for sync and migration.
                if (!_originalItem.IsNew && !DateTimeOffsetHelper.IsEqualsByYearAndMonth(eventForSave.Start, _originalItem.Start))
                {
                    SyncKeysHelper.AddKey(DataSyncKeys.GetEventsKey(_originalItem.Start));
                    MigrationDataKeysHelper.AddKey(DataSyncKeys.GetEventsKey(_originalItem.Start));
                }
            });

            // The widget suggestion is offered only for events created by this save.
            if (isNewEvent)
            {
                await WidgetHelper.SuggestEnableWidgetAsync2();
            }

            EventAggregator.SendMessage(new AndroidEventsWidgetUpdateMessage());

            // Sets NeedRefreshDataKey for the list and stats pages. This is the same key this view
            // model checks when it appears.
            NavigationHelper.Add("EventListPage", NeedRefreshDataKey);
            NavigationHelper.Add("SleepStatsPage", NeedRefreshDataKey);
            
            await Shell.Current.GoBack();
            
            // The loading animation is hidden only after navigation back has completed.
            HideAnimation();
        }
        
        private async Task OnShowStartOffsetPopup()
        {
            if (InputTransparent)
            {
                return;
            }

            InputTransparent = true;

            // StartOffset changes only when the popup is confirmed. Cancelling keeps the current
            // offset.
            var (isOk, result) = await PopupManager.ShowTimeZonePopupAsync(StartOffset);
            if (isOk)
            {
                StartOffset = result;
            }
            
            InputTransparent = false;
        }

        private async Task OnShowEndOffsetPopup()
        {
            if (InputTransparent)
            {
                return;
            }

            InputTransparent = true;

            // EndOffset changes only when the popup is confirmed. It is independent of
            // StartOffset, so start and end can use different offsets.
            var (isOk, result) = await PopupManager.ShowTimeZonePopupAsync(EndOffset);
            if (isOk)
            {
                EndOffset = result;
            }
            
            InputTransparent = false;
        }

        #endregion
        
        #region Properties

        /// <summary>
        /// Read from preferences on every access, not cached.
        /// </summary>
        public bool WithTimeZones => DateAndTimePreferences.TimeZone_EnabledInEditors;

        public string SelectedEventCategoryText
        {
            get => _selectedEventCategoryText;
            private set => SetProperty(ref _selectedEventCategoryText, value);
        }

        public TimeSpan StartTime
        {
            get => _startTime;
            set
            {
                // DefaultEndTime is derived from StartTime, so it is notified together with it.
                SetProperty(ref _startTime, value);
                OnPropertyChanged(nameof(DefaultEndTime));
            }
        }

        public DateTime StartDate
        {
            get => _startDate;
            set
            {
                // DefaultEndDate is derived from StartDate, so it is notified together with it.
                SetProperty(ref _startDate, value);
                OnPropertyChanged(nameof(DefaultEndDate));
            }
        }

        public TimeSpan StartOffset
        {
            get => _startOffset;
            set => SetProperty(ref _startOffset, value);
        }

        /// <summary>
        /// Start cannot be later than the end date. If there is no end date, the limit is today.
        /// </summary>
        public DateTime MaximumStartDate => EndDate ?? TimeZoneHelper.Now().Date;

        // Cases -
        // 1) End time is null
        // 2) End time is fixed value and date is null - need to change / check date
        // 3) End time is fixed value and date is not null
        public TimeSpan? EndTime
        {
            get => _endTime;
            set
            {
                // After initialization, if the end date is unset, it is inferred from the start
                // date. One day is added when the end time is earlier than the start time and the
                // start date is before today, and the result is capped at today. For example,
                // start 23:30 yesterday with end 01:00 gives today, while start 23:30 today with
                // end 01:00 stays today.
                SetProperty(ref _endTime, value);

                if (!IsInitCompleted)
                {
                    return;
                }
                
                if (_endDate == null && !_isResetting)
                {
                    var now = TimeZoneHelper.Now();

                    DateTime date = StartDate.Date;

                    if (EndTime < StartTime && date.Date < now.Date)
                    {
                        date = date.AddDays(1);
                    }

                    if (date > now.Date)
                    {
                        date = now.Date;
                    }

                    _endDate = date;
                    OnPropertyChanged(nameof(EndDate));
                }
            }
        }

        public DateTime? EndDate
        {
            get => _endDate;
            set
            {
                SetProperty(ref _endDate, value);
                
                if (!IsInitCompleted)
                {
                    return;
                }

                // After initialization, if the end time is unset, it defaults to the start time
                // plus 10 minutes, capped at the current time of day. For example, start 09:00
                // gives 09:10 at noon but 09:05 if it is now 09:05.
                if (_endTime == null && !_isResetting)
                {
                    var now = TimeZoneHelper.Now();

                    var time = StartTime.Add(TimeSpan.FromMinutes(10));
                    if (time > now.TimeOfDay)
                    {
                        time = now.TimeOfDay;
                    }

                    _endTime = time;
                    OnPropertyChanged(nameof(EndTime));
                }

                // MaximumStartDate depends on EndDate, so it is notified whenever EndDate is set.
                OnPropertyChanged(nameof(MaximumStartDate));
            }
        }

        public TimeSpan EndOffset
        {
            get => _endOffset;
            set => SetProperty(ref _endOffset, value);
        }

        public TimeSpan DefaultEndTime
        {
            get
            {
                // This is the start time plus 10 minutes. It is capped at the current time only
                // when the date selected in the cache is today, so 09:00 gives 09:10 on past
                // dates.
                var value = StartTime.Add(TimeSpan.FromMinutes(10));
                var now = TimeZoneHelper.Now();
                if (_cacheService.SelectedDate.Date == now.Date && value > now.TimeOfDay)
                {
                    value = now.TimeOfDay;
                }

                return value;
            }
        }

        public DateTime DefaultEndDate
        {
            get
            {
                var now = TimeZoneHelper.Now();

                // Ten minutes are added to StartDate and only the date is kept. When StartDate is
                // midnight, as set on load, the result is StartDate itself. It is never later than
                // today.
                var value = StartDate.AddMinutes(10).Date;
                if (value > now.Date)
                {
                    value = now.Date;
                }

                return value;
            }
        }

        /// <summary>
        /// The date pickers cannot go earlier than the cached child's birthday.
        /// </summary>
        public DateTime MinimumDate => ChildrenRepository.Cache.Birthday;

        public DateTime MaximumEndDate => TimeZoneHelper.Now().Date;

        public string Comment
        {
            get => _comment;
            set => SetProperty(ref _comment, value);
        }

        public string ButtonText
        {
            get
            {
                // This property has no setter, so OnAppearingAsync raises its change notification
                // explicitly after loading.
                if (_originalItem.DbId == 0)
                {
                    return LocalizedResources.Add_Verb;
                }

                return LocalizedResources.Edit_Verb;
            }
        }

        public string PageTitle
        {
            get
            {
                if (_originalItem.DbId == 0)
                {
                    return LocalizedResources.SleepEventsEditor_Title_New;
                }

                return LocalizedResources.SleepEventsEditor_Title_Edit;
            }
        }

        #endregion

        #region Validation

        private string Validate()
        {
            // Builds start and end the same way as OnSave, but without TrimSeconds. A non-empty
            // result is treated as an error message, and null or empty means the input passed.
            var start = TimeZoneHelper.FromLocal(StartDate.Date.Add(StartTime), StartOffset);

            DateTimeOffset? end =EndTime.HasValue && EndDate.HasValue
                ? TimeZoneHelper.FromLocal(EndDate.Value.Add(EndTime.Value), EndOffset)
                : null;

            return EventsValidator.Validate(start, end, _originalItem.DbId);
        }
        
        #endregion
    }
}
