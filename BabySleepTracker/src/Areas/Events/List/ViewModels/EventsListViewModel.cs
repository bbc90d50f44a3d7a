/*
 * Shows one day's events for the selected child, with a stats block after them, and handles every
 * action the user takes on that list. InitAsync is the one rebuild path: it loads the events on a
 * background thread, attaches commands to each event cell, numbers the cells, appends the stats
 * items, and then swaps the whole list into Items. Day navigation, timer ticks, child switches,
 * filter changes and event edits all end in a call to InitAsync. Most commands use
 * InputTransparent as a busy flag, so a second tap is ignored while one action runs. The selected
 * date is mirrored into the cache service, and start and end time edits go through the shared time
 * picker control, whose TimeChanged handler is attached once for each opening.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using BabySleepTracker.Areas.Base;
using BabySleepTracker.Areas.DayNotes.List;
using BabySleepTracker.Areas.Events.Editor;
using BabySleepTracker.Areas.Events.List.Models;
using BabySleepTracker.Areas.Events.List.ViewModels.Items;
using BabySleepTracker.Areas.Popups.Cell;
using BabySleepTracker.Areas.Popups.Common;
using BabySleepTracker.Areas.Popups.Models;
using BabySleepTracker.Areas.Sleeps.SleepList.ViewModels.Items;
using BabySleepTracker.Data.Infrastructure.Settings;
using BabySleepTracker.Data.Models.Dto.Events;
using BabySleepTracker.Data.Repositories.Events;
using BabySleepTracker.Data.Repositories.StatsSettings;
using BabySleepTracker.Infrastructure.Controls.Popups;
using BabySleepTracker.Infrastructure.Controls.Stats.Models;
using BabySleepTracker.Infrastructure.Factories;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Services;
using BabySleepTracker.Infrastructure.Settings;
using BabySleepTracker.Models.Enums;
using BabySleepTracker.Models.Messages;
using BabySleepTracker.Models.Messages.Children;
using BabySleepTracker.Models.Messages.Widget;
using BabySleepTracker.Models.Stats.Base;
using BabySleepTracker.Resources;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Core.Extensions;
using Xamarin.Core.Helpers;
using Xamarin.Core.Interfaces;
using Xamarin.Core.Models;
using Xamarin.Essentials;
using Xamarin.Forms;
using XamarinForms.Core.Controls.Pickers;
using XamarinForms.Core.Extensions;
using XamarinForms.Core.Helpers;
using XamarinForms.Core.Infrastructure.Interfaces;
using XamarinForms.Core.Infrastructure.Navigation;
using XamarinForms.Core.ViewModels;
using XamarinForms.Core.ViewModels.Items.Base;

namespace BabySleepTracker.Areas.Events.List.ViewModels;

public class EventsListViewModel : ViewModelWithStatsBase, ITimerUpdatable
{
	/// <summary>
	/// Set only through InitControl. The start and end time edit commands use it without a null
	/// check, so InitControl must run before either command can fire.
	/// </summary>
	private TimePickerControl _timePicker;
	/// <summary>
	/// Holds the tapped cell between opening the picker and the TimeChanged handler that reads it.
	/// Each handler sets it back to null when it finishes.
	/// </summary>
	private EventCellItem _eventForTimeEdit;
	private readonly IEventRepository _eventRepository;
	private readonly IEventService _eventService;
	private readonly IEventListSettingsRepository _eventListSettingsRepository;
	/// <summary>
	/// Passed to the event service as the category filter. OnShowFilter replaces an empty set with
	/// every category id before showing the picker, and it never stores an empty selection.
	/// </summary>
	private IReadOnlyCollection<int> _categoriesForFilter = Array.Empty<int>();
	private readonly IEventCategoryRepository _eventCategoryRepository;
	private readonly ICacheService _cacheService = DependencyContainer.Current.Resolve<ICacheService>();
	private bool _isFilterActive;
	/// <summary>
	/// Bumped by each InitAsync call so that a rebuild can tell whether a newer one started while
	/// it was awaiting.
	/// </summary>
	private int _initVersion;

	public void InitControl(TimePickerControl timePicker)
	{
		_timePicker = timePicker;
	}

	public ObservableRangeCollection<CellItemBase> Items { get; } = new();

	private DateTime _selectedDate = DateTime.Now;

	/// <summary>
	/// The timer subscription made here lasts until OnCleanup. The Contains check keeps this
	/// instance from being added to the app's view model list twice.
	/// </summary>
	public EventsListViewModel()
	{
		_eventRepository = DependencyContainer.Current.Resolve<IEventRepository>();
		_eventService = DependencyContainer.Current.Resolve<IEventService>();
		_eventListSettingsRepository = DependencyContainer.Current.Resolve<IEventListSettingsRepository>();
		_eventCategoryRepository = DependencyContainer.Current.Resolve<IEventCategoryRepository>();

		EventAggregator.Subscribe<AppTimerTickMessage>(this, OnTimerTick);

		if (Application.Current is App app && !app.ViewModels.Contains(this))
		{
			app.ViewModels.Add(this);
		}
	}

	public DateTime SelectedDate
	{
		get => _selectedDate;
		set
		{
			if (_selectedDate == value)
			{
				return;
			}

			// Future values are clamped. For example, tomorrow at 09:00 is stored as the current
			// moment, so CanGoNext and IsBottomButtonVisible always compare against today or an
			// earlier day.
			_selectedDate = value <= DateTime.Now ? value : DateTime.Now;

			OnPropertyChanged(nameof(SelectedDate));
			OnPropertyChanged(nameof(CanGoNext));
			OnPropertyChanged(nameof(IsBottomButtonVisible));

			//сохраняем в кеш
			_cacheService.SelectedDate = _selectedDate;
		}
	}

	/// <summary>
	/// Compares calendar days only, so any time earlier today still counts as today and disables
	/// the next-day step.
	/// </summary>
	public bool CanGoNext => SelectedDate.Date < DateTime.Today;

	public bool IsBottomButtonVisible => SelectedDate.Date == DateTime.Today;

	public bool IsFilterActive
	{
		get => _isFilterActive;
		private set => SetProperty(ref _isFilterActive, value);
	}

	/// <summary>
	/// If another page changed the cached date, IsInitCompleted is cleared so the data for the new
	/// date is loaded. The page also reloads when the navigation parameters carry
	/// NeedRefreshDataKey, a key other flows such as OnAddFastEvent queue up.
	/// </summary>
	public override async Task OnAppearingAsync(IDictionary<string, object> navParameters)
	{
		if (SelectedDate != _cacheService.SelectedDate)
		{
			IsInitCompleted = false;
			SelectedDate = _cacheService.SelectedDate;
		}

		if (navParameters.ContainsKey(NeedRefreshDataKey) || !IsInitCompleted)
		{
			ShowAnimation();
			await InitAsync();
			HideAnimation();
			IsInitCompleted = true;
		}

		//чтобы убрать анимацию при возврате
		OnPropertyChanged(nameof(IsBottomButtonVisible));

		// Subscribed on every appearance and removed in OnDisappearing, so child switches are
		// handled only while the page is shown.
		EventAggregator.Subscribe<ChildSelectionFromAvatarMessage>(this, OnChildChanged);
	}

	public override async void OnDisappearing()
	{
		EventAggregator.Unsubscribe<ChildSelectionFromAvatarMessage>(this);

		await PopupManager.ClosePopupsAsync();
	}

	public override void OnCleanup()
	{
		EventAggregator.Unsubscribe<AppTimerTickMessage>(this);

		base.OnCleanup();
	}

	/// <summary>
	/// Builds the whole list in a local collection: events first, then a header and stats only when
	/// stats exist, then the first and last flags. Items is replaced with a single ReplaceRange
	/// call, so the UI never sees a list that is only partly built.
	/// </summary>
	private async Task InitAsync()
	{
		var version = ++_initVersion;
		var tempItems = new List<CellItemBase>();

		//events
		var items = await Task.Run(() => _eventService.GetEventsList(SelectedDate, AppSettings.SelectedChildId,
			_categoriesForFilter.ToArray()));
		// A finished event gets separate start and end tap targets. A running event has no end, so
		// a tap on its time area edits the start instead.
		foreach (EventCellItem item in items.OfType<EventCellItem>())
		{
			item.TapCommand = ShowEventMenuCommand;
			item.StopEventCommand = StopEventCommand;
			if (item.EndDate.HasValue)
			{
				item.TapOnEndTimeCommand = EndTimeEditCommand;
				item.TapOnStartCommand = StartTimeEditCommand;
			}
			else
			{
				item.TapOnEndTimeCommand = StartTimeEditCommand;
			}
		}

		// Only events whose TimeState is Present get numbers, and the same filter selects the
		// events that stats are computed from.
		ProcessNumbering(items.OfType<EventCellItem>().Where(x => x.TimeState == TimeStateEnum.Present));

		tempItems.AddRange(items);

		//stats
		var events = tempItems.OfType<IEvent>().Where(x => x.TimeState == TimeStateEnum.Present).ToArray();
		var statsItems = await InitStatsAsync(events);

		if (!statsItems.IsNullOrEmpty())
		{
			if (DeviceHelper.IsPhone)
			{
				tempItems.Add(new PhoneStatsHeader(LocalizedResources.Stats, ChangeStatsModeCommand));
			}
			else
			{
				tempItems.Add(new TabletHeaderItem(LocalizedResources.Stats));
			}

			tempItems.AddRange(statsItems);
		}

		// The flag goes to the first event cell in list order, whatever its TimeState is.
		var last = tempItems.OfType<EventCellItem>().FirstOrDefault();
		if (last != null)
		{
			last.IsLastEvent = true;
		}

		UiListHelper.SetFirstAndLast(tempItems);

		// Drops results from a rebuild that has been overtaken. For example, if a timer tick
		// starts version 5 and a day change starts version 6 before version 5 finishes, version 5
		// sees 6 != 5 and returns without touching Items.
		if (version != _initVersion)
		{
			return;
		}

		Items.ReplaceRange(tempItems);
	}

	/// <summary>
	/// Numbers the events after reversing them, so counting starts from the end of the list. For
	/// cells A, B and C, EndToEnd numbering gives C=1, B=2 and A=3. The None setting clears every
	/// Order to 0.
	/// </summary>
	private static void ProcessNumbering(IEnumerable<EventCellItem> events)
	{
		var reversed = events.Reverse().ToArray();
		if (EventSettings.EventNumberingType == EventNumberingTypeEnum.None)
		{
			foreach (var e in reversed)
			{
				e.Order = default;
			}

			return;
		}

		if (EventSettings.EventNumberingType == EventNumberingTypeEnum.EndToEnd)
		{
			for (var i = 0; i < reversed.Length; i++)
			{
				reversed[i].Order = i + 1;
			}

			return;
		}

		if (EventSettings.EventNumberingType == EventNumberingTypeEnum.SeparateByTime)
		{
			// Day and night events each keep their own counter. For cells A (day), B (night) and C
			// (day), the result is C=1, B=1 and A=2.
			var dayCounter = 0;
			var nightCounter = 0;
			foreach (var e in reversed)
			{
				if (e.IsNight)
				{
					nightCounter++;
					e.Order = nightCounter;
				}
				else
				{
					dayCounter++;
					e.Order = dayCounter;
				}
			}

			return;
		}

		// Any other numbering type counts per category. For cells A (category 3), B (category 7)
		// and C (category 7), the result is C=1, B=2 and A=1.
		var grouped = new Dictionary<int, int>();
		foreach (var e in reversed)
		{
			grouped.TryAdd(e.EventCategoryId, 0);
			grouped[e.EventCategoryId] += 1;
			e.Order = grouped[e.EventCategoryId];
		}
	}

	/// <summary>
	/// Returns an empty list when no list stats setting is enabled. In that case InitAsync adds no
	/// stats header either.
	/// </summary>
	private async Task<IList<CellItemBase>> InitStatsAsync(IReadOnlyCollection<IEvent> events)
	{
		var result = new List<CellItemBase>(10);

		var settings = await Task.Run(() => _eventListSettingsRepository.All(x => x.IsEnabled));
		if (!settings.IsNullOrEmpty())
		{
			//categories
			IReadOnlyList<EventCategoryDto> allCategories = await Task.Run(() => _eventCategoryRepository.All());

			//stats
			var stats = EventsListStatsFactory.GetEventsListStatistics(events, settings, allCategories)
				.Select(x => new SingleStatsCellItem(x));
			var statsItems = FillStatsCollection(stats.ToArray());
			result.AddRange(statsItems);
		}

		return result;
	}

	/// <summary>
	/// Marshals the rebuild onto the main thread. The version counter in InitAsync keeps an older
	/// overlapping rebuild from overwriting a newer one.
	/// </summary>
	private void OnChildChanged()
	{
		MainThread.InvokeOnMainThreadAsync(InitAsync);
	}

	/// <summary>
	/// Every app timer tick rebuilds the whole list while this view model is subscribed, which
	/// keeps running events and stats current.
	/// </summary>
	private void OnTimerTick()
	{
		MainThread.InvokeOnMainThreadAsync(InitAsync);
	}

	/// <summary>
	/// Closes the context menu first. The event is saved and the list rebuilt only when the user
	/// confirms a comment that differs from the stored one.
	/// </summary>
	private async Task ShowTextEditorAsync(EventCellItem e)
	{
		await PopupManager.ClosePopupsAsync();

		if (e == null)
		{
			return;
		}

		var result =
			await PopupManager.ShowPopupAsync<string>(new MultiLineTextPopup(e.InnerItem.Comment,
				LocalizedResources.Comment));
		if (result.IsConfirmed && result.Result != e.InnerItem.Comment)
		{
			e.InnerItem.Comment = result.Result;
			await Task.Run(() => _eventRepository.AddOrUpdate(e.InnerItem));
			await InitAsync();
		}
	}

	/// <summary>
	/// If today is later than LastDate, the page jumps to today before reloading. For example, when
	/// LastDate holds yesterday and the app resumes after midnight, the page switches to today.
	/// </summary>
	public void ForceRefresh()
	{
		MainThread.InvokeOnMainThreadAsync(() =>
		{
			if (DateTime.Today > LastDate)
			{
				SelectedDate = DateTime.Today;
			}

			return InitAsync();
		});
	}

	public DateTime LastDate { get; set; }


	protected override void OnOrientationChanged()
	{
		SupportOrientationHelper.RaiseOrientationChange(Items);

		base.OnOrientationChanged();
	}

	#region Команды

	/// <summary>
	/// These properties are expression-bodied, so each read calls CommandHelper.Create again
	/// instead of reusing a stored command.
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

	public ICommand GoToEventSettingsCommand => CommandHelper.Create(() => this.NavigateTo("EventsSettingsPage"));

	private ICommand ChangeStatsModeCommand => CommandHelper.Create<bool>(OnChangeStatsMode);

	public ICommand GoToNotesCommand => CommandHelper.Create(() =>
	{
		NotesListPage.WithBackButton = true;
		return this.NavigateTo(nameof(NotesListPage));
	});

	public ICommand GoToTodayCommand => CommandHelper.Create(OnGoToToday);

	public ICommand ShowFilterCommand => CommandHelper.Create(OnShowFilter);

	public ICommand GoToExportCommand => CommandHelper.Create(() => this.NavigateTo("EventsExportPage"));

	/// <summary>
	/// The early returns stop navigation past today and stop overlapping taps. The busy flag is
	/// cleared only after the reload for the new day completes.
	/// </summary>
	private async Task OnNextDay()
	{
		if (SelectedDate >= DateTime.Today)
		{
			return;
		}

		if (SelectedDate >= DateTime.MaxValue)
		{
			return;
		}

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

	/// <summary>
	/// The handler is attached before the picker opens and detaches itself in OnStartTimeChanged,
	/// so one opening leads to at most one save. The busy flag is released right away because
	/// opening the picker is not awaited.
	/// </summary>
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
		_timePicker.SelectedTime = item.StartDate.TimeOfDay;

		_timePicker.TimeChanged += OnStartTimeChanged;

		_timePicker.OpenPickerCommand.Execute(null);
		InputTransparent = false;
	}

	private void OnEndTimeEdit(EventCellItem item)
	{
		if (item == null)
		{
			return;
		}

		// A running event has no end time to edit.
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

	/// <summary>
	/// Saves a clone that has EndDate set to the rounded current time, so the cell shown on screen
	/// is not changed until the reload replaces it.
	/// </summary>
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

		InputTransparent = true;

		var cloned = item.InnerItem.Clone();
		cloned.EndDate = DateTime.Now.RoundDate();

		await Task.Run(() => _eventRepository.AddOrUpdate(cloned));
		await InitAsync();

		EventAggregator.SendMessage(new AndroidEventsWidgetUpdateMessage());

		InputTransparent = false;
	}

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

		// The chosen action is found by comparing the returned text with the localized labels. A
		// dismissed menu matches no branch and only clears the busy flag.
		var config = new ContextMenuPopupConfig(item.EventCategoryText)
		{
			Items =
			{
				new ContextMenuSelectableItem(LocalizedResources.Edit_Verb),
				new ContextMenuSelectableItem(LocalizedResources.Common_Remove, true)
			},
			SecondaryItems =
			{
				new ContextMenuSelectableItem(LocalizedResources.Comment)
			}
		};

		var result = await PopupManager.ShowContextMenu(config);
		if (result == LocalizedResources.Edit_Verb)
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

		InputTransparent = false;
	}

	private async Task OnAddEvent()
	{
		await PopupManager.ClosePopupsAsync();

		if (InputTransparent)
		{
			return;
		}

		InputTransparent = true;

		// The selected day is queued as a navigation parameter before navigating, so the editor
		// can start on the day being viewed.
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

		IReadOnlyList<EventCategoryDto> allCategories = await Task.Run(() => _eventCategoryRepository.All());
		var config = new SingleSelectionPopupConfig(LocalizedResources.Event_Type)
		{
			CellTemplate = new DataTemplate(typeof(EventCategorySelectableCell)),
			WithConfirmation = false
		};

		// Categories are listed by their Order value. With WithConfirmation set to false, the
		// popup completes as soon as one category is selected.
		foreach (var item in allCategories.OrderBy(x => x.Order))
		{
			config.Items.Add(new EventCategorySelectableItem(item));
		}

		var result = await PopupManager.ShowPopupAsync<ISelectable>(new SingleSelectionPopup(config));
		// Each early exit clears the busy flag itself, because the clear at the end of the method
		// is never reached on those paths.
		if (result.IsDismissed)
		{
			InputTransparent = false;
			return;
		}

		if (result.Result == null)
		{
			InputTransparent = false;
			return;
		}

		// The items come from EventCategorySelectableItem, and their Id is passed on as the
		// category id for the new event.
		var selectedCategory = (ISelectable<int>)result.Result;

		await Task.Run(() =>
			_eventRepository.CreateEvent(AppSettings.SelectedChildId, selectedCategory.Id));

		await WidgetHelper.SuggestEnableWidgetAsync2();

		await InitAsync();

		EventAggregator.SendMessage(new AndroidEventsWidgetUpdateMessage());

		//отправляем сообщение для обновления статистики, если программу выбросило из памяти,
		//то при следующем входе по сообщению автоматически обновятся данные. см OnAppearing
		NavigationHelper.Add("SleepStatsPage", NeedRefreshDataKey);

		InputTransparent = false;
	}

	private async Task OnEditEvent(EventCellItem itemViewModel)
	{
		await PopupManager.ClosePopupsAsync();

		if (itemViewModel == null)
		{
			return;
		}

		// The editor receives a clone, so edits that are never saved leave the list's own item
		// unchanged.
		NavigationHelper.Add(nameof(EventsEditorPage), EventsEditorPage.EventKey,
			itemViewModel.InnerItem.Clone());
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

		await Task.Run(() =>
		{
			_eventRepository.Delete(item.Id);
		});

		await InitAsync();

		EventAggregator.SendMessage(new AndroidEventsWidgetUpdateMessage());

		//отправляем сообщение для обновления статистики, если программу выбросило из памяти,
		//то при следующем входе по сообщению автоматически обновятся данные. см OnAppearing
		NavigationHelper.Add("SleepStatsPage", NeedRefreshDataKey);
	}

	/// <summary>
	/// Rebuilds only the stats part of the list in the requested layout. It collects the current
	/// stats from either layout, stores the new preference, removes the old stats cells, and then
	/// adds newly built ones.
	/// </summary>
	private void OnChangeStatsMode(bool showAsTiles)
	{
		if (Items == null)
		{
			return;
		}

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
		// Tiles hold several stats each, so they are flattened back into single stats before the
		// new layout is built.
		if (Items.Any(x => x is MultiStatsCellItem))
		{
			stats.AddRange(Items.OfType<MultiStatsCellItem>().SelectMany(x => x.Stats));
		}
		else
		{
			stats.AddRange(Items.OfType<SingleStatsCellItem>());
		}

		SleepListPreferences.ShowStatsAsTiles = showAsTiles;

		//фиксит item в китайском телефоне, item не изменяется, сливается со старым
		var statsItem = Items.OfType<PhoneStatsHeader>().FirstOrDefault();
		statsItem?.OnPropertyChanged(nameof(PhoneStatsHeader.IsListSelected));

		Items.RemoveRange(Items.OfType<SingleStatsCellItem>().ToArray());
		Items.RemoveRange(Items.OfType<MultiStatsCellItem>().ToArray());

		var statsItems = FillStatsCollection(stats);
		if (!statsItems.IsNullOrEmpty())
		{
			if (DeviceHelper.IsPhone)
			{
				if (statsItem == null)
				{
					Items.Add(new PhoneStatsHeader(LocalizedResources.Stats, ChangeStatsModeCommand));
				}
			}
			else
			{
				Items.Add(new TabletHeaderItem(LocalizedResources.Stats));
			}

			Items.AddRange(statsItems, NotifyCollectionChangedAction.Add);
		}

		UiListHelper.SetFirstAndLast(Items);

		HideAnimation();
	}

	private async Task OnGoToToday()
	{
		if (SelectedDate.Date == DateTime.Today)
		{
			return;
		}

		if (InputTransparent)
		{
			return;
		}

		InputTransparent = true;

		SelectedDate = DateTime.Today;
		await InitAsync();

		InputTransparent = false;
	}

	/// <summary>
	/// On the first opening, an empty filter is treated as all categories, so every box starts
	/// checked.
	/// </summary>
	private async Task OnShowFilter()
	{
		if (InputTransparent)
		{
			return;
		}

		InputTransparent = true;

		IReadOnlyList<EventCategoryDto> allCategories = _eventCategoryRepository.All();
		if (!_categoriesForFilter.Any())
		{
			_categoriesForFilter = allCategories.Select(x => x.DbId).ToArray();
		}

		var result =
			await PopupManager.ShowPopupAsync<SelectableReadonlyCollection>(
				new MultiSelectionPopup(
					new MultiSelectionPopupConfig(LocalizedResources.Event_Categories)
					{
						Items = allCategories.Select(x =>
						{
							var selectableCategory = new EventCategorySelectableItem(x);
							selectableCategory.IsSelected = _categoriesForFilter.Any(id => id == x.DbId);

							return selectableCategory;
						}).ToArray(),
						CellTemplate = new DataTemplate(typeof(EventCategorySelectableCell)),
					}));

		if (result.IsConfirmed)
		{
			SelectableReadonlyCollection res = result.Result;
			// Confirming with nothing checked resets the filter to every category. The filter
			// counts as active only when fewer than all categories are chosen: with 5 categories,
			// choosing 3 makes it active, while choosing 0 resets it to 5 and makes it inactive.
			_categoriesForFilter = res.Any()
				? res.OfType<EventCategorySelectableItem>().Select(x => x.Id).ToArray()
				: allCategories.Select(x => x.DbId).ToArray();

			IsFilterActive = _categoriesForFilter.Count != _eventCategoryRepository.Count();

			await InitAsync();
		}

		InputTransparent = false;
	}

	#endregion

	#region TimePicker

	/// <summary>
	/// Detaches itself first, so the next opening of the picker starts with no leftover handler. A
	/// null time from the picker saves nothing but still clears the pending cell.
	/// </summary>
	private async void OnEndTimeChanged(object sender, TimeSpan? e)
	{
		_timePicker.TimeChanged -= OnEndTimeChanged;

		if (e.HasValue && _eventForTimeEdit != null)
		{
			// Keeps the day of the existing end and replaces only its time. For example, an end at
			// 22:10 with 23:05 picked becomes 23:05 on the same day.
			var fullDate = _eventForTimeEdit.EndDate.GetValueOrDefault().Date.Add(e.Value);
			if (IsNewTimeValid(fullDate, _eventForTimeEdit.InnerItem, true))
			{
				var cloned = _eventForTimeEdit.InnerItem.Clone();
				cloned.EndDate = fullDate;
				_eventRepository.AddOrUpdate(cloned);

				await InitAsync();

				EventAggregator.SendMessage(new AndroidEventsWidgetUpdateMessage());
			}
		}

		_eventForTimeEdit = null;
	}

	private async void OnStartTimeChanged(object sender, TimeSpan? e)
	{
		_timePicker.TimeChanged -= OnStartTimeChanged;

		if (e.HasValue && _eventForTimeEdit != null)
		{
			// Keeps the day of the existing start and applies the picked time of day.
			var fullDate = _eventForTimeEdit.StartDate.Date.Add(e.Value);
			if (IsNewTimeValid(fullDate, _eventForTimeEdit.InnerItem, false))
			{
				var cloned = _eventForTimeEdit.InnerItem.Clone();
				cloned.StartDate = fullDate;
				_eventRepository.AddOrUpdate(cloned);

				await InitAsync();

				EventAggregator.SendMessage(new AndroidEventsWidgetUpdateMessage());
			}
		}

		_eventForTimeEdit = null;
	}

	/// <summary>
	/// Валидация нового события.
	/// </summary>
	/// <param name="newDate">Время старта или конца события</param>
	/// <param name="originalEvent">Оригинальное событие</param>
	/// <param name="isEnd">Если is End, то true</param>
	/// <returns>Полностью валидный</returns>
	private bool IsNewTimeValid(DateTime newDate, EventDto originalEvent, bool isEnd)
	{
		//максимальное время события не может быть в будущем;
		if (newDate > DateTime.Now)
		{
			return false;
		}

		// An end edit must not come before the start. A start edit is checked against the end only
		// when the event has one, since a running event has no upper bound apart from now.
		if (isEnd)
		{
			//конец события не может быть меньше начала;
			if (newDate < originalEvent.StartDate)
			{
				return false;
			}
		}
		else if (originalEvent.EndDate != null)
		{
			//начало события не может быть больше конца;
			if (newDate > originalEvent.EndDate.GetValueOrDefault(DateTime.Now))
			{
				return false;
			}
		}

		//событие не может пересекаться с другими.
		IReadOnlyCollection<DateRange> ranges = _eventRepository.GetDateRangesForPeriod(SelectedDate.Date.AddDays(-1),
			SelectedDate.Date.AddDays(1), AppSettings.SelectedChildId, originalEvent.DbId);
		// The other ranges cover the day before through the day after the selected date, with this
		// event left out by its DbId. An end edit tests start to new end, a start edit of a
		// finished event tests new start to end, and a running event tests only the new start
		// instant.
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

	#endregion
}
