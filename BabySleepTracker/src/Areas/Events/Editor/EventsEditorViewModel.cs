/*
 * Backs the page that adds or edits one timed event for the selected child. OnAppearingAsync loads
 * the event from the navigation parameters, or starts a blank one, and splits its stored dates
 * into separate date and time fields with offsets. Once loading is done, the EndTime and EndDate
 * setters fill in each other's missing half, and _isResetting turns that off while the end is
 * being cleared. The popup commands share the InputTransparent flag as a busy guard. OnSave
 * validates the fields, builds a fresh EventDto, writes it off the UI thread, flags the list and
 * stats pages for refresh and navigates back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using BabySleepTracker.Areas.Popups.Cell;
using BabySleepTracker.Areas.Popups.Common;
using BabySleepTracker.Areas.Popups.Models;
using BabySleepTracker.Data.Infrastructure.Helpers;
using BabySleepTracker.Data.Infrastructure.Settings;
using BabySleepTracker.Data.Models.Dto.Events;
using BabySleepTracker.Data.Repositories.Events;
using BabySleepTracker.Infrastructure.Controls.Popups;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Interfaces;
using BabySleepTracker.Infrastructure.Navigation;
using BabySleepTracker.Infrastructure.Services;
using BabySleepTracker.Infrastructure.ViewModels;
using BabySleepTracker.Models.Messages.Widget;
using BabySleepTracker.Resources;
using Xamarin.Forms;

namespace BabySleepTracker.Areas.Events.Editor
{
    public sealed class EventsEditorViewModel : ViewModelBase
    {
        /// <summary>
        /// Event being edited. A DbId of 0 means a new event, and that choice drives ButtonText,
        /// PageTitle, the default category and whether OnSave treats the save as a creation.
        /// </summary>
        private EventDto _originalItem = new EventDto();
        private readonly IEventRepository _eventRepository;
        private readonly IEventCategoryService _eventCategoryService;
        private readonly IEventCategoryRepository _eventCategoryRepository;
        /// <summary>
        /// True only while OnResetEndTime runs, so the end setters do not refill values that are
        /// being cleared on purpose.
        /// </summary>
        private bool _isResetting;

        #region Overrides of ViewModelBase

        public override async Task OnAppearingAsync(IDictionary<string, object> navParameters)
        {
            // Fields are reloaded only on first appearance or when another page flagged a refresh.
            // Otherwise, returning to this page keeps whatever the user has already entered.
            if (navParameters.ContainsKey(NeedRefreshDataKey) || !IsInitCompleted)
            {
                ShowAnimation();

                // With no event key a blank EventDto is used, and the selected date then falls
                // back to that blank item's StartDate.
                _originalItem           = ParseNavParameters(navParameters, EventsEditorPage.EventKey, new EventDto());
                DateTime selectedDate = ParseNavParameters(navParameters, EventsEditorPage.DateKey, _originalItem.StartDate);
                // For an existing event the stored dates are split into date and time parts. When
                // it has no end, the end fields are left untouched, and the end offset copies the
                // start offset so the picker still has a sensible value.
                if (_originalItem.DbId != 0)
                {
                    StartTime  = _originalItem.StartDate.TimeOfDay;
                    StartDate  = _originalItem.StartDate.Date;
                    if (_originalItem.EndDate.HasValue)
                    {
                        EndTime = _originalItem.EndDate.Value.TimeOfDay;
                        EndDate = _originalItem.EndDate.Value.Date;
                    }

                    StartOffset = _originalItem.StartOffset;
                    EndOffset = _originalItem.EndDate.HasValue ? _originalItem.EndOffset : _originalItem.StartOffset;
                }
                else
                {
                    // A new event starts at the current time of day on the requested date, with
                    // both offsets taken from the selected time zone.
                    StartTime   = NodaTimeHelper.Now.TimeOfDay;
                    StartDate   = selectedDate;
                    StartOffset = TimeZoneHelper.SelectedTimeZone;
                    EndOffset   = TimeZoneHelper.SelectedTimeZone;
                }

                Comment     = _originalItem.Comment;
                
                HideAnimation();
                IsInitCompleted = true;
            }
            
            OnPropertyChanged(nameof(ButtonText));
            OnPropertyChanged(nameof(PageTitle));
            
            // This runs on every appearance, outside the reload check. New events get the last
            // category saved, and existing events get their own category.
            int selectedCategory = _originalItem.DbId == 0 ? EventSettings.LastSelectedEventType : _originalItem.CategoryId;
            SelectedEventType       = selectedCategory;
            SelectedEventTypeString = _eventCategoryService.GetEventCategoryName(selectedCategory);

            await base.OnAppearingAsync(navParameters);
        }

        #endregion
        
        public EventsEditorViewModel()
        {
            _eventRepository = DependencyContainer.Current.Resolve<IEventRepository>();
            _eventCategoryService = DependencyContainer.Current.Resolve<IEventCategoryService>();
            _eventCategoryRepository = DependencyContainer.Current.Resolve<IEventCategoryRepository>();
        }

        #region Commands

        /// <summary>
        /// Each of these is expression-bodied, so every read of the property builds a new command
        /// through CommandHelper.Create.
        /// </summary>
        public ICommand ResetEndTimeCommand => CommandHelper.Create(OnResetEndTime);
        public ICommand SetEndTimeToNowCommand => CommandHelper.Create(OnSetEndTimeToNow);
        public ICommand SelectEventTypeCommand => CommandHelper.Create(OnSelectEventType);
        public ICommand ResetCommentCommand => CommandHelper.Create(OnResetComment);
        public ICommand SaveCommand => CommandHelper.Create(OnSave);

        public ICommand ShowStartOffsetPopupCommand => CommandHelper.Create(OnShowStartOffsetPopup);
        public ICommand ShowEndOffsetPopupCommand => CommandHelper.Create(OnShowEndOffsetPopup);

        /// <summary>
        /// The backing fields are written directly so the setters' auto-fill does not run.
        /// _isResetting also covers any setter that bindings call in response to the notifications.
        /// MaximumStartDate is raised because it falls back to today once EndDate is null.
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

        private void OnSetEndTimeToNow()
        {
            // EndDate is set first. It may briefly fill _endTime with StartTime plus 10 minutes,
            // which the next line overwrites. Because EndDate is then non-null, the EndTime setter
            // does not recompute the date.
            EndDate = NodaTimeHelper.Today;
            EndTime = NodaTimeHelper.Now.TimeOfDay;
        }

        private async Task OnSelectEventType()
        {
            // InputTransparent acts as a busy flag, so a second tap cannot open another popup
            // while one is pending.
            if (InputTransparent)
                return;

            InputTransparent = true;

            // Categories are read on a background thread, then listed by their Order with the
            // current category pre-selected.
            IEnumerable<EventCategoryDto> categories = await Task.Run(() =>
            {
                return _eventCategoryRepository.All();
            });

            var popupConfig = new SingleSelectionPopupConfig(LocalizedResources.Event_Category)
            {
                CellTemplate = new DataTemplate(typeof(EventCategorySelectableCell))
            };

            foreach (EventCategoryDto category in categories.OrderBy(x => x.Order))
            {
                popupConfig.Items.Add(new EventCategorySelectableItem(category)
                {
                    IsSelected = category.DbId == SelectedEventType
                });   
            }
            
            var popup = new SingleSelectionPopup(popupConfig);
            var result = await PopupManager.ShowPopupAsync<ISelectable>(popup);

            if (!result.IsDismissed)
            {
                // The chosen item is read as ISelectable<int> to get the category id, and its Text
                // gives the display name.
                ISelectable<int> selectedItem = (ISelectable<int>)result.Result;

                SelectedEventType       = selectedItem.Id;
                SelectedEventTypeString = selectedItem.Text;
            }

            InputTransparent = false;
        }

        private void OnResetComment()
        {
            if (InputTransparent)
                return;

            InputTransparent = true;

            Comment = string.Empty;

            InputTransparent = false;
        }

        private async Task OnSave()
        {
            if (InputTransparent)
                return;

            // Validation runs before anything is stored. On failure the error popup is shown and
            // the spinner is hidden. The last-used category is remembered only after validation
            // passes.
            ShowAnimation();
            
            string validationMessage = Validate();
            if (!string.IsNullOrEmpty(validationMessage))
            {
                await PopupManager.ShowErrorAsync(validationMessage);
                HideAnimation();
                return;
            }
            
            EventSettings.LastSelectedEventType = SelectedEventType;

            bool isNewEvent = _originalItem.DbId == 0;
            
            // Carrying over DbId lets AddOrUpdate tell an edit (non-zero) from a new row (0). Each
            // date is rebuilt from its date part plus its time part and passed through
            // DateHelper.RoundDate.
            var newEvent = new EventDto
            {
                DbId        = _originalItem.DbId,
                StartDate   = DateHelper.RoundDate(StartDate.Date.Add(StartTime)),
                StartOffset = StartOffset,
                ChildId     = AppSettings.SelectedChildId,
                Comment     = Comment,
                CategoryId  = SelectedEventType,
            };
            
            // The end is stored only when both halves are set. Otherwise the new DTO keeps its
            // default end values.
            if (EndTime != null && EndDate != null)
            {
                newEvent.EndDate = DateHelper.RoundDate(EndDate.Value.Date.Add(EndTime.Value));
                newEvent.EndOffset = EndOffset;
            }

            await Task.Run(() => _eventRepository.AddOrUpdate(newEvent));
            
            // The widget suggestion is made only when an event is first created, not on edits.
            if (isNewEvent)
                await WidgetHelper.SuggestEnableWidgetAsync2();

            EventAggregator.SendMessage(new AndroidEventsWidgetUpdateMessage());

            // The target pages are flagged before going back, so their own appearance handlers see
            // NeedRefreshDataKey and reload, the same check used at the top of this class.
            NavigationHelper.Add("EventsListPage", NeedRefreshDataKey);
            NavigationHelper.Add("SleepStatsPage", NeedRefreshDataKey);
            await Shell.Current.GoBack();
            HideAnimation();
        }

        private async Task OnShowStartOffsetPopup()
        {
            if (InputTransparent)
                return;

            InputTransparent = true;

            // Only a confirmed choice changes the offset. Dismissing the popup keeps the previous
            // value.
            PopupResult<ISelectable> selectionResult = await PopupManager.ShowTimeZonePopupAsync(StartOffset);
            if (selectionResult.IsConfirmed)
            {
                StartOffset = ((ISelectable<TimeSpan>)selectionResult.Result).Id;
            }

            InputTransparent = false;
        }
        
        private async Task OnShowEndOffsetPopup()
        {
            if (InputTransparent)
                return;

            InputTransparent = true;

            PopupResult<ISelectable> selectionResult = await PopupManager.ShowTimeZonePopupAsync(EndOffset);
            if (selectionResult.IsConfirmed)
            {
                EndOffset = ((ISelectable<TimeSpan>)selectionResult.Result).Id;
            }

            InputTransparent = false;
        }

        #endregion

        #region Properties

        public bool WithTimeZones => TimeZoneSettings.TimeZone_EnabledInEditors;
        
        private int _selectedEventType;
        /// <summary>
        /// Private and without change notification. The UI shows SelectedEventTypeString instead,
        /// so both must be updated together.
        /// </summary>
        private int SelectedEventType
        {
            get => _selectedEventType;
            set => _selectedEventType = value;
        }

        private string _selectedEventTypeString;
        public string SelectedEventTypeString
        {
            get => _selectedEventTypeString;
            private set => SetProperty(ref _selectedEventTypeString, value);
        }

        private TimeSpan _startTime;
        public TimeSpan StartTime
        {
            get => _startTime;
            set
            {
                SetProperty(ref _startTime, value);
                // DefaultEndTime is derived from StartTime, so it is raised here as well.
                OnPropertyChanged(nameof(DefaultEndTime));
            }
        }
        
        private DateTime _startDate;
        public DateTime StartDate
        {
            get => _startDate;
            set
            {
                SetProperty(ref _startDate, value);
                OnPropertyChanged(nameof(DefaultEndDate));
            }
        }
        
        private TimeSpan _startOffset;
        public TimeSpan StartOffset
        {
            get => _startOffset;
            set => SetProperty(ref _startOffset, value);
        }

        /// <summary>
        /// Keeps the start picker from passing the chosen end date, or today when there is no end.
        /// </summary>
        public DateTime MaximumStartDate => EndDate ?? NodaTimeHelper.Today;

        private TimeSpan? _endTime;
        public TimeSpan? EndTime
        {
            get => _endTime;
            set
            {
                SetProperty(ref _endTime, value);
                
                // During loading the setters only store values, so an existing event's end is not
                // altered by the auto-fill below.
                if (!IsInitCompleted)
                    return;

                // Choosing an end time with no end date infers the date. For example, start 22:30
                // and end 06:15 gives the day after the start date, while end 23:00 stays on the
                // start day. When EndTime is null the comparison is false, so the start day is
                // used.
                if (_endDate == null && !_isResetting)
                {
                    DateTime endDate = new DateTime(StartDate.Year, StartDate.Month, StartDate.Day);

                    if (EndTime < StartTime)
                        endDate = endDate.AddDays(1);
                    
                    _endDate = endDate;
                    OnPropertyChanged(nameof(EndDate));
                }
            }
        }
        
        private DateTime? _endDate;
        public DateTime? EndDate
        {
            get => _endDate;
            set
            {
                SetProperty(ref _endDate, value);
                
                if (!IsInitCompleted)
                    return;

                // Choosing an end date with no end time defaults it to 10 minutes after the start
                // time, for example 08:00 becomes 08:10.
                if (_endTime == null && !_isResetting)
                {
                    _endTime = StartTime.Add(TimeSpan.FromMinutes(10));
                    OnPropertyChanged(nameof(EndTime));
                }
                
                OnPropertyChanged(nameof(MaximumStartDate));
            }
        }

        private TimeSpan _endOffset;
        public TimeSpan EndOffset
        {
            get => _endOffset;
            set => SetProperty(ref _endOffset, value);
        }

        public TimeSpan DefaultEndTime => StartTime.Add(TimeSpan.FromMinutes(10));
        
        /// <summary>
        /// Built from StartDate alone, without StartTime.
        /// </summary>
        public DateTime DefaultEndDate => StartDate.AddMinutes(10).Date;

        /// <summary>
        /// The date pickers are bounded by the child's birthday from the in-memory cache and by
        /// today.
        /// </summary>
        public DateTime MinimumDate => InMemoryCache.Child.Birthday;

        public DateTime MaximumEndDate => NodaTimeHelper.Today;

        private string _comment;
        public string Comment
        {
            get => _comment;
            set => SetProperty(ref _comment, value);
        }

        #endregion

        /// <summary>
        /// _originalItem changes without notification, so OnAppearingAsync raises ButtonText and
        /// PageTitle explicitly.
        /// </summary>
        public string ButtonText => _originalItem.DbId == 0
            ? LocalizedResources.Add_Verb
            : LocalizedResources.Edit_Verb;
        
        public string PageTitle => _originalItem.DbId == 0
            ? LocalizedResources.SleepEventsEditor_Title_New
            : LocalizedResources.SleepEventsEditor_Title_Edit;

        /// <summary>
        /// Returns the first failing rule's message, or an empty string when all rules pass. The
        /// order is: start not in the future, end not in the future, end strictly after start, and
        /// duration at most 5 hours. The checks use the unrounded values that OnSave later rounds.
        /// </summary>
        private string Validate()
        {
            DateTime startDateTime = StartDate.Add(StartTime);

            if (startDateTime > NodaTimeHelper.Now)
                return LocalizedResources.EventEditor_Validation_0;

            if (EndTime != null && EndDate != null)
            {
                var endDateTime = EndDate.Value.Add(EndTime.Value);

                if (endDateTime > NodaTimeHelper.Now)
                    return LocalizedResources.EventEditor_Validation_3;

                // An end equal to the start is rejected, for example 22:00 to 22:00 on the same
                // day.
                if (endDateTime <= startDateTime)
                    return LocalizedResources.EventEditor_Validation_1;

                TimeSpan duration = TimeSpanHelper.GetDuration(startDateTime, endDateTime);
                if (duration.TotalHours > 5)
                    return LocalizedResources.EventEditor_Validation_2;
            }
            
            return string.Empty;
        }
    }
}
