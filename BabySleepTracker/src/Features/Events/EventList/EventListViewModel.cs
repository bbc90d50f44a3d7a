/*
 * Shows one day's events for the cached child, with their gaps and stats cells, and lets the user
 * browse days, filter by category and add, stop, edit, retime, comment on or remove events.
 * InitAsync rebuilds the whole Items list: it asks EventListStrategy for events and gaps on a
 * background task, turns them into cells, wires each cell's commands and appends the stats cells.
 * Most command handlers use InputTransparent as a busy flag: they return early while it is set and
 * set it for the length of their work. Start and end time edits share the TimePickerControl passed
 * to InitControl, keeping the cell being edited in _eventForTimeEdit until the picker's
 * TimeChanged handler runs. After each save the list is reloaded and an
 * AndroidEventsWidgetUpdateMessage is sent. The message subscriptions made in the constructor are
 * removed in OnCleanup.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Windows.Input;
using BabySleepTracker.Features.Base;
using BabySleepTracker.Features.Events.EventEditor;
using BabySleepTracker.Features.Events.EventExcelExport;
using BabySleepTracker.Features.Events.EventList.Infrastructure;
using BabySleepTracker.Features.Events.EventList.ViewModels.Items;
using BabySleepTracker.Features.Events.Infrastructure;
using BabySleepTracker.Features.Popups.Cell;
using BabySleepTracker.Features.Popups.Common;
using BabySleepTracker.Features.Popups.Models;
using BabySleepTracker.Features.Settings.SettingsEvents.Main;
using BabySleepTracker.Infrastructure;
using BabySleepTracker.Infrastructure.Controls.Popups;
using BabySleepTracker.Infrastructure.Controls.Pickers;
using BabySleepTracker.Infrastructure.Controls.Stats.Models;
using BabySleepTracker.Infrastructure.Data.Repositories.Children;
using BabySleepTracker.Infrastructure.Data.Repositories.Events;
using BabySleepTracker.Features.Stats.Views;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Interfaces;
using BabySleepTracker.Infrastructure.Navigation;
using BabySleepTracker.Infrastructure.Preferences;
using BabySleepTracker.Infrastructure.Services;
using BabySleepTracker.Infrastructure.ViewModels;
using BabySleepTracker.Infrastructure.ViewModels.Items.Base;
using BabySleepTracker.Models.Common;
using BabySleepTracker.Models.Common.EventAggregator.Children;
using BabySleepTracker.Models.Common.EventAggregator.Settings;
using BabySleepTracker.Models.Common.EventAggregator.Widget;
using BabySleepTracker.Models.Db.DataSync;
using BabySleepTracker.Models.Dto.Children;
using BabySleepTracker.Models.Dto.Events;
using BabySleepTracker.Models.Extensions;
using BabySleepTracker.Resources;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Essentials;
using Xamarin.Forms;
using Size = System.Drawing.Size;

namespace BabySleepTracker.Features.Events.EventList
{
    public class EventListViewModel : ListViewModelBase
    {
        /// <summary>
        /// Category sync ids passed to the strategy as the filter. It starts empty; the first time
        /// the filter popup opens it is filled with every cached category key, so all categories
        /// appear selected.
        /// </summary>
        private IReadOnlyCollection<string> _categoriesForFilter = Array.Empty<string>();
        private readonly IEventRepository _eventRepository = DependencyContainer.Current.Resolve<IEventRepository>();
        public ObservableRangeCollection<CellItemBase> Items { get; } = new();
        private DateTime _selectedDate = TimeZoneHelper.Now().Date;

        /// <summary>
        /// Assigned by InitControl and read by the time edit handlers, so InitControl must run
        /// before a start or end time edit, or those handlers dereference null.
        /// </summary>
        private TimePickerControl _timePicker;
        /// <summary>
        /// Holds the cell whose time is being edited between opening the picker and its TimeChanged
        /// callback. The callback clears it whether or not anything was saved.
        /// </summary>
        private EventCellItem _eventForTimeEdit;

        private bool _isFilterActive;

        /// <summary>
        /// Subscribes to child-selection and format messages; OnCleanup removes these four
        /// subscriptions. Also queues an EventListTimerTask that holds a reference to this view
        /// model.
        /// </summary>
        public EventListViewModel()
        {
            EventAggregator.Subscribe<ChildSelectionFromAvatarMessage>(this, OnChildChanged);
            EventAggregator.Subscribe<ChildSelectionFromListMessage>(this, OnChildChanged);
            EventAggregator.Subscribe<TimeFormatChangedMessage>(this, OnTimeFormatChanged);
            EventAggregator.Subscribe<DateFormatChangedMessage>(this, OnDateFormatChanged);
            App.TimerQueue.AddTask(new EventListTimerTask { ViewModel = this });
        }

        /// <summary>
        /// Computed from Items and not raised automatically, so InitAsync and OnChangeStatsMode
        /// raise it themselves after they change the list.
        /// </summary>
        public bool IsItemsEmpty => !Items.Any();

        public DateTime SelectedDate
        {
            get => _selectedDate;
            set
            {
                // The comparison uses the unclamped value. For example, if today is selected and
                // tomorrow is assigned, the values differ, so the value is clamped back to today
                // and the notifications and cache write still run.
                if (_selectedDate == value)
                    return;

                // Dates after today are clamped to today, and the cache below receives the
                // clamped value, so CacheService.SelectedDate matches SelectedDate.
                _selectedDate = value <= TimeZoneHelper.Now().Date ? value : TimeZoneHelper.Now().Date;
                OnPropertyChanged();
                // CanGoNext and IsBottomButtonVisible depend only on SelectedDate, so they are
                // re-raised each time it changes.
                OnPropertyChanged(nameof(CanGoNext));
                OnPropertyChanged(nameof(IsBottomButtonVisible));
                CacheService.SelectedDate = _selectedDate;
            }
        }
        
        /// <summary>
        /// True only for days before today. For example, with yesterday selected Next is enabled,
        /// and with today selected it is disabled. The value is read against the current clock, so
        /// it can change when midnight passes.
        /// </summary>
        public bool CanGoNext => SelectedDate.Date < TimeZoneHelper.Now().Date;

        public bool IsBottomButtonVisible => SelectedDate.Date == TimeZoneHelper.Now().Date;

        public bool IsFilterActive
        {
            get => _isFilterActive;
            private set => SetProperty(ref _isFilterActive, value);
        }

        /// <summary>
        /// Takes the selected date from CacheService when the two differ, which forces a reload. It
        /// also reloads when the navigation parameters carry NeedRefreshDataKey. The final
        /// notifications make CanGoNext and IsBottomButtonVisible re-read the clock on every
        /// appearance.
        /// </summary>
        public override async Task OnAppearingAsync(IDictionary<string, object> navParameters)
        {
            if (SelectedDate != CacheService.SelectedDate)
            {
                IsInitCompleted = false;
                SelectedDate = CacheService.SelectedDate;
            }

            if (navParameters.ContainsKey(NeedRefreshDataKey) || !IsInitCompleted)
            {
                ShowAnimation();
                await InitAsync();
                HideAnimation();
                IsInitCompleted = true;
            }

            OnPropertyChanged(nameof(CanGoNext));
            OnPropertyChanged(nameof(IsBottomButtonVisible));
        }

        public override async void OnDisappearing()
        {
            await PopupManager.ClosePopupsAsync();
        }

        public override void OnCleanup()
        {
            EventAggregator.Unsubscribe<ChildSelectionFromAvatarMessage>(this);
            EventAggregator.Unsubscribe<ChildSelectionFromListMessage>(this);
            EventAggregator.Unsubscribe<TimeFormatChangedMessage>(this);
            EventAggregator.Unsubscribe<DateFormatChangedMessage>(this);
            base.OnCleanup();
        }

        /// <summary>
        /// Rebuilds the list with event and gap cells first, then stats cells. Loading and stats
        /// run on background tasks, but the cells are created and Items is replaced on the calling
        /// thread. Stats receive only the events for which IsPresent holds. The first EventCellItem
        /// in the list is the one marked IsLastEvent, and SetFirstAndLast runs over the combined
        /// list before it replaces Items in one step.
        /// </summary>
        private async Task InitAsync()
        {
            var presentationList = new List<CellItemBase>();
            // The cached child supplies the SyncId for the query, so a null cache would throw when
            // SyncId is read.
            var child = ChildrenRepository.Cache;
            var strategy = EventListStrategy.Get();

            var eventsAndGapes = await Task.Run(() => strategy.GetEventsAndGapes(SelectedDate, child.SyncId, _categoriesForFilter.ToArray()));
            var events = strategy.CreateCells(SelectedDate, child.SyncId, eventsAndGapes);
            SetCommands(events.OfType<EventCellItem>());
            presentationList.AddRange(events);

            var statsCell = await Task.Run(() => strategy.GetStatsCell(eventsAndGapes.OfType<IEvent>().Where(x => x.IsPresent()).ToArray()));
            SetStatsCommands(statsCell);
            presentationList.AddRange(statsCell);

            var lastEvent = presentationList.OfType<EventCellItem>().FirstOrDefault();
            if (lastEvent != null)
                lastEvent.IsLastEvent = true;

            UiListHelper.SetFirstAndLast(presentationList);

            Items.ReplaceRange(presentationList);
            OnPropertyChanged(nameof(IsItemsEmpty));
        }

        /// <summary>
        /// Reloads on the main thread when either child-selection message arrives. The returned
        /// task isn't awaited.
        /// </summary>
        private void OnChildChanged()
        {
            MainThread.InvokeOnMainThreadAsync(InitAsync);
        }

        /// <summary>
        /// Reloads on the main thread unless another action is in progress. Exceptions are logged,
        /// not rethrown, and the finally block always releases the busy flag.
        /// </summary>
        public async Task ForceRefresh()
        {
            if (InputTransparent)
                return;

            InputTransparent = true;
            
            try
            {
                await MainThread.InvokeOnMainThreadAsync(async () => await InitAsync());
            }
            catch (Exception e)
            {
                LogService.Current.Error(e);
            }
            finally
            {
                InputTransparent = false;
            }
        }

        /// <summary>
        /// Closes any open popup before showing the comment editor. Only a confirmed, changed
        /// comment is written. Unlike the time edits, this changes the shown item's InnerItem
        /// directly before saving it and reloading.
        /// </summary>
        private async Task ShowTextEditorAsync(EventCellItem cellItem)
        {
            await PopupManager.ClosePopupsAsync();
            
            if (cellItem == null)
                return;

            var result = await PopupManager.ShowPopupAsync<string>(new MultiLineTextPopup(cellItem.InnerItem.Comment, LocalizedResources.Comment));

            if (result.IsConfirmed && result.Result != cellItem.InnerItem.Comment)
            {
                cellItem.InnerItem.Comment = result.Result;
                await Task.Run(() => _eventRepository.AddOrUpdate(cellItem.InnerItem as EventDto));
                await InitAsync();
            }
        }
        
        /// <summary>
        /// Keeps the picker's 12/24-hour mode in step with the setting. Nothing happens before
        /// InitControl has supplied a picker.
        /// </summary>
        private void OnTimeFormatChanged()
        {
            if (_timePicker != null)
                _timePicker.Is24Hours = I18nHelper.Is24Hours;
        }
        
        private void OnDateFormatChanged()
        {
        }

        private bool IsNewTimeValid(DateTimeOffset newDate, IEvent originalEvent, bool isEnd)
        {
            if (newDate > NodaTimeHelper.Now)
                return false;

            if (isEnd)
            {
                var start = originalEvent.Start;
                if (newDate < start)
                    return false;
            }
            else if (originalEvent.End.HasValue)
            {
                var end = originalEvent.End ?? DateTimeOffset.Now;
                if (newDate > end)
                    return false;
            }
            
            var intersections = _eventRepository
                .GetDateRangesForPeriod(ChildrenRepository.Cache.SyncId,
                    SelectedDate.Date.AddDays(-1),
                    SelectedDate.Date.AddDays(1),
                    originalEvent.DbId);

            if (isEnd)
            {
                if (intersections.Any(x => DateTimeOffsetHelper.IsIntersected(x.Start, x.End, originalEvent.Start, newDate)))
                    return false;
            }
            else if (originalEvent.End.HasValue)
            {
                if (intersections.Any(x => DateTimeOffsetHelper.IsIntersected(x.Start, x.End, newDate, originalEvent.End.Value)))
                    return false;
            }
            else
            {
                if (intersections.Any(x => DateTimeOffsetHelper.IsIntersected(x.Start, x.End, newDate)))
                    return false;
            }
            
            return true;
        }

        public void InitControl(TimePickerControl timePicker)
        {
            _timePicker = timePicker;
        }

        /// <summary>
        /// Each read of these expression-bodied properties builds a new command through
        /// CommandHelper.Create.
        /// </summary>
        public ICommand NextDayCommand => CommandHelper.Create(OnNextDay);
        public ICommand PreviousDayCommand => CommandHelper.Create(OnPreviousDay);
        public ICommand AcceptSelectedDateCommand => CommandHelper.Create(OnAcceptSelectedDate);
        private ICommand StartTimeEditCommand => CommandHelper.Create<EventCellItem>(OnStartTimeEdit);
        private ICommand EndTimeEditCommand => CommandHelper.Create<EventCellItem>(OnEndTimeEdit);
        private ICommand StopEventCommand => CommandHelper.Create<EventCellItem>(OnStopEvent);
        public ICommand AddEventCommand => CommandHelper.Create(OnAddEvent);
        public ICommand AddFastEventCommand => CommandHelper.Create(OnAddFastEvent);
        private ICommand ShowEventMenuCommand => CommandHelper.Create<EventCellItem>(OnShowEventMenu);
        public ICommand GoToEventSettingsCommand => CommandHelper.Create(() => NavigateTo(nameof(EventSettingsPage)));
        private ICommand ChangeStatsModeCommand => CommandHelper.Create<bool>(OnChangeStatsMode);
        public ICommand GoToTodayCommand => CommandHelper.Create(OnGoToToday);
        public ICommand ShowFilterCommand => CommandHelper.Create(OnShowFilter);
        public ICommand GoToExportCommand => CommandHelper.Create(() => NavigateTo(nameof(EventExcelExportPage)));

        /// <summary>
        /// Stops at today, so the user can't move past the current day. The MaxValue check keeps
        /// AddDays(1) from throwing at the top of the DateTime range.
        /// </summary>
        private async Task OnNextDay()
        {
            if(SelectedDate.Date >= NodaTimeHelper.Today)
                return;
            
            if(SelectedDate >= DateTime.MaxValue)
                return;
            
            if (InputTransparent)
                return;

            InputTransparent = true;

            SelectedDate = SelectedDate.AddDays(1);
            await InitAsync();

            InputTransparent = false;
        }

        /// <summary>
        /// DateTime.AddDays throws when the result falls below DateTime.MinValue, and the first
        /// check prevents that. There is no lower limit besides that.
        /// </summary>
        private async Task OnPreviousDay()
        {
            if (SelectedDate <= DateTime.MinValue)
                return;

            if (InputTransparent)
                return;

            InputTransparent = true;

            SelectedDate = SelectedDate.AddDays(-1);
            await InitAsync();

            InputTransparent = false;
        }

        /// <summary>
        /// The SelectedDate setter doesn't reload by itself. This reloads the list for whatever
        /// date the property holds now.
        /// </summary>
        private async Task OnAcceptSelectedDate()
        {
            if (InputTransparent)
                return;

            InputTransparent = true;

            await InitAsync();

            InputTransparent = false;
        }
        
        /// <summary>
        /// Seeds the picker with the event's start time of day, attaches a handler for one callback
        /// and opens the picker. The busy flag covers only the opening, not the time the user
        /// spends choosing.
        /// </summary>
        private void OnStartTimeEdit(EventCellItem cellItem)
        {
            if (cellItem == null)
                return;
            
            if (InputTransparent)
                return;

            InputTransparent = true;
            _eventForTimeEdit = cellItem;
            
            _timePicker.SelectedTime = cellItem.InnerItem.Start.TimeOfDay;
            _timePicker.TimeChanged += OnStartTimeChanged;
            _timePicker.OpenPickerCommand.Execute(null);

            InputTransparent = false;
        }

        /// <summary>
        /// Detaches itself first, so each opening of the picker leads to at most one save. The new
        /// start keeps the original start's date and offset and takes the picked time of day; for
        /// example, a start at 21:40 with 22:10 picked becomes 22:10 on the same date. Editing a
        /// clone leaves the shown item unchanged if EventsValidator returns a non-empty message,
        /// which is then shown as an error.
        /// </summary>
        private async void OnStartTimeChanged(object sender, TimeSpan? e)
        {
            _timePicker.TimeChanged -= OnStartTimeChanged;

            if (e.HasValue && _eventForTimeEdit != null)
            {
                var clonedEvent = (_eventForTimeEdit.InnerItem as EventDto).Clone();
                var newStart = TimeZoneHelper.FromLocal(clonedEvent.Start.Date.Add(e.Value), clonedEvent.Start.Offset);
                var validateResult = EventsValidator.Validate(newStart, clonedEvent.End, clonedEvent.DbId);;
                if (string.IsNullOrEmpty(validateResult))
                {
                    clonedEvent.Start = newStart;
                    _eventRepository.AddOrUpdate(clonedEvent);
                    await InitAsync();
                    EventAggregator.SendMessage(new AndroidEventsWidgetUpdateMessage());
                }
                else
                {
                    await PopupManager.ShowErrorAsync(validateResult);
                }
            }
            
            _eventForTimeEdit = null;
        }

        /// <summary>
        /// Only events that have an End can be edited here. SetCommands gives EndTimeEditCommand
        /// only to those cells.
        /// </summary>
        private void OnEndTimeEdit(EventCellItem cellItem)
        {
            if (cellItem?.InnerItem.End == null)
                return;
            
            if (InputTransparent)
                return;

            InputTransparent = true;
            _eventForTimeEdit = cellItem;
            
            _timePicker.SelectedTime = cellItem.InnerItem.End.Value.TimeOfDay;
            _timePicker.TimeChanged += OnEndTimeChanged;
            _timePicker.OpenPickerCommand.Execute(null);

            InputTransparent = false;
        }

        /// <summary>
        /// Works like OnStartTimeChanged, but the new end takes the date and offset of the old end.
        /// An end that fell on the next day therefore stays on that day. The start is validated
        /// together with the new end.
        /// </summary>
        private async void OnEndTimeChanged(object sender, TimeSpan? e)
        {
            _timePicker.TimeChanged -= OnEndTimeChanged;

            if (e.HasValue && _eventForTimeEdit != null)
            {
                var clonedEvent = (_eventForTimeEdit.InnerItem as EventDto).Clone();
                if (clonedEvent.End != null)
                {
                    var newEnd = TimeZoneHelper.FromLocal(clonedEvent.End.Value.Date.Add(e.Value), clonedEvent.End.Value.Offset);
                    var validateResult = EventsValidator.Validate(clonedEvent.Start, newEnd, clonedEvent.DbId);
                    if (string.IsNullOrEmpty(validateResult))
                    {
                        clonedEvent.End = newEnd;
                        _eventRepository.AddOrUpdate(clonedEvent);
                        await InitAsync();
                        EventAggregator.SendMessage(new AndroidEventsWidgetUpdateMessage());
                    }
                    else
                    {
                        await PopupManager.ShowErrorAsync(validateResult);
                    }
                }
            }
            
            _eventForTimeEdit = null;
        }

        /// <summary>
        /// Stops the event under the busy flag. The work itself is in OnStopEventImpl, which the
        /// context menu also calls.
        /// </summary>
        private async Task OnStopEvent(EventCellItem item)
        {
            if (item == null)
                return;

            if (InputTransparent)
                return;

            InputTransparent = true;
            await OnStopEventImpl(item);
            InputTransparent = false;
        }

        /// <summary>
        /// Stop appears only when CanStop holds for the event, and Comment goes into the secondary
        /// items. The chosen action is matched by its localized text, so it must equal the same
        /// resource strings used to build the menu. Any other result, such as no choice, does
        /// nothing. The busy flag stays set while the menu is open and the action runs.
        /// </summary>
        private async Task OnShowEventMenu(EventCellItem item)
        {
            if (item == null)
                return;

            if (InputTransparent)
                return;

            InputTransparent = true;
            
            var menuConfig = new ContextMenuPopupConfig(item.CategoryText);
            if (item.InnerItem.CanStop())
                menuConfig.Items.Add(new ContextMenuSelectableItem(LocalizedResources.Stop));
            
            menuConfig.Items.Add(new ContextMenuSelectableItem(LocalizedResources.Edit_Verb));
            menuConfig.Items.Add(new ContextMenuSelectableItem(LocalizedResources.Remove_Verb, true));

            menuConfig.SecondaryItems.Add(new ContextMenuSelectableItem(LocalizedResources.Comment));
            
            var action = await PopupManager.ShowContextMenu(menuConfig);

            if (action == LocalizedResources.Stop)
            {
                await OnStopEventImpl(item);
            }
            else if (action == LocalizedResources.Edit_Verb)
            {
                await OnEditEvent(item);
            }
            else if (action == LocalizedResources.Remove_Verb)
            {
                await OnRemoveEvent(item);
            }
            else if (action == LocalizedResources.Comment)
            {
                await ShowTextEditorAsync(item);
            }

            InputTransparent = false;
        }

        /// <summary>
        /// Closes popups before the busy check, then opens the editor page without parameters.
        /// </summary>
        private async Task OnAddEvent()
        {
            await PopupManager.ClosePopupsAsync();
            
            if (InputTransparent)
                return;

            InputTransparent = true;
            await Shell.Current.GoToAsync(nameof(EventEditorPage));
            InputTransparent = false;
        }

        /// <summary>
        /// After a confirmed category choice, creates an event with no End, starting now with
        /// seconds trimmed, for the cached child, using both its DbId and SyncId. After saving, it
        /// suggests the widget, reloads, updates the widget and marks SleepStatsPage with
        /// NeedRefreshDataKey.
        /// </summary>
        private async Task OnAddFastEvent()
        {
            await PopupManager.ClosePopupsAsync();
            
            if (InputTransparent)
                return;

            InputTransparent = true;

            var (isConfirmed, eventCategory) = await PopupManager.ShowEventCategoryPopup(string.Empty);
            if(isConfirmed)
            {
                var newEvent = new EventDto
                {
                    ChildId = ChildrenRepository.Cache.DbId,
                    ChildIdForSync = ChildrenRepository.Cache.SyncId,
                    CategoryId = eventCategory,
                    Start = TimeZoneHelper.Now().TrimSeconds(),
                };
    
                _eventRepository.AddOrUpdate(newEvent);

                await WidgetHelper.SuggestEnableWidgetAsync2();
                await InitAsync();
                EventAggregator.SendMessage(new AndroidEventsWidgetUpdateMessage());
                NavigationHelper.Add(nameof(SleepStatsPage), NeedRefreshDataKey);
            }
            
            InputTransparent = false;
        }

        /// <summary>
        /// Passes a clone under EventEditorPage.EventKey, so the editor works on a copy, not on the
        /// item shown in this list.
        /// </summary>
        private async Task OnEditEvent(EventCellItem itemViewModel)
        {
            await PopupManager.ClosePopupsAsync();
            
            if (itemViewModel == null)
                return;

            NavigationHelper.Add(nameof(EventEditorPage), EventEditorPage.EventKey, itemViewModel.InnerItem.Clone());
            await Shell.Current.GoToAsync(nameof(EventEditorPage));
        }

        /// <summary>
        /// Deletes by DbId on a background task and records the events key derived from the event's
        /// start with both SyncKeysHelper and MigrationDataKeysHelper. Then it reloads, updates the
        /// widget and flags SleepStatsPage for a refresh.
        /// </summary>
        private async Task OnRemoveEvent(EventCellItem cellItem)
        {
            await PopupManager.ClosePopupsAsync();
            
            if (cellItem == null)
                return;

            await Task.Run(() =>
            {
                _eventRepository.Delete(cellItem.InnerItem.DbId);
                SyncKeysHelper.AddKey(DataSyncKeys.GetEventsKey(cellItem.InnerItem.Start));
                MigrationDataKeysHelper.AddKey(DataSyncKeys.GetEventsKey(cellItem.InnerItem.Start));
            });

            await InitAsync();
            EventAggregator.SendMessage(new AndroidEventsWidgetUpdateMessage());
            NavigationHelper.Add(nameof(SleepStatsPage), NeedRefreshDataKey);
        }

        /// <summary>
        /// Applies on phones only and only when the requested mode differs from the stored one.
        /// Instead of a full reload, it removes all four kinds of stats cells, queries the events
        /// again to build new stats cells and appends them. SetFirstAndLast here is applied to the
        /// new stats cells alone.
        /// </summary>
        private async Task OnChangeStatsMode(bool showAsTiles)
        {
            if (!DeviceHelper.IsPhone)
                return;

            // Ignore invalid changes
            if (EventPreferences.ShowStatsAsTiles == showAsTiles)
                return;

            if (InputTransparent)
                return;

            ShowAnimation();

            EventPreferences.ShowStatsAsTiles = showAsTiles;

            Items.RemoveRange(Items.OfType<EventListPhoneStatsHeaderItem>().ToArray());
            Items.RemoveRange(Items.OfType<TabletStatsHeaderItem>().ToArray());
            Items.RemoveRange(Items.OfType<SingleStatsCellItem>().ToArray());
            Items.RemoveRange(Items.OfType<MultiStatsCellItem>().ToArray());

            var strategy = EventListStrategy.Get();
            var statsCell = await Task.Run(() =>
            {
                var eventsAndGapes = strategy.GetEventsAndGapes(SelectedDate, ChildrenRepository.Cache.SyncId, _categoriesForFilter.ToArray());
                // As in InitAsync, only events for which IsPresent holds are passed to the stats
                // here.
                return strategy.GetStatsCell(eventsAndGapes.OfType<IEvent>().Where(x => x.IsPresent()).ToArray());
            });

            SetStatsCommands(statsCell);
            UiListHelper.SetFirstAndLast(statsCell);
            Items.AddRange(statsCell, NotifyCollectionChangedAction.Add);
            
            OnPropertyChanged(nameof(IsItemsEmpty));
            
            HideAnimation();
        }
        
        /// <summary>
        /// Finished events get the end-time edit on the top command and the start-time edit on the
        /// bottom command. Running events have only a start, so it goes on the top command and the
        /// bottom command isn't assigned.
        /// </summary>
        private void SetCommands(IEnumerable<EventCellItem> eventList)
        {
            foreach (var eventItem in eventList)
            {
                eventItem.TapCommand = ShowEventMenuCommand;
                eventItem.StopCommand = StopEventCommand;
                
                if(eventItem.InnerItem.End.HasValue)
                {
                    eventItem.TopTimeChangeCommand = EndTimeEditCommand;
                    eventItem.BottomTimeChangeCommand = StartTimeEditCommand;
                }
                else
                {
                    eventItem.TopTimeChangeCommand = StartTimeEditCommand;
                }
            }
        }
        
        /// <summary>
        /// Only phone stats headers get the mode-switch command; other stats cells are left as they
        /// are.
        /// </summary>
        private void SetStatsCommands(IEnumerable<CellItemBase> statsCells)
        {
            foreach (var statsCell in statsCells.OfType<EventListPhoneStatsHeaderItem>())
                statsCell.ChangeModeCommand = ChangeStatsModeCommand;
        }

        /// <summary>
        /// Does nothing when today is already selected. Otherwise it jumps to today and reloads.
        /// </summary>
        private async Task OnGoToToday()
        {
            if(SelectedDate.Date == NodaTimeHelper.Today)
                return;

            if (InputTransparent)
                return;

            InputTransparent = true;

            SelectedDate = NodaTimeHelper.Today;
            await InitAsync();

            InputTransparent = false;
        }
        
        /// <summary>
        /// A confirmed selection replaces the filter, and an empty selection falls back to every
        /// category. IsFilterActive is true only when the filter holds a different number of ids
        /// than there are cached categories. For example, with 5 categories, choosing 3 makes it
        /// true, and choosing none resets to 5 and makes it false. If the popup is cancelled, the
        /// filter and list stay unchanged.
        /// </summary>
        private async Task OnShowFilter()
        {
            if (InputTransparent)
                return;

            InputTransparent = true;
            if (!_categoriesForFilter.Any())
            {
                _categoriesForFilter = EventCategoryRepository.Cache.Keys.ToArray();
            }
            
            var filterRequest = new MultiSelectionPopupConfig(LocalizedResources.Event_Categories)
            {
                CellTemplate = new DataTemplate(typeof(SelectableCellWithColor)),
            };
            
            foreach (var (syncId, eventCategory) in EventCategoryRepository.Cache)
            {
                filterRequest.Items.Add(new SelectableCellWithColorItem(new SelectableCellWithColorDto(eventCategory))
                {
                    IsSelected = _categoriesForFilter.Any(id => id == syncId),
                });
            }

            var result = await PopupManager.ShowPopupAsync<SelectableReadonlyCollection>(new MultiSelectionPopup(filterRequest));
            if (result.IsConfirmed)
            {
                _categoriesForFilter = result.Result.Any()
                    ? result.Result.OfType<SelectableCellWithColorItem>().Select(x => x.SyncId).ToArray()
                    : EventCategoryRepository.Cache.Keys.ToArray();

                IsFilterActive = _categoriesForFilter.Count != EventCategoryRepository.Cache.Count;
                
                await InitAsync();
            }

            InputTransparent = false;
        }

        /// <summary>
        /// Sets End on a clone to now with seconds trimmed, saves it on a background task, reloads
        /// and updates the widget. The event stops running once it has an End.
        /// </summary>
        private async Task OnStopEventImpl(EventCellItem item)
        {
            var innerItem = (item.InnerItem as EventDto).Clone();
            innerItem.End = TimeZoneHelper.Now().TrimSeconds();
            await Task.Run(() => _eventRepository.AddOrUpdate(innerItem));
            
            await InitAsync();
            EventAggregator.SendMessage(new AndroidEventsWidgetUpdateMessage());
        }
    }
}
