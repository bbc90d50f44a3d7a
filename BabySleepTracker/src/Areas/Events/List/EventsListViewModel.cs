/*
 * Drives a day-by-day list of a child's events together with a statistics block below the events.
 * InitAsync is the central rebuild. It loads the events for SelectedDate, the selected child and
 * the category filter, wires the row commands onto each event cell, numbers the present events and
 * appends the stats cells. It then replaces Items in one step. Commands, the picker callbacks and
 * timer or child-change messages all end by calling InitAsync again. InputTransparent serves as a
 * shared busy flag: while a user action runs, further taps are ignored. _eventForTimeEdit carries
 * the edited row from opening the time picker to its TimeChanged handler.
 */
using BabySleepTracker.Areas.Base;
using BabySleepTracker.Areas.Events.List.ViewModels.Items;
using BabySleepTracker.Areas.Popups;
using BabySleepTracker.Areas.Popups.Cell;
using BabySleepTracker.Areas.Popups.Common;
using BabySleepTracker.Areas.Popups.Models;
using BabySleepTracker.Areas.Sleeps.SleepList.ViewModels.Items;
using BabySleepTracker.Infrastructure.Commands;
using BabySleepTracker.Infrastructure.Controls.Stats.Models;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Factories;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Messages;
using BabySleepTracker.Infrastructure.Services;
using BabySleepTracker.Infrastructure.ViewModels;
using BabySleepTracker.Infrastructure.ViewModels.Items.Base;
using BabySleepTracker.Infrastructure.Wrapper;
using BabySleepTracker.Resources;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using BabySleepTracker.Areas.DayNotes.Editor;
using BabySleepTracker.Areas.Events.Editor;
using BabySleepTracker.Areas.Events.List.Models;
using BabySleepTracker.Infrastructure.Controls.Pickers;
using BabySleepTracker.Infrastructure.Controls.Popups;
using BabySleepTracker.Infrastructure.Interfaces;
using BabySleepTracker.Infrastructure.Metadata;
using BabySleepTracker.Infrastructure.Models;
using BabySleepTracker.Infrastructure.Navigation;
using BabySleepTracker.Infrastructure.Settings;
using BabySleepTracker.Infrastructure.Wrapper.Base;
using BabySleepTracker.Models;
using BabySleepTracker.Models.Enums;
using BabySleepTracker.Models.Messages;
using BabySleepTracker.Models.Messages.Children;
using BabySleepTracker.Models.Messages.Widget;
using BabySleepTracker.Models.Stats.Base;
using Rg.Plugins.Popup.Services;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Essentials;
using Xamarin.Forms;
using BabySleepTracker.Areas.Popups.Models.Stats;
using BabySleepTracker.Data.Infrastructure.Helpers;
using BabySleepTracker.Data.Infrastructure.Settings;
using BabySleepTracker.Data.Models;
using BabySleepTracker.Data.Models.Db.DayNotes;
using BabySleepTracker.Data.Models.Db.Events;
using BabySleepTracker.Data.Models.Db.StatsSettings;
using BabySleepTracker.Data.Models.Dto;
using BabySleepTracker.Data.Models.Dto.DayNotes;
using BabySleepTracker.Data.Models.Dto.Events;
using BabySleepTracker.Data.Models.Dto.StatsSettings;
using BabySleepTracker.Data.Models.Enums;
using BabySleepTracker.Data.Repositories;
using BabySleepTracker.Data.Repositories.Base;
using BabySleepTracker.Data.Repositories.DayNotes;
using BabySleepTracker.Data.Repositories.Events;
using BabySleepTracker.Data.Repositories.StatsSettings;
using BabySleepTracker.Resources.Localization.Pickers;

namespace BabySleepTracker.Areas.Events.List
{
    /// <summary>
    /// View model for EventsList page
    /// </summary>
    public class EventsListViewModel : ViewModelWithStatsBase, ITimerUpdatable
    {
        /// <summary>
        /// The cache holds the selected date shared across pages; the SelectedDate setter writes to
        /// it and OnAppearingAsync reads it back.
        /// </summary>
        private readonly ICacheService _cacheService = DependencyContainer.Current.Resolve<ICacheService>();

        /// <summary>
        /// List items
        /// </summary>
        public ObservableRangeCollection<CellItemBase> Items { get; } = new ObservableRangeCollection<CellItemBase>();

        /// <summary>
        /// Starts at the current moment, time of day included, rather than midnight; code that
        /// needs only the day reads SelectedDate.Date.
        /// </summary>
        private DateTime _selectedDate = NodaTimeHelper.Now;

        /// <summary>
        /// Category ids handed to the event service when loading. This stays empty until the filter
        /// popup is first opened, and OnShowFilter treats an empty set as meaning every category.
        /// </summary>
        private IReadOnlyCollection<int> _categoriesForFilter = Array.Empty<int>();

        private readonly IEventRepository _eventRepository;
        private readonly IEventService _eventService;
        private readonly INoteRepository _noteRepository;
        private readonly IEventListSettingsRepository _eventListSettingsRepository;
        private readonly IEventCategoryRepository _eventCategoryRepository;

        /// <summary>
        /// Supplied by InitControl. The start and end time edit handlers dereference it, so
        /// InitControl must run before any time cell is tapped.
        /// </summary>
        private TimePickerControl _timePicker;
        
        /// <summary>
        /// Row whose time is being changed. OnStartTimeEdit or OnEndTimeEdit sets it before opening
        /// the picker, and the matching TimeChanged handler reads it, then resets it to null.
        /// </summary>
        private EventCellItem _eventForTimeEdit;

        private bool _isFilterActive;

        public EventsListViewModel()
        {
            _eventRepository = DependencyContainer.Current.Resolve<IEventRepository>();
            _eventService = DependencyContainer.Current.Resolve<IEventService>();
            _noteRepository = DependencyContainer.Current.Resolve<INoteRepository>();
            _eventListSettingsRepository = DependencyContainer.Current.Resolve<IEventListSettingsRepository>();
            _eventCategoryRepository = DependencyContainer.Current.Resolve<IEventCategoryRepository>();

            // The timer tick and both child-selection messages all lead to a full reload;
            // OnCleanup removes these same three subscriptions.
            EventAggregator.Subscribe<AppTimerTickMessage>(this, OnTimerTick);
            EventAggregator.Subscribe<ChildSelectionFromAvatarMessage>(this, OnChildChanged);
            EventAggregator.Subscribe<ChildSelectionFromListMessage>(this, OnChildChanged);
            
            // Registers the instance in the app's view model list only once, so a second
            // construction path does not add a duplicate entry.
            if ((Application.Current as App)?.ViewModels.Contains(this) == false)
            {
                (Application.Current as App)?.ViewModels.Add(this);
            }
        }
        
        /// <summary>
        /// Must be called from the page before the start or end time edit commands run, since both
        /// use the picker stored here.
        /// </summary>
        public void InitControl(TimePickerControl timePicker)
        {
            _timePicker = timePicker;
        }
        
        /// <inheritdoc />
        public override async Task OnAppearingAsync(IDictionary<string, object> navParameters)
        {
            // A different date in the cache means another page changed the day. Clearing
            // IsInitCompleted forces the reload below even without a refresh parameter.
            if (SelectedDate != _cacheService.SelectedDate)
            {
                IsInitCompleted = false;
                SelectedDate = _cacheService.SelectedDate;
            }

            // Reloads when a navigation parameter asks for it or when the current date has not
            // been loaded yet; otherwise the existing Items are kept as they are.
            if (navParameters.ContainsKey(ViewModelBase.NeedRefreshDataKey) || !IsInitCompleted)
            {
                ShowAnimation();
                await InitAsync();
                HideAnimation();
                IsInitCompleted = true;
            }

            // Raised on every appearance because today may have changed while the page was hidden,
            // even if SelectedDate itself did not.
            OnPropertyChanged(nameof(IsBottomButtonVisible));
        }

        public override async void OnDisappearing()
        {
            // Closes any open popups such as the context menu or text editor so they do not stay
            // on screen over another page.
            await PopupManager.ClosePopupsAsync();
        }

        /// <inheritdoc />
        public override void OnCleanup()
        {
            EventAggregator.Unsubscribe<AppTimerTickMessage>(this);
            EventAggregator.Unsubscribe<ChildSelectionFromAvatarMessage>(this);
            EventAggregator.Unsubscribe<ChildSelectionFromListMessage>(this);

            base.OnCleanup();
        }

        /// <summary>
        /// Is items list empty
        /// </summary>
        public bool IsItemsEmpty => !Items.Any();

        /// <summary>
        /// Selected date
        /// </summary>
        public DateTime SelectedDate
        {
            // The equality check compares the raw incoming value, before the clamp below is
            // applied.
            get => _selectedDate;
            set
            {
                if (_selectedDate == value)
                {
                    return;
                }

                // Future values are clamped to the current moment, not to midnight. For example,
                // at 14:30 a request for tomorrow 00:00 stores today at 14:30, so CanGoNext
                // becomes false.
                _selectedDate = value <= NodaTimeHelper.Now ? value : NodaTimeHelper.Now;

                OnPropertyChanged(nameof(SelectedDate));
                OnPropertyChanged(nameof(CanGoNext));
                OnPropertyChanged(nameof(IsBottomButtonVisible));

                // Keeps the shared cache in step, so the next OnAppearingAsync sees equal dates
                // and does not reset IsInitCompleted.
                _cacheService.SelectedDate = _selectedDate;
            }
        }

        /// <summary>
        /// True only while the selected day is before today; OnNextDay applies the same limit as
        /// its own guard.
        /// </summary>
        public bool CanGoNext => NodaTimeHelper.IsLessToday(SelectedDate.Date);

        /// <summary>
        /// The bottom action button is offered only for today's page.
        /// </summary>
        public bool IsBottomButtonVisible => NodaTimeHelper.IsToday(SelectedDate.Date);

        public bool IsFilterActive
        {
            get => _isFilterActive;
            private set => SetProperty(ref _isFilterActive, value);
        }
        
        /// <summary>
        /// Init data in view model
        /// </summary>
        private async Task InitAsync()
        {
            // Everything is collected into a local list first, so Items changes once through
            // ReplaceRange and never shows a half-built list.
            var tempItems = new List<CellItemBase>();

            // The service query runs off the UI thread. The filter array is copied with ToArray
            // before the call.
            var events = await Task.Run(() =>
                _eventService.GetEventsList(SelectedDate, AppSettings.SelectedChildId, _categoriesForFilter.ToArray()));

            foreach (var eventCell in events.OfType<EventCellItem>())
            {
                eventCell.TapCommand = ShowEventMenuCommand;
                eventCell.StopEventCommand = StopEventCommand;

                // A finished event gets separate taps for its start and its end. An active event
                // has no end yet, so a tap on its time area opens the start time editor.
                if (eventCell.EndDate != null)
                {
                    eventCell.TapOnEndTimeCommand = EndTimeEditCommand;
                    eventCell.TapOnStartCommand = StartTimeEditCommand;
                }
                else
                {
                    eventCell.TapOnEndTimeCommand = StartTimeEditCommand;
                }
            }

            // Only events with TimeState Present are numbered. Cells in other states keep whatever
            // Order the service gave them.
            ProcessNumbering(events.OfType<EventCellItem>().Where(x => x.TimeState == TimeStateEnum.Present));

            tempItems.AddRange(events);

            //stats
            var presentEvents = tempItems
                .OfType<IEvent>()
                .Where(x => x.TimeState == TimeStateEnum.Present)
                .ToArray();

            // Stats are computed from present events only. When InitStatsAsync returns nothing,
            // neither a header nor stats cells are added.
            var stats = await InitStatsAsync(presentEvents);
            if (!stats.IsNullOrEmpty())
            {
                if (DeviceHelper.IsPhone)
                {
                    // The phone header carries the list/tile toggle command; the tablet header is
                    // only a title.
                    tempItems.Add(new PhoneStatsHeader(LocalizedResources.Stats, ChangeStatsModeCommand));
                }
                else
                {
                    tempItems.Add(new TabletHeaderItem(LocalizedResources.Stats));
                }

                tempItems.AddRange(stats);
            }
            
            // The top event cell in list order is flagged IsLastEvent. ProcessNumbering counts
            // from the bottom of the list, so this same top cell receives the highest number in
            // Totally mode.
            var firstEvent = tempItems.OfType<EventCellItem>().FirstOrDefault();
            if (firstEvent != null)
            {
                firstEvent.IsLastEvent = true;
            }

            // Runs after the stats cells are appended, so the first and last flags cover the whole
            // combined list.
            UiListHelper.SetFirstAndLast(tempItems);

            Items.ReplaceRange(tempItems);
            
            // Items is replaced without a property change on IsItemsEmpty, so the binding is
            // raised by hand.
            OnPropertyChanged(nameof(IsItemsEmpty));
        }

        /// <summary>
        /// Sets Order on each given cell according to EventSettings.EventNumberingType. It walks
        /// the sequence in reverse, so the last cell in list order is numbered 1.
        /// </summary>
        private static void ProcessNumbering(IEnumerable<EventCellItem> events)
        {
            // Example: cells A, B, C in list order become C, B, A. In Totally mode that gives C=1,
            // B=2 and A=3.
            var filtered = events.Reverse().ToArray();
            
            //if numbering disabled, show nothing
            if (EventSettings.EventNumberingType == EventNumberingTypeEnum.Disabled)
            {
                foreach (var e in filtered)
                {
                    e.Order = null;
                }
                return;
            }
            
            if (EventSettings.EventNumberingType == EventNumberingTypeEnum.Totally)
            {
                for (var i = 0; i < filtered.Length; i++)
                {
                    filtered[i].Order = i + 1;
                }
                return;
            }
            
            // Day and night events keep independent counters. For reversed cells day, night, day
            // the orders are 1, 1, 2.
            if (EventSettings.EventNumberingType == EventNumberingTypeEnum.Separated)
            {
                //original oreder is reversed before to calculate separately here
                var day = 0;
                var night = 0;
                foreach (var eventCellItem in filtered)
                {
                    if (eventCellItem.IsNight)
                    {
                        night++;
                        eventCellItem.Order = night;
                    }
                    else
                    {
                        day++;
                        eventCellItem.Order = day;
                    }
                }
                return;
            }

            // Any numbering type not handled above counts per category. For reversed category ids
            // 5, 5, 7 the orders are 1, 2, 1.
            var dictCategoryNumbering = new Dictionary<int, int>();
            foreach (var e in filtered)
            {
                // TryAdd seeds a category's counter at zero only the first time it appears, and
                // the increment that follows makes its first cell 1.
                dictCategoryNumbering.TryAdd(e.EventCategoryId, 0);
                dictCategoryNumbering[e.EventCategoryId] += 1;
                e.Order = dictCategoryNumbering[e.EventCategoryId];
            }
        }

        /// <summary>
        /// Builds stats cells from the enabled list settings only. It returns an empty list when
        /// none are enabled, and in that case the category repository is not queried.
        /// </summary>
        private async Task<IList<CellItemBase>> InitStatsAsync(IReadOnlyCollection<IEvent> events)
        {
            var result = new List<CellItemBase>(10);

            var settings = await Task.Run(() => _eventListSettingsRepository.All(x => x.IsEnabled));
            if (!settings.IsNullOrEmpty())
            {
                var allCategories = await Task.Run(() => _eventCategoryRepository.All());
                
                var stats = EventsListStatsFactory.GetEventsListStatistics(events, settings, allCategories)
                    .Select(x => new SingleStatsCellItem(x)).ToArray();
                
                // FillStatsCollection, from the base class, arranges the single stats cells for
                // display; OnChangeStatsMode calls it again when the layout mode changes.
                result.AddRange(FillStatsCollection(stats));
            }

            return result;
        }

        private void OnChildChanged()
        {
            // The reload is started on the main thread and not awaited, so the message handler
            // returns at once.
            MainThread.InvokeOnMainThreadAsync(InitAsync);
        }

        private void OnTimerTick()
        {
            // Every app timer tick rebuilds the whole list, which keeps active events' times
            // current.
            MainThread.InvokeOnMainThreadAsync(InitAsync);
        }

        #region Actions

        /// <summary>
        /// Edits an event's comment through a popup. Any popup already open, such as the context
        /// menu, is closed first.
        /// </summary>
        private async Task ShowTextEditorAsync(EventCellItem e)
        {
            await PopupManager.ClosePopupsAsync();

            if (e == null)
            {
                return;
            }

            var dialogResult = await PopupManager.ShowPopupAsync<string>(
                new MultiLineTextPopup(e.InnerItem.Comment, LocalizedResources.Comment));

            // Nothing is saved when the popup is cancelled or the text is unchanged, so no
            // database write or reload happens.
            if (!dialogResult.IsConfirmed || dialogResult.Result == e.InnerItem.Comment)
            {
                return;
            }

            e.InnerItem.Comment = dialogResult.Result;

            // The cell's own InnerItem is changed and saved here, unlike the time edits, which
            // save a clone.
            await Task.Run(() => _eventRepository.AddOrUpdate(e.InnerItem));

            await InitAsync();
        }

        /// <summary>
        /// Refresh entry point for code outside the page; the work is marshalled onto the main
        /// thread.
        /// </summary>
        public void ForceRefresh()
        {
            MainThread.InvokeOnMainThreadAsync(async () =>
            {
                // If the last recorded date is before today, the day has rolled over, so the page
                // moves to today before reloading.
                if (NodaTimeHelper.IsLessToday(LastDate))
                {
                    SelectedDate = NodaTimeHelper.Today;
                }

                await InitAsync();
            });
        }

        /// <summary>
        /// Read by ForceRefresh to detect a change of day; nothing in this class assigns it, so
        /// callers must keep it current.
        /// </summary>
        public DateTime LastDate { get; set; }

        #endregion

        #region RaiseOrientationChange

        protected override void OnOrientationChanged()
        {
            // Items are told first so they can adjust their layout before the base class handles
            // the change.
            SupportOrientationHelper.RaiseOrientationChange(Items);
            base.OnOrientationChanged();
        }

        #endregion

        #region Commands

        /// <summary>
        /// Each command property calls CommandHelper.Create again on every read, so bindings read
        /// each property once.
        /// </summary>
        public ICommand NextDayCommand => CommandHelper.Create(OnNextDay);

        public ICommand PreviousDayCommand => CommandHelper.Create(OnPreviousDay);

        public ICommand AcceptSelectedDateCommand => CommandHelper.Create(OnAcceptSelectedDate);

        /// <summary>
        /// The private commands are not bound from the page. InitAsync assigns them to each event
        /// cell and the phone stats header.
        /// </summary>
        private ICommand StartTimeEditCommand => CommandHelper.Create<EventCellItem>(OnStartTimeEdit);

        private ICommand EndTimeEditCommand => CommandHelper.Create<EventCellItem>(OnEndTimeEdit);

        private ICommand StopEventCommand => CommandHelper.Create<EventCellItem>(OnStopEvent);

        public ICommand AddEventCommand => CommandHelper.Create(OnAddEvent);

        public ICommand AddFastEventCommand => CommandHelper.Create(OnAddFastEvent);

        private ICommand ShowEventMenuCommand => CommandHelper.Create<EventCellItem>(OnShowEventMenu);
        
        public ICommand GoToEventSettingsCommand => CommandHelper.Create(() => NavigateTo("EventsSettingsPage"));
        
        /// <summary>
        /// Takes the requested mode: true means show stats as tiles.
        /// </summary>
        private ICommand ChangeStatsModeCommand => CommandHelper.Create<bool>(OnChangeStatsMode);

        /// <summary>
        /// Go to notes
        /// </summary>
        public ICommand GoToNotesCommand => CommandHelper.Create(OnGoToNotes);

        /// <summary>
        /// Go to current day
        /// </summary>
        public ICommand GoToTodayCommand => CommandHelper.Create(OnGoToToday);

        /// <summary>
        /// Select category filter
        /// </summary>
        public ICommand ShowFilterCommand => CommandHelper.Create(OnShowFilter);

        /// <summary>
        /// Go to export
        /// </summary>
        public ICommand GoToExportCommand => CommandHelper.Create(() => NavigateTo("EventsExportPage"));

        #endregion
        
        private async Task OnNextDay()
        {
            // The day after today is never loaded; the setter would clamp it anyway, and this
            // check also skips a needless reload.
            if (NodaTimeHelper.IsGreatOrEqualsToday(SelectedDate))
            {
                return;
            }

            // Stops AddDays from overflowing past the largest DateTime. OnPreviousDay has the
            // matching guard at the minimum.
            if (SelectedDate >= DateTime.MaxValue)
            {
                return;
            }

            // Busy guard: a tap that arrives while another action is still running is ignored.
            if (InputTransparent)
            {
                return;
            }

            InputTransparent = true;
            SelectedDate = SelectedDate.AddDays(1);
            await InitAsync();
            InputTransparent = false;
        }

        private async Task OnPreviousDay()
        {
            if (SelectedDate <= DateTime.MinValue)
            {
                return;
            }

            if (InputTransparent)
            {
                return;
            }

            InputTransparent = true;
            SelectedDate = SelectedDate.AddDays(-1);
            await InitAsync();
            InputTransparent = false;
        }

        /// <summary>
        /// Called after the date picker has already written SelectedDate, so it only reloads.
        /// </summary>
        private async Task OnAcceptSelectedDate()
        {
            if (InputTransparent)
            {
                return;
            }

            InputTransparent = true;
            await InitAsync();
            InputTransparent = false;
        }

        private void OnStartTimeEdit(EventCellItem item)
        {
            if (item == null)
            {
                return;
            }

            if (InputTransparent)
            {
                return;
            }

            InputTransparent = true;

            _eventForTimeEdit = item;

            // Seeds the picker with the current start time of day; only the time is edited, the
            // day is kept.
            _timePicker.SelectedTime = item.StartDate.TimeOfDay;

            // The handler removes itself on its first call, so each picker opening reacts to one
            // TimeChanged event.
            _timePicker.TimeChanged += OnStartTimeChanged;
            _timePicker.OpenPickerCommand.Execute(null);

            // Released right after the picker opens; the saving work happens later, in
            // OnStartTimeChanged.
            InputTransparent = false;
        }

        private void OnEndTimeEdit(EventCellItem item)
        {
            if (item == null)
            {
                return;
            }

            // Active events have no end to edit; InitAsync routes their time tap to the start
            // editor instead.
            if (item.EndDate == null)
            {
                return;
            }

            if (InputTransparent)
            {
                return;
            }

            InputTransparent = true;

            _eventForTimeEdit = item;

            _timePicker.SelectedTime = item.EndDate.Value.TimeOfDay;

            _timePicker.TimeChanged += OnEndTimeChanged;
            _timePicker.OpenPickerCommand.Execute(null);

            InputTransparent = false;
        }

        private async void OnEndTimeChanged(object sender, TimeSpan? e)
        {
            // Unsubscribed first so a later picker use for a start edit does not also trigger this
            // end handler.
            _timePicker.TimeChanged -= OnEndTimeChanged;

            if (e != null && _eventForTimeEdit != null)
            {
                // Keeps the end's day and replaces only its time. Example: end on day D at 23:50
                // and a picked 00:10 gives D 00:10, which is before the start and so is rejected
                // below.
                var newDate = _eventForTimeEdit.EndDate.GetValueOrDefault().Date.Add(e.Value);

                if (IsNewTimeValid(newDate, _eventForTimeEdit.InnerItem, true))
                {
                    // A clone is saved, and the displayed cell is not changed directly; the reload
                    // that follows shows the stored values.
                    var item = _eventForTimeEdit.InnerItem.Clone();
                    item.EndDate = newDate;
                    _eventRepository.AddOrUpdate(item);

                    await InitAsync();
                    
                    EventAggregator.SendMessage(new AndroidEventsWidgetUpdateMessage());
                }
            }

            _eventForTimeEdit = null;
        }

        private async void OnStartTimeChanged(object sender, TimeSpan? e)
        {
            _timePicker.TimeChanged -= OnStartTimeChanged;

            if (e != null && _eventForTimeEdit != null)
            {
                // Keeps the start's day and replaces its time with the picked value.
                var newDate = _eventForTimeEdit.StartDate.Date.Add(e.Value);

                if (IsNewTimeValid(newDate, _eventForTimeEdit.InnerItem, false))
                {
                    var item = _eventForTimeEdit.InnerItem.Clone();
                    item.StartDate = newDate;
                    _eventRepository.AddOrUpdate(item);

                    await InitAsync();
                    
                    EventAggregator.SendMessage(new AndroidEventsWidgetUpdateMessage());
                }
            }

            _eventForTimeEdit = null;
        }

        /// <summary>
        /// Checks a new start or end against three rules: it is not in the future, start and end
        /// stay in order, and the event does not overlap another event for the selected child.
        /// isEnd says which edge is changing.
        /// </summary>
        private bool IsNewTimeValid(DateTime newDate, EventDto originalEvent, bool isEnd)
        {
            //need to be before current time
            if (newDate > NodaTimeHelper.Now)
            {
                return false;
            }

            //start can not be later then stop date
            if (isEnd)
            {
                //end can be null, if event is active, and in this case we won't touch its state
                if (newDate < originalEvent.StartDate)
                {
                    return false;
                }
            }
            else
            {
                if (originalEvent.EndDate != null)
                {
                    // Runs only for finished events, so the fallback to the current time is never
                    // reached here.
                    if (newDate > originalEvent.EndDate.GetValueOrDefault(NodaTimeHelper.Now))
                    {
                        return false;
                    }
                }
            }

            //event can not overlap another one
            var ranges = _eventRepository.GetDateRangesForPeriod(SelectedDate.Date.AddDays(-1),
                SelectedDate.Date.AddDays(1), AppSettings.SelectedChildId, originalEvent.DbId);

            // Example for an end edit: an event at 10:00–11:00 moved to end at 11:30 clashes with
            // another at 11:15–11:45 and is rejected.
            if (isEnd)
            {
                if (ranges.Any(x => DateHelper.IsIntersected(x.Start, x.End, originalEvent.StartDate, newDate)))
                {
                    return false;
                }
            }
            else if (originalEvent.EndDate.HasValue)
            {
                if (ranges.Any(x => DateHelper.IsIntersected(x.Start, x.End, newDate, originalEvent.EndDate.Value)))
                {
                    return false;
                }
            }
            else if (ranges.Any(x => DateHelper.IsIntersected(x.Start, x.End, newDate)))
            {
                return false;
            }

            return true;
        }

        private async Task OnStopEvent(EventCellItem item)
        {
            if (item == null)
            {
                return;
            }

            if (InputTransparent)
            {
                return;
            }

            // The busy flag stays set until the save and reload in OnStopEventImpl finish.
            InputTransparent = true;

            await OnStopEventImpl(item);

            InputTransparent = false;
        }

        private async Task OnStopEventImpl(EventCellItem item)
        {
            var model = item.InnerItem.Clone();
            // The event ends at the current moment, rounded through DateHelper.RoundDate, and is
            // saved as a clone.
            model.EndDate = DateHelper.RoundDate(NodaTimeHelper.Now);

            await Task.Run(() => _eventRepository.AddOrUpdate(model));

            await InitAsync();

            // Events widget listeners are notified after every change that is saved to an event.
            EventAggregator.SendMessage(new AndroidEventsWidgetUpdateMessage());
        }

        /// <summary>
        /// Shows a context menu for a row and runs the chosen action. The choice is matched by its
        /// localized label text.
        /// </summary>
        private async Task OnShowEventMenu(EventCellItem item)
        {
            if (item == null)
            {
                return;
            }

            if (InputTransparent)
            {
                return;
            }

            InputTransparent = true;

            var config = new ContextMenuPopupConfig(item.EventCategoryText);

            // Stop is offered only for events that report they can still be stopped.
            if (item.InnerItem.CanStop)
            {
                config.Items.Add(new ContextMenuSelectableItem(LocalizedResources.Stop, false));
            }

            config.Items.Add(new ContextMenuSelectableItem(LocalizedResources.Edit_Verb, false));
            config.Items.Add(new ContextMenuSelectableItem(LocalizedResources.Common_Remove, true));
            
            config.SecondaryItems.Add(new ContextMenuSelectableItem(LocalizedResources.Comment, false));

            var result = await PopupManager.ShowContextMenu(config);

            if (result == LocalizedResources.Stop)
            {
                await OnStopEventImpl(item);
            }
            else if (result == LocalizedResources.Edit_Verb)
            {
                await OnEditEvent(item);
            }
            else if (result == LocalizedResources.Common_Remove)
            {
                await OnRemoveEvent(item);
            }
            else if (result == LocalizedResources.Comment)
            {
                await ShowTextEditorAsync(item);
            }

            // Released only after the chosen action and its reload finish, so the row cannot be
            // tapped again meanwhile.
            InputTransparent = false;
        }

        private async Task OnAddEvent()
        {
            // Popups are closed before the busy check, so they close even when the add itself is
            // ignored.
            await PopupManager.ClosePopupsAsync();

            if (InputTransparent)
            {
                return;
            }

            InputTransparent = true;

            // The editor receives only the date here; OnEditEvent also passes an event under
            // EventKey.
            NavigationHelper.Add(nameof(EventsEditorPage), EventsEditorPage.DateKey, SelectedDate);
            await Shell.Current.GoToAsync(nameof(EventsEditorPage));

            InputTransparent = false;
        }

        private async Task OnAddFastEvent()
        {
            await PopupManager.ClosePopupsAsync();

            if (InputTransparent)
            {
                return;
            }

            InputTransparent = true;
            
            // The categories are loaded off the UI thread and listed by their Order value.
            var allCategories = await Task.Run(()=> _eventCategoryRepository.All());

            // With confirmation turned off, the popup returns as soon as a category is tapped.
            var config = new SingleSelectionPopupConfig(LocalizedResources.Event_Type)
            {
                CellTemplate = new DataTemplate(typeof(EventCategorySelectableCell)),
                WithConfirmation = false
            };

            foreach (var item in allCategories.OrderBy(x => x.Order))
            {
                config.Items.Add(new EventCategorySelectableItem(item));
            }
            
            var popupResult = await PopupManager.ShowPopupAsync<ISelectable>(new SingleSelectionPopup(config));
            // A dismissed popup or an empty result creates nothing.
            if (!popupResult.IsDismissed && popupResult.Result != null)
            {
                // The result is cast to ISelectable<int>, and its Id is used as the category id
                // for the new event.
                var selectedCategory = (ISelectable<int>)popupResult.Result;
                
                await Task.Run(() => _eventRepository.CreateEvent(AppSettings.SelectedChildId, selectedCategory.Id));

                await WidgetHelper.SuggestEnableWidgetAsync2();

                await InitAsync();
                EventAggregator.SendMessage(new AndroidEventsWidgetUpdateMessage());
                // Queues a refresh flag for SleepStatsPage, which picks it up through
                // NeedRefreshDataKey when it next appears.
                NavigationHelper.Add("SleepStatsPage", ViewModelBase.NeedRefreshDataKey);
            }

            InputTransparent = false;
        }

        private async Task OnEditEvent(EventCellItem itemViewModel)
        {
            await PopupManager.ClosePopupsAsync();

            if (itemViewModel == null)
            {
                return;
            }

            // The editor is handed a clone rather than the cell's own InnerItem, with the current
            // date as a second parameter.
            var item = itemViewModel.InnerItem.Clone();
            NavigationHelper.Add(nameof(EventsEditorPage), EventsEditorPage.EventKey, item);

            NavigationHelper.Add(nameof(EventsEditorPage), EventsEditorPage.DateKey, SelectedDate);
            await Shell.Current.GoToAsync(nameof(EventsEditorPage));
        }
        
        private async Task OnRemoveEvent(EventCellItem item)
        {
            await PopupManager.ClosePopupsAsync();

            if (item == null)
            {
                return;
            }

            // Deletion is by the cell's Id; then the list reloads, and the widget and sleep stats
            // page are told about the change.
            await Task.Run(() => _eventRepository.Delete(item.Id));

            await InitAsync();
            
            EventAggregator.SendMessage(new AndroidEventsWidgetUpdateMessage());
            NavigationHelper.Add("SleepStatsPage", ViewModelBase.NeedRefreshDataKey);
        }
        
        /// <summary>
        /// Switches the stats between list and tile display in place. The existing stats cells are
        /// regrouped, and nothing is reloaded from the repositories.
        /// </summary>
        private void OnChangeStatsMode(bool showAsTiles)
        {
            if (Items == null)
            {
                return;
            }

            // Nothing happens when the requested mode is already the stored preference.
            if (SleepListPreferences.ShowStatsAsTiles == showAsTiles)
            {
                return;
            }

            if (InputTransparent)
            {
                return;
            }

            ShowAnimation();

            var stats = new List<SingleStatsCellItem>(20);
            // Existing single stats are recovered either from the grouped multi cells or from the
            // single cells, whichever form is shown now.
            if (Items.Any(x => x is MultiStatsCellItem))
            {
                stats.AddRange(Items.OfType<MultiStatsCellItem>().SelectMany(x => x.Stats));
            }
            else
            {
                stats.AddRange(Items.OfType<SingleStatsCellItem>());
            }
            
            // The preference is stored before FillStatsCollection runs, so it lays out the cells
            // in the new mode.
            SleepListPreferences.ShowStatsAsTiles = showAsTiles;

            var statsHeader = Items.OfType<PhoneStatsHeader>().FirstOrDefault();
            // The header's list-or-tiles indicator is refreshed by hand because the preference
            // lives outside the header.
            statsHeader?.OnPropertyChanged(nameof(PhoneStatsHeader.IsListSelected));

            // Both stats cell kinds are removed; the headers and event cells stay in place.
            Items.RemoveRange(Items.OfType<SingleStatsCellItem>().ToArray());
            Items.RemoveRange(Items.OfType<MultiStatsCellItem>().ToArray());

            var filledStats = FillStatsCollection(stats);
            if (!filledStats.IsNullOrEmpty())
            {
                if (DeviceHelper.IsPhone)
                {
                    // A phone header that is already present is reused, so the phone list keeps a
                    // single one.
                    if (statsHeader == null)
                    {
                        Items.Add(new PhoneStatsHeader(LocalizedResources.Stats, ChangeStatsModeCommand));
                    }
                }
                else
                {
                    Items.Add(new TabletHeaderItem(LocalizedResources.Stats));
                }

                Items.AddRange(filledStats);
            }

            // The first and last flags are recomputed because the end of the list changed.
            UiListHelper.SetFirstAndLast(Items);
            OnPropertyChanged(nameof(IsItemsEmpty));
            HideAnimation();
        }

        private async Task OnGoToNotes()
        {
            if (InputTransparent)
            {
                return;
            }

            InputTransparent = true;

            // Looks up the note stored for the selected day, matching on the date only.
            var model = await Task.Run(() => _noteRepository.Find(x => x.Date == SelectedDate.Date));

            if (model != null)
            {
                // An existing note opens in a preview popup; otherwise the editor opens with a new
                // note for that day.
                await PopupNavigation.Instance.PushAsync(new NotePreviewPopup(model), true);
            }
            else
            {
                NavigationHelper.Add(nameof(NoteEditorPage), NoteEditorPage.NoteKey, new NoteDto
                {
                    Date = SelectedDate.Date
                });
                await Shell.Current.GoToAsync(nameof(NoteEditorPage));
            }

            InputTransparent = false;
        }

        private async Task OnGoToToday()
        {
            if (NodaTimeHelper.IsToday(SelectedDate.Date))
            {
                return;
            }

            if (InputTransparent)
            {
                return;
            }

            InputTransparent = true;
            SelectedDate = NodaTimeHelper.Today;
            await InitAsync();
            InputTransparent = false;
        }

        private async Task OnShowFilter()
        {
            if (InputTransparent)
            {
                return;
            }

            InputTransparent = true;

            // Queried on the UI thread, unlike the other repository reads in this class.
            var allCategories = _eventCategoryRepository.All();

            // On first use the filter is seeded with every category id, so the popup opens with
            // all categories ticked.
            if (!_categoriesForFilter.Any())
            {
                _categoriesForFilter = allCategories.Select(x => x.DbId).ToArray();
            }

            var res = await PopupManager.ShowPopupAsync<SelectableReadonlyCollection>(new MultiSelectionPopup(
                new MultiSelectionPopupConfig(LocalizedResources.Event_Categories)
                {
                    Items = allCategories.Select(x => new EventCategorySelectableItem(x)
                    {
                        IsSelected = _categoriesForFilter.Any(id => id == x.DbId)
                    }).ToArray(),
                    CellTemplate = new DataTemplate(typeof(EventCategorySelectableCell))
                }));

            if (res.IsConfirmed)
            {
                var cats = res.Result;
                // Confirming with nothing selected resets the filter to every category instead of
                // leaving it empty.
                _categoriesForFilter = cats.Any()
                    ? cats.OfType<EventCategorySelectableItem>().Select(x => x.Id).ToArray()
                    : allCategories.Select(x => x.DbId).ToArray();
                
                // Example: with 6 categories, keeping 4 marks the filter active, and keeping all 6
                // or none marks it inactive.
                IsFilterActive = _categoriesForFilter.Count != _eventCategoryRepository.Count();

                // The list reloads only when the popup is confirmed; cancelling keeps the previous
                // filter.
                await InitAsync();
            }

            InputTransparent = false;
        }
    }
}
