/*
 * View model for a screen that lists one day of a child's sleeps. InitAsync builds Items in this
 * order: planned sleeps plus a "now" border (today only, with planning enabled), then sleep and
 * wake cells, then stats cells. The sleep, wake and stats cells come from a strategy picked by the
 * day-calculation preference. Tap handlers open context menus, pickers and popups. After each
 * change they save through the sleep facade or a repository, reload, flag other pages for refresh
 * and send UpdateSleepWidgetMessage. Shared state is SelectedDate, which is mirrored into
 * CacheService.SelectedDate; InputTransparent, which works as a busy flag that makes handlers
 * return early; and _sleepForTimeEdit, which lives from opening the time picker until its
 * TimeChanged callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using BabySleepTracker.Features.Base;
using BabySleepTracker.Features.Popups;
using BabySleepTracker.Features.Popups.Common;
using BabySleepTracker.Features.Popups.Models;
using BabySleepTracker.Features.Sleeps.Infrastructure;
using BabySleepTracker.Features.Sleeps.SleepEditor;
using BabySleepTracker.Features.Sleeps.SleepList.Infrastructure;
using BabySleepTracker.Features.Sleeps.SleepList.ViewModels.Items;
using BabySleepTracker.Infrastructure;
using BabySleepTracker.Infrastructure.Controls;
using BabySleepTracker.Infrastructure.Controls.Pickers;
using BabySleepTracker.Infrastructure.Controls.Popups;
using BabySleepTracker.Infrastructure.Controls.Stats.Models;
using BabySleepTracker.Infrastructure.Data.Repositories.Children;
using BabySleepTracker.Infrastructure.Data.Repositories.Sleeps;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Interfaces;
using BabySleepTracker.Infrastructure.Navigation;
using BabySleepTracker.Infrastructure.Preferences;
using BabySleepTracker.Infrastructure.ViewModels;
using BabySleepTracker.Infrastructure.ViewModels.Items.Base;
using BabySleepTracker.Infrastructure.Services;
using BabySleepTracker.Models.Common;
using BabySleepTracker.Models.Common.EventAggregator.Children;
using BabySleepTracker.Models.Common.EventAggregator.Settings;
using BabySleepTracker.Models.Common.EventAggregator.Widget;
using BabySleepTracker.Models.Common.Stats.Base;
using BabySleepTracker.Models.Db.Sleeps;
using BabySleepTracker.Models.Dto.Children;
using BabySleepTracker.Models.Dto.Planning;
using BabySleepTracker.Models.Dto.Sleep;
using BabySleepTracker.Models.Enums;
using BabySleepTracker.Models.Extensions;
using BabySleepTracker.Resources;
using Rg.Plugins.Popup.Services;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Essentials;
using Xamarin.Forms;
using BabySleepTracker.Features.Notifications.Infrastructure;

namespace BabySleepTracker.Features.Sleeps.SleepList.ViewModels;

public sealed class SleepListViewModel : ListViewModelBase
{
	#region Fields

	/// <summary>
	/// Reads planned future sleeps for today's page and deletes one from the planned-sleep menu.
	/// </summary>
	private readonly IPlanningSleepRepository _planningSleepRepository = DependencyContainer.Current.Resolve<IPlanningSleepRepository>();

	/// <summary>
	/// Supplied through InitControl. The start and end time edits use it without a null check, so
	/// InitControl has to run before any time text in a cell can be tapped.
	/// </summary>
	private TimePickerControl? _timePicker;

	/// <summary>
	/// Время засыпания/пробуждения, которое редактируется на данный момент.
	/// </summary>
	private SleepCellItem? _sleepForTimeEdit;
	#endregion


	/// <summary>
	/// Bound list for the screen. InitAsync replaces it as a whole, while OnChangeStatsMode swaps
	/// only its stats cells, which InitAsync always places last.
	/// </summary>
	public ObservableRangeCollection<CellItemBase> Items { get; } = new();

	/// <summary>
	/// These services, like the planning repository above, are resolved from the container when the
	/// view model is constructed.
	/// </summary>
	private readonly ISleepRepository _sleepRepository = DependencyContainer.Current.Resolve<ISleepRepository>();
	private readonly ISleepPlaceFacade _sleepPlaceFacade = DependencyContainer.Current.Resolve<ISleepPlaceFacade>();
	private readonly ISleepFacade _sleepFacade = DependencyContainer.Current.Resolve<ISleepFacade>();
	private readonly INotificationsFacade _notificationsFacade = DependencyContainer.Current.Resolve<INotificationsFacade>();

	#region Methods

	/// <summary>
	/// Used for subscription on timer notification.
	/// </summary>
	public void InitControl(TimePickerControl timePicker)
	{
		_timePicker = timePicker;
	}

	/// <summary>
	/// Reloads the list on the main thread. If another operation holds InputTransparent, the call
	/// is dropped, not queued. The finally block recomputes the bottom button and CanGoNext and
	/// clears the flag even when loading throws.
	/// </summary>
	public async Task ForceRefresh()
	{
		if (InputTransparent)
		{
			return;
		}
		InputTransparent = true;

		try
		{
			await MainThread.InvokeOnMainThreadAsync(() => InitAsync());
		}
		catch (Exception ex)
		{
			LogService.Current.Error(ex);
		}
		finally
		{
			CalculateBottomControls();
			OnPropertyChanged(nameof(CanGoNext));
			InputTransparent = false;
		}
	}

	public override async Task OnAppearingAsync(IDictionary<string, object> navParameters)
	{
		// When the shared selected date differs from this view model's date, the view model adopts
		// it and resets IsInitCompleted, which forces the reload below.
		if (SelectedDate != CacheService.SelectedDate)
		{
			SelectedDate = CacheService.SelectedDate;
			IsInitCompleted = false;
		}

		// A reload also happens when the navigation parameters carry NeedRefreshDataKey, the key
		// that the handlers below put for other pages through NavigationHelper.
		if (!IsInitCompleted || navParameters.ContainsKey(ViewModelBase.NeedRefreshDataKey))
		{
			// The flag is set before loading and stays true even if InitAsync throws. A failed
			// load is not retried on the next appearance unless the date changes or a refresh key
			// arrives.
			IsInitCompleted = true;
			ShowAnimation();
			try
			{
				await InitAsync();
			}
			catch (Exception ex)
			{
				LogService.Current.Error(ex);
			}
			HideAnimation();
		}

		// This runs on every appearance, even without a reload, because the today and yesterday
		// checks inside depend on the current clock, not only on SelectedDate.
		CalculateBottomControls();
		OnPropertyChanged(nameof(CanGoNext));

		// The store review request is skipped in debug builds.
		if (!App.IsDebug)
		{
			await MarketplaceHelper.RequestReviewAsync();
		}
	}

	/// <summary>
	/// Removes the four message subscriptions made in the constructor before the base cleanup runs.
	/// </summary>
	public override void OnCleanup()
	{
		EventAggregator.Unsubscribe<ChildSelectionFromAvatarMessage>(this);
		EventAggregator.Unsubscribe<ChildSelectionFromListMessage>(this);
		EventAggregator.Unsubscribe<TimeFormatChangedMessage>(this);
		EventAggregator.Unsubscribe<DateFormatChangedMessage>(this);
		base.OnCleanup();
	}
	#endregion Methods

	#region Constructors

	public SleepListViewModel()
	{
		// Seeds the shared date with the current moment. The first OnAppearingAsync compares
		// SelectedDate against this value and adopts it if they differ.
		CacheService.SelectedDate = NodaTimeHelper.Now;

		EventAggregator.Subscribe<ChildSelectionFromAvatarMessage>(this, OnChildChanged);
		EventAggregator.Subscribe<ChildSelectionFromListMessage>(this, OnChildChanged);
		EventAggregator.Subscribe<TimeFormatChangedMessage>(this, OnTimeFormatChanged);
		EventAggregator.Subscribe<DateFormatChangedMessage>(this, OnDateFormatChanged);

		App.TimerQueue.AddTask(new SleepListTimerTask {ViewModel = this});
	}
	#endregion Constructors

	#region Properties

	/// <summary>
	/// Views learn of changes only when IsItemsEmpty is raised explicitly, which InitAsync and
	/// OnChangeStatsMode do.
	/// </summary>
	public bool IsItemsEmpty => !Items.Any();

	private DateTime _selectedDate = NodaTimeHelper.Today;

	public DateTime SelectedDate
	{
		get => _selectedDate;
		set
		{
			// An equal value returns early, so neither change notifications nor the cache write
			// happen.
			if(_selectedDate == value)
			{
				return;
			}
			// Dates later than tomorrow are clamped to tomorrow, and the cache below receives the
			// clamped date.
			_selectedDate = value <= NodaTimeHelper.Today.AddDays(1) ? value : NodaTimeHelper.Today.AddDays(1);
			// For example, with today the 10th, assigning the 15th stores and reports the 11th.
			// CanGoNext is raised as well because it is derived from this date.
			OnPropertyChanged(nameof(SelectedDate));
			OnPropertyChanged(nameof(CanGoNext));

			// The cache always receives the date part only, while the field can keep a time of day
			// if one was assigned.
			CacheService.SelectedDate = _selectedDate.Date;
		}
	}

	/// <summary>
	/// Only days before today allow Next. So although the setter accepts tomorrow, stepping with
	/// OnNextDay never goes past today.
	/// </summary>
	public bool CanGoNext => SelectedDate.Date < NodaTimeHelper.Today;

	private string? _bottomButtonText;
	public string? BottomButtonText
	{
		get => _bottomButtonText;
		private set => SetProperty(ref _bottomButtonText, value);
	}

	private ICommand? _bottomButtonCommand;

	/// <summary>
	/// This property, the text and the visibility are set only by CalculateBottomControls.
	/// </summary>
	public ICommand? BottomButtonCommand
	{
		get => _bottomButtonCommand;
		private set => SetProperty(ref _bottomButtonCommand, value);
	}

	private bool _isBottomButtonVisible;

	public bool IsBottomButtonVisible
	{
		get => _isBottomButtonVisible;
		private set => SetProperty(ref _isBottomButtonVisible, value);
	}

	public DateTime LastDate { get; set; }
	#endregion Properties

	#region Event Handler

	/// <summary>
	/// Pushes the current 24-hour setting to the shared time picker, if InitControl has supplied
	/// one.
	/// </summary>
	private void OnTimeFormatChanged()
	{
		if (_timePicker != null)
		{
			_timePicker.Is24Hours = I18nHelper.Is24Hours;
		}
	}

	private void OnDateFormatChanged()
	{
	}
	#endregion Event Handler

	#region Private Methods

	private async Task InitAsync(bool withAnimation = false)
	{
		// With no child cached, nothing is loaded, and Items and the empty flag stay as they were.
		if (ChildrenRepository.Cache == null)
		{
			return;
		}
		IsAnimationVisible = withAnimation;

		try
		{
			string childId = ChildrenRepository.Cache.SyncId;
			// Cells are collected in a local list and handed to Items in one ReplaceRange, so the
			// view sees one change instead of one per cell.
			List<CellItemBase> presentationItems = new();

			#region Будущие планируемые сны

			if (AppFeatures.WithPlanning)
			{
				// Planned sleeps appear only on today's page.
				if (SelectedDate.Date == NodaTimeHelper.Today)
				{
					// Sorted by Start, newest first, so the latest planned sleep sits at the top,
					// furthest from the now border.
					FutureSleepCellItem[] futureItems = (await Task.Run(() => _planningSleepRepository.GetFutureSleeps(childId)))
						.OrderByDescending(x => x.Start)
						.Select(x => new FutureSleepCellItem(x)
						{
							TapCommand = ShowFutureSleepMenuCommand
						})
						.ToArray();

					// The border is added only when planned sleeps exist, and it separates them
					// from the day's actual sleeps below.
					if (futureItems.Any())
					{
						presentationItems.AddRange(futureItems);
						presentationItems.Add(new NowBorderCellItem());
					}
				}
			}
			#endregion

			#region Сны, пробуждения и статистика
			SleepDayCalculationEnum calculationType = AppPreferences.DayCalculation;
			// The strategy decides which sleeps and wakes belong to SelectedDate and how their
			// cells and stats are built for the chosen day-calculation mode.
			ISleepListStrategy strategy = SleepListStrategy.Get(calculationType);

			// One fetch feeds both the cells and the stats. The repository query and the stats
			// calculation run on worker threads, while GetCells runs on the caller's thread.
			IReadOnlyList<ISleepOrWake> sleepsAndWakes = await Task.Run(()=> strategy.GetSleepsAndWakes(SelectedDate, childId));

			IReadOnlyList<CellItemBase> sleepCells = strategy.GetCells(SelectedDate, sleepsAndWakes);
			// Commands are attached after the strategy builds the cells. Only SleepCellItem
			// entries get them; other cell types are left as returned.
			SetSleepCellsCommands(sleepCells);
			presentationItems.AddRange(sleepCells);
			
			IReadOnlyList<CellItemBase> statsCells = await Task.Run(()=> strategy.CreateStatsCells(SelectedDate, sleepsAndWakes, calculationType));
			SetStatsCommands(statsCells);
			presentationItems.AddRange(statsCells);
			#endregion

			// First and last are marked only once every section has been joined, so the marks span
			// the whole list and not each section.
			UiListHelper.SetFirstAndLast(presentationItems);
			Items.ReplaceRange(presentationItems);

			// This must follow ReplaceRange because the bottom button reads the SleepCellItem
			// entries now in Items.
			CalculateBottomControls();
		}
		catch (Exception exception)
		{
			// On failure the list is emptied, not left stale. IsItemsEmpty is raised and the
			// animation is hidden on both paths.
			Items.Clear();
			LogService.Current.Error(exception);
		}

		OnPropertyChanged(nameof(IsItemsEmpty));
		IsAnimationVisible = false;
	}

	/// <summary>
	/// Tapping the body opens the sleep menu, the start time text opens the start-time edit, and
	/// the end time text opens the end-time edit.
	/// </summary>
	private void SetSleepCellsCommands(IEnumerable<CellItemBase> sleepCells)
	{
		foreach(SleepCellItem item in sleepCells.OfType<SleepCellItem>())
		{
			item.TapCommand = ShowSleepMenuCommand;
			item.TapOnStartCommand = StartTimeEditCommand;
			item.TapOnEndTimeCommand = EndTimeEditCommand;
		}
	}

	/// <summary>
	/// The phone stats header gets the tiles or list switch; single and multi stats cells both open
	/// the stats dialog, the multi cell through its own SetCommand.
	/// </summary>
	private void SetStatsCommands(IReadOnlyList<CellItemBase> statsCells)
	{
		foreach(SleepListPhoneStatsHeaderItem x in statsCells.OfType<SleepListPhoneStatsHeaderItem>())
		{
			x.ChangeModeCommand = ChangeStatsModeCommand;
		}
		foreach(SingleStatsCellItem x in statsCells.OfType<SingleStatsCellItem>())
		{
			x.TapCommand = ShowStatsDialogCommand;
		}
		foreach(MultiStatsCellItem x in statsCells.OfType<MultiStatsCellItem>())
		{
			x.SetCommand(ShowStatsDialogCommand);
		}
	}

	/// <summary>
	/// For today the button is always shown: it shows Stop when the latest-starting present sleep
	/// has no End, otherwise Start. For yesterday it appears only in the Stop case. For other days
	/// it is hidden. For example, if today a sleep started at 13:10 is still running, the button
	/// shows Stop. StopSleepAsync looks up the last active sleep itself when it gets null.
	/// </summary>
	private void CalculateBottomControls()
	{
		string? bottomButtonText;
		ICommand bottomButtonCommand = StartSleepCommand;
		bottomButtonText = LocalizedResources.SleepList_StartSleep;
		bool isShown = false;
		if (NodaTimeHelper.IsToday(SelectedDate))
		{
			// Ascending order by Start followed by LastOrDefault selects the latest-starting
			// present sleep. Only its End is checked, so an earlier sleep with no end does not
			// switch the button to Stop.
			SleepDto? lastSleepWithoutEnd = Items.OfType<SleepCellItem>()
				.Where(x => x.InnerItem.IsPresent())
				.OrderBy(x => x.InnerItem.Start)
				.Select(x => x.InnerItem)
				.LastOrDefault();
			if (lastSleepWithoutEnd != null)
			{
				if (lastSleepWithoutEnd.End == null)
				{
					bottomButtonText = LocalizedResources.SleepList_StopSleep;
					bottomButtonCommand = StopSleepCommand;
				}
			}
			isShown = true;
		}
		else if (NodaTimeHelper.IsYesterday(SelectedDate))
		{
			SleepDto? lastSleepWithoutEnd = Items.OfType<SleepCellItem>()
				.Where(x => x.InnerItem.IsPresent())
				.OrderBy(x => x.InnerItem.Start)
				.Select(x => x.InnerItem)
				.LastOrDefault();
			if (lastSleepWithoutEnd != null)
			{
				if (lastSleepWithoutEnd.End == null)
				{
					bottomButtonText = LocalizedResources.SleepList_StopSleep;
					bottomButtonCommand = StopSleepCommand;
					isShown = true;
				}
			}
		}
		IsBottomButtonVisible = isShown;
		BottomButtonCommand = bottomButtonCommand;
		BottomButtonText = bottomButtonText;
	}

	/// <summary>
	/// The reload is started without awaiting it and without checking InputTransparent, so it can
	/// overlap an operation already running.
	/// </summary>
	private void OnChildChanged()
	{
		MainThread.InvokeOnMainThreadAsync(() => InitAsync());
	}
	#endregion Private Methods

	#region Commands

	/// <summary>
	/// Each read of these expression-bodied properties calls CommandHelper.Create again.
	/// </summary>
	public ICommand NextDayCommand => CommandHelper.Create(OnNextDay);

	public ICommand PreviousDayCommand => CommandHelper.Create(OnPreviousDay);

	public ICommand GoToTodayCommand => CommandHelper.Create(OnGoToToday);

	public ICommand AcceptSelectedDateCommand => CommandHelper.Create(OnAcceptSelectedDate);

	/// <summary>
	/// These private commands are handed to cells in SetSleepCellsCommands, SetStatsCommands and
	/// InitAsync, not bound directly by the view.
	/// </summary>
	private ICommand StartTimeEditCommand => CommandHelper.Create<SleepCellItem?>(OnStartTimeEdit);
	private ICommand EndTimeEditCommand => CommandHelper.Create<SleepCellItem?>(OnEndTimeEdit);
	private ICommand ShowFutureSleepMenuCommand => CommandHelper.Create<FutureSleepCellItem?>(OnShowPlanningSleepMenu);
	private ICommand ShowSleepMenuCommand => CommandHelper.Create<SleepCellItem?>(OnShowSleepMenu);
	private ICommand ShowStatsDialogCommand => CommandHelper.Create<SingleStatsCellItem?>(OnShowStatsDialog);

	public ICommand AddSleepFromToolbarCommand => CommandHelper.Create(OnGoToEditorFromBottomButton);

	/// <summary>
	/// CalculateBottomControls puts one of these two on the bottom button.
	/// </summary>
	private ICommand StartSleepCommand => CommandHelper.Create(StartSleepAsync);
	private ICommand StopSleepCommand => CommandHelper.Create<SleepDto?>(StopSleepAsync);
	private ICommand ChangeStatsModeCommand => CommandHelper.Create<bool>(OnChangeStatsMode);

	public ICommand GoToExcelReportCommand => CommandHelper.Create(() => NavigateTo("SleepExcelExportPage"));
	public ICommand GoToSleepListStatsSettingsCommand => CommandHelper.Create(() => NavigateTo("SleepSettingsPage"));
	#endregion Commands

	#region Command's Methods

	private async Task OnNextDay()
	{
		// This matches CanGoNext: stepping forward stops at today.
		if (SelectedDate.Date >= NodaTimeHelper.Today)
		{
			return;
		}

		// AddDays would throw ArgumentOutOfRangeException past DateTime.MaxValue; the MinValue
		// check in OnPreviousDay guards the other end.
		if (SelectedDate >= DateTime.MaxValue)
		{
			return;
		}

		if (InputTransparent)
		{
			return;
		}

		// The busy flag is raised before the date changes, so repeated taps during the load are
		// ignored. InitAsync catches its own load errors, so the flag is normally cleared.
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

	private async Task OnGoToToday()
	{
		if (SelectedDate.Date == NodaTimeHelper.Today)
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

	private async Task OnAcceptSelectedDate()
	{
		if (InputTransparent)
		{
			return;
		}
		InputTransparent = true;

		// Reloads for whatever SelectedDate currently holds; this handler does not change the date
		// itself.
		await InitAsync();

		InputTransparent = false;
	}


	private void OnStartTimeEdit(SleepCellItem? cellItem)
	{
		if (cellItem == null)
		{
			return;
		}

		// In Midnight mode, a cell whose bottom time text reads "00:00" does not open the
		// start-time edit.
		if (AppPreferences.DayCalculation == SleepDayCalculationEnum.Midnight)
		{
			if (cellItem.BottomTimeText.ToString() == "00:00")
			{
				return;
			}
		}

		if (InputTransparent)
		{
			return;
		}

		// The flag covers only the opening of the picker. The chosen time arrives later through
		// TimeChanged, after the flag has been cleared.
		InputTransparent = true;

		_sleepForTimeEdit = cellItem;
		_timePicker.SelectedTime = cellItem.Start.TimeOfDay;
		// The subscription is one-shot, because OnStartTimeChanged unsubscribes itself first.
		_timePicker.TimeChanged += OnStartTimeChanged;
		_timePicker.OpenPickerCommand.Execute(null);

		InputTransparent = false;
	}

	/// <summary>
	/// Async void because this is an event handler, so exceptions after an await are not observed
	/// by any caller. A null time skips the update, but _sleepForTimeEdit is still cleared.
	/// </summary>
	private async void OnStartTimeChanged(object sender, TimeSpan? e)
	{
		_timePicker.TimeChanged -= OnStartTimeChanged;

		if (e != null && _sleepForTimeEdit != null)
		{
			// Works on a clone, so the cell's own SleepDto stays unchanged when validation fails.
			SleepDto item = _sleepForTimeEdit.InnerItem.Clone();
			// Only the time of day changes; the date and offset of the original start are kept.
			// For example, a start at 21:40 picked as 22:05 becomes 22:05 on the same date.
			DateTimeOffset newStart = TimeZoneHelper.FromLocal(item.Start.Date.Add(e.Value), item.Start.Offset);
			// An empty or null error string means the new start is accepted; any other string is
			// shown as an error popup instead of saving.
			string error = SleepsValidator.Validate(newStart, item.End, item.IsNight, item.DbId);
			if (string.IsNullOrEmpty(error))
			{
				item.Start = newStart;

				await _sleepFacade.UpdateSleepAsync(item);

				await InitAsync();
				EventAggregator.SendMessage(new UpdateSleepWidgetMessage());
			}
			else
			{
				await PopupManager.ShowErrorAsync(error);
			}
		}

		_sleepForTimeEdit = null;
	}

	private void OnEndTimeEdit(SleepCellItem? cellItem)
	{
		// An ongoing sleep has no end to edit, so it is ignored. In Midnight mode a cell whose top
		// text reads "24:00" is ignored too.
		if (cellItem == null || cellItem.End == null)
		{
			return;
		}

		if (AppPreferences.DayCalculation == SleepDayCalculationEnum.Midnight)
		{
			if (cellItem.TopTimeText.ToString() == "24:00")
			{
				return;
			}
		}

		if (InputTransparent)
		{
			return;
		}

		InputTransparent = true;

		_sleepForTimeEdit = cellItem;
		_timePicker.SelectedTime = cellItem.End.Value.TimeOfDay;
		_timePicker.TimeChanged += OnEndTimeChanged;
		_timePicker.OpenPickerCommand.Execute(null);

		InputTransparent = false;
	}

	private async void OnEndTimeChanged(object sender, TimeSpan? e)
	{
		_timePicker.TimeChanged -= OnEndTimeChanged;

		if (e != null && _sleepForTimeEdit?.End != null)
		{
			SleepDto? item = _sleepForTimeEdit.InnerItem.Clone();
			// The new end keeps the date of the old end, not the start's date. For example, a
			// sleep from 22:00 on the 4th to 06:30 on the 5th, picked as 07:00, ends at 07:00 on
			// the 5th.
			DateTimeOffset newEnd = TimeZoneHelper.FromLocal(item.End!.Value.Date.Add(e.Value), item.End.Value.Offset);
			string error = SleepsValidator.Validate(item.Start, newEnd, item.IsNight, item.DbId);
			if (string.IsNullOrEmpty(error))
			{
				item.End = newEnd;
				await _sleepFacade.UpdateSleepAsync(item);
				await InitAsync();
				EventAggregator.SendMessage(new UpdateSleepWidgetMessage());
			}
			else
			{
				await PopupManager.ShowErrorAsync(error);
			}
		}

		_sleepForTimeEdit = null;
	}

	private async Task OnShowPlanningSleepMenu(FutureSleepCellItem? item)
	{
		if (item == null)
		{
			return;
		}

		if (InputTransparent)
		{
			return;
		}

		// Unlike the other handlers, this one only reads InputTransparent and never sets it. The
		// busy animation covers the whole menu interaction instead.
		ShowAnimation();

		string action = await PopupManager.ShowContextMenu(new ContextMenuPopupConfig($"{LocalizedResources.ScheduledSleep}: {I18nHelper.Time(item.Start)}")
		{
			Items =
			{
				new ContextMenuSelectableItem(LocalizedResources.Edit_Verb),
				new ContextMenuSelectableItem(LocalizedResources.Remove_Verb, true)
			}
		});
		if (action == LocalizedResources.Edit_Verb)
		{
			// The planned sleep editor edits the sleep handed on under its key.
			NavigationHelper.Add("FutureSleepEditorPage", FutureSleepEditor.FutureSleepEditorPage.SleepToEditKey, item.InnerItem);
			await Shell.Current.GoToAsync("FutureSleepEditorPage");
		}
		else if (action == LocalizedResources.Remove_Verb)
		{
			if (DeviceHelper.IsAndroid)
			{
				await Task.Delay(500);
			}
			if (await PopupManager.ShowConfirmationAsync(LocalizedResources.Warning, LocalizedResources.Delete_Confirmation))
			{
				// The delete runs synchronously. Future-sleep notifications are reprocessed for
				// the child only when notifications exist, the version is paid and permission is
				// granted. Then the list reloads.
				_planningSleepRepository.Delete(item.InnerItem.DbId);

				if (AppFeatures.WithNotifications && AppFeatures.IsPaidVersion)
				{
					if (await PermissionHelper.CheckNotificationsAsync())
					{
						await _notificationsFacade.ProcessFutureSleepAsync(ChildrenRepository.Cache.SyncId);
					}
				}
				await InitAsync();

				EventAggregator.SendMessage(new UpdateSleepWidgetMessage());
			}
		}

		HideAnimation();
	}

	private async Task OnShowSleepMenu(SleepCellItem? cellItem)
	{
		if (cellItem == null)
		{
			return;
		}

		if (InputTransparent)
		{
			return;
		}

		InputTransparent = true;

		// The menu title is "sleep or night label: start - end", and the end part is left out for
		// an ongoing sleep.
		string sleepOrNight = StringManager.GetSleepTimeString(cellItem.IsNight);
		string timeString = TimeSpanHelper.ToSumString(cellItem.Start.TimeOfDay) ?? "";
		if (cellItem.End != null)
		{
			timeString += " - " + cellItem.EndTimeString;
		}

		ContextMenuPopupConfig config = new($"{sleepOrNight}: {timeString}");

		config.Items.Add(new ContextMenuSelectableItem(LocalizedResources.Edit_Verb));
		config.Items.Add(new ContextMenuSelectableItem(LocalizedResources.Remove_Verb, true));
		// Stop is offered for an ongoing sleep. Continue is offered when the time from End to now
		// is at most 30 minutes: a sleep that ended at 14:10 can be continued at 14:35, but not at
		// 14:45.
		if (cellItem.End == null)
		{
			config.SecondaryItems.Add(new ContextMenuSelectableItem(LocalizedResources.Stop));
		}
		else if (TimeSpanHelper.GetDuration(cellItem.End.Value, TimeZoneHelper.Now()).TotalMinutes <= 30)
		{
			config.SecondaryItems.Add(new ContextMenuSelectableItem(LocalizedResources.ContinueSleep));
		}
		config.SecondaryItems.Add(new ContextMenuSelectableItem(LocalizedResources.Comment));
		if (AppFeatures.WithTags)
		{
			config.SecondaryItems.Add(new ContextMenuSelectableItem(LocalizedResources.Tags));
		}
		if (AppFeatures.WithPlaces)
		{
			config.SecondaryItems.Add(new ContextMenuSelectableItem(LocalizedResources.SleepPlace));
			// A second place can be chosen only once a first place exists.
			if (cellItem.Places.Any())
			{
				config.SecondaryItems.Add(new ContextMenuSelectableItem(LocalizedResources.SleepPlace_Second));
			}
		}

		// The chosen action is matched against the localized labels. Any other result, such as a
		// dismissed menu, does nothing. Stop and Continue change the cell's own SleepDto before
		// saving, while Edit passes a clone.
		string action = await PopupManager.ShowContextMenu(config);
		if (action == LocalizedResources.Stop)
		{
			ShowAnimation();
			await StopSleepAsync(cellItem.InnerItem);
			HideAnimation();
		}
		else if (action == LocalizedResources.ContinueSleep)
		{
			ShowAnimation();
			await ContinueSleepAsync(cellItem.InnerItem);
			HideAnimation();
		}
		else if (action == LocalizedResources.Edit_Verb)
		{
			ShowAnimation();
			await OnEditSleep(cellItem.InnerItem);
			HideAnimation();
		}
		else if (action == LocalizedResources.Remove_Verb)
		{
			ShowAnimation();
			await OnRemoveSleep(cellItem.InnerItem);
			HideAnimation();
		}
		else if (action == LocalizedResources.Comment)
		{
			await OnShowCommentDialog(cellItem);
		}
		else if (action == LocalizedResources.Tags)
		{
			await OnShowTagsDialog(cellItem);
		}
		else if (action == LocalizedResources.SleepPlace)
		{
			await OnShowSleepPlaceDialog(cellItem, 1);
		}
		else if (action == LocalizedResources.SleepPlace_Second)
		{
			await OnShowSleepPlaceDialog(cellItem, 2);
		}

		InputTransparent = false;
	}


	private async Task OnShowStatsDialog(SingleStatsCellItem? statisticItem)
	{
		// Only stats whose Inner implements IStatsWithNorm open the dialog. The two known base
		// types must also be active, and other IStatsWithNorm types pass through.
		if (!AppFeatures.WithNorms)
		{
			return;
		}

		if (statisticItem?.Inner is not IStatsWithNorm statsData)
		{
			return;
		}

		if (statsData is TimeSpanStatsWithNormBase timeSpanStats)
		{
			if (!timeSpanStats.IsActive)
			{
				return;
			}
		}
		else if (statsData is IntStatsWithNormBase intStats)
		{
			if (!intStats.IsActive)
			{
				return;
			}
		}

		if (InputTransparent)
		{
			return;
		}

		// The flag is cleared as soon as PushAsync completes.
		InputTransparent = true;

		SleepListStatsInfoDialog page = new(statsData);
		await PopupNavigation.Instance.PushAsync(page);

		InputTransparent = false;
	}

	/// <summary>
	/// Call it to add new Sleep.
	/// </summary>
	private async Task OnAddSleep()
	{
		// Open popups are closed first. No sleep is handed to the editor, unlike OnEditSleep.
		await PopupManager.ClosePopupsAsync();
		await Shell.Current.GoToAsync("SleepEditorPage");
	}

	/// <summary>
	/// Call it to update sleep.
	/// </summary>
	/// <param name="item">Sleep to update.</param>
	private async Task OnEditSleep(SleepDto? item)
	{
		if (item == null)
		{
			return;
		}

		// A clone is handed to the editor under SleepKey, so the editor works on its own copy and
		// not on the listed item.
		NavigationHelper.Add("SleepEditorPage", SleepEditorPage.SleepKey, item.Clone());
		await Shell.Current.GoToAsync("SleepEditorPage");
	}

	/// <summary>
	/// Клик по кнопке в нижней части экрана.
	/// </summary>
	private async Task OnGoToEditorFromBottomButton()
	{
		if (InputTransparent)
		{
			return;
		}

		InputTransparent = true;

		// With planning enabled and today selected, the user chooses between a regular and a
		// planned sleep. In every other case the button goes straight to the check for a regular
		// sleep. Dismissing the choice does nothing.
		if (AppFeatures.WithPlanning)
		{
			if (SelectedDate.Date == NodaTimeHelper.Today)
			{
				string action = await PopupManager.ShowContextMenu(new ContextMenuPopupConfig(LocalizedResources.Choose_Action)
				{
					Items =
					{
						new ContextMenuSelectableItem(LocalizedResources.Add_Sleep),
						new ContextMenuSelectableItem(LocalizedResources.Add_PlanningSleep)
					}
				});
				if (action == LocalizedResources.Add_Sleep)
				{
					await CheckRegularSleepAsync();
				}
				else if (action == LocalizedResources.Add_PlanningSleep)
				{
					await Shell.Current.GoToAsync("FutureSleepEditorPage");
				}
			}
			else
			{
				await CheckRegularSleepAsync();
			}
		}
		else
		{
			await CheckRegularSleepAsync();
		}

		InputTransparent = false;
	}

	private async Task CheckRegularSleepAsync()
	{
		// The last active sleep is fetched for the child regardless of SelectedDate, so the
		// warning can name a sleep from another day.
		SleepDto? sleepWithoutEnd = await Task.Run(() => _sleepRepository.GetLastActiveSleep(ChildrenRepository.Cache.SyncId));
		if (sleepWithoutEnd != null)
		{
			string warning = LocalizedResources.DreamsViewModel_Warning_1 + " " + I18nHelper.DayMonthFull(sleepWithoutEnd.Start.DateTime);

			string action = await PopupManager.ShowContextMenu(new ContextMenuPopupConfig(warning)
			{
				Title = warning,
				Items =
				{
					new ContextMenuSelectableItem(LocalizedResources.Stop),
					new ContextMenuSelectableItem(LocalizedResources.Edit_Verb),
					new ContextMenuSelectableItem(LocalizedResources.DreamsViewModel_AddNow)
				}
			});
			// Stop and Edit act on clones of the found sleep. "Add now" opens the editor even
			// though a sleep without an end exists.
			if (action == LocalizedResources.Stop)
			{
				await StopSleepAsync(sleepWithoutEnd.Clone());
			}
			else if (action == LocalizedResources.Edit_Verb)
			{
				await OnEditSleep(sleepWithoutEnd.Clone());
			}
			else if (action == LocalizedResources.DreamsViewModel_AddNow)
			{
				await OnAddSleep();
			}
		}
		else
		{
			await OnAddSleep();
		}
	}

	/// <summary>
	/// Remove Sleep or Waking.
	/// </summary>
	/// <param name="item">Sleep or Waking to remove.</param>
	private async Task OnRemoveSleep(SleepDto? item)
	{
		await PopupManager.ClosePopupsAsync();
		if (item == null)
		{
			return;
		}

		// The confirmation text shows start and end, and EndOrNow stands in for the end of a sleep
		// that is still running.
		string? endTime = TimeSpanHelper.ToSumString(item.EndOrNow().TimeOfDay);
		string? timeString = $"{TimeSpanHelper.ToSumString(item.Start.TimeOfDay)} - {endTime}";

		string message = string.Format(LocalizedResources.SleepList_RemoveSleep_Confirmation, timeString);
		bool res = await PopupManager.ShowConfirmationAsync(LocalizedResources.Remove_Verb, message);

		if (res)
		{
			// After removal, the event list, the stats and the notifications pages are flagged to
			// refresh, and the widget is told before the animated reload.
			await _sleepFacade.RemoveSleepAsync(item);

			// state after delete
			NavigationHelper.Add("EventListPage", ViewModelBase.NeedRefreshDataKey);
			NavigationHelper.Add("SleepStatsPage", ViewModelBase.NeedRefreshDataKey);
			NavigationHelper.Add("NotificationsListPage", ViewModelBase.NeedRefreshDataKey);

			EventAggregator.SendMessage(new UpdateSleepWidgetMessage());
			await InitAsync(true);
		}
	}

	/// <summary>
	/// Запустить сон.
	/// </summary>
	private async Task StartSleepAsync()
	{
		// An existing active sleep blocks a new start. The user can only show it, by jumping to
		// its day, or remove it.
		SleepDto? sleepWithoutEnd = await Task.Run(() => _sleepRepository.GetLastActiveSleep(ChildrenRepository.Cache.SyncId));
		if (sleepWithoutEnd != null)
		{
			string action = await PopupManager.ShowContextMenu(new ContextMenuPopupConfig(LocalizedResources.DreamsViewModel_Warning_1 + " " + I18nHelper.DayMonthFull(sleepWithoutEnd.Start.DateTime))
			{
				Items =
				{
					new ContextMenuSelectableItem(LocalizedResources.Show),
					new ContextMenuSelectableItem(LocalizedResources.Remove_Verb, true)
				}
			});
			if (action == LocalizedResources.Show)
			{
				ShowAnimation();
				// покажем сон
				if (!sleepWithoutEnd.IsNight)
				{
					// A day sleep is shown on its start date. Assigning SelectedDate also updates
					// the shared cache.
					SelectedDate = sleepWithoutEnd.Start.Date;
				}
				else
				{
					// A night sleep that starts at 07:00 or later is shown on its start date; one
					// that starts before 07:00 belongs to the previous evening's day, unless days
					// are counted from midnight, e.g. a night sleep starting 02:30 on the 5th
					// selects the 4th.
					SelectedDate = sleepWithoutEnd.Start.TimeOfDay.Hours >= 7 || AppPreferences.DayCalculation == SleepDayCalculationEnum.Midnight
						? sleepWithoutEnd.Start.Date
						: sleepWithoutEnd.Start.AddDays(-1).Date;
				}

				await InitAsync(true);
				HideAnimation();
			}
			else if (action == LocalizedResources.Remove_Verb)
			{
				ShowAnimation();
				await _sleepFacade.RemoveSleepAsync(sleepWithoutEnd);
				await InitAsync(true);
				HideAnimation();

				// state after delete
				NavigationHelper.Add("EventListPage", ViewModelBase.NeedRefreshDataKey);
				NavigationHelper.Add("SleepStatsPage", ViewModelBase.NeedRefreshDataKey);
				EventAggregator.SendMessage(new UpdateSleepWidgetMessage());
			}
		}
		else
		{
			// A new sleep is marked night or day from the current time of day, and its start is
			// now with seconds trimmed.
			SleepDto sleep = new()
			{
				ChildId = ChildrenRepository.Cache.DbId,
				ChildIdForSync = ChildrenRepository.Cache.SyncId,
				IsNight = DayTimeHelper.IsNightTime(NodaTimeHelper.Now.TimeOfDay)
			};
			sleep.Start = TimeZoneHelper.Now().TrimSeconds();

			// The default place is added unless the facade returns one of the two special values
			// "last" or "empty".
			string defaultPlaceId = _sleepPlaceFacade.GetDefaultSleepPlace();
			if (defaultPlaceId != "last" && defaultPlaceId != "empty")
			{
				sleep.Places.Add(defaultPlaceId);
			}

			await _sleepFacade.AddSleepAsync(sleep);
			await InitAsync(true);

			// The widget suggestion is awaited before the other pages are flagged and the widget
			// is updated.
			await WidgetHelper.SuggestEnableWidgetAsync();

			NavigationHelper.Add("EventListPage", ViewModelBase.NeedRefreshDataKey);
			NavigationHelper.Add("SleepStatsPage", ViewModelBase.NeedRefreshDataKey);
			EventAggregator.SendMessage(new UpdateSleepWidgetMessage());
		}
	}

	/// <summary>
	/// Продолжить сон.
	/// </summary>
	/// <param name="endedSleep">Sleep to continue.</param>
	private async Task ContinueSleepAsync(SleepDto endedSleep)
	{
		await PopupManager.ClosePopupsAsync();

		// Clearing End makes the sleep ongoing again. The caller passes the cell's own SleepDto,
		// which is then changed in place.
		endedSleep.End = null;

		await _sleepFacade.UpdateSleepAsync(endedSleep);
		await InitAsync();

		NavigationHelper.Add("SleepStatsPage", ViewModelBase.NeedRefreshDataKey);
		NavigationHelper.Add("EventListPage", ViewModelBase.NeedRefreshDataKey);
		EventAggregator.SendMessage(new UpdateSleepWidgetMessage());
	}

	/// <summary>
	/// Stop sleep with menu.
	/// </summary>
	/// <param name="sleepWithoutEnd">Sleep to update or latest if sleepWithoutEnd = null.</param>
	private async Task StopSleepAsync(SleepDto? sleepWithoutEnd)
	{
		await PopupManager.ClosePopupsAsync();

		// A null argument, as from the bottom button, falls back to the child's last active sleep.
		// If no active sleep exists, nothing is saved or refreshed.
		if (sleepWithoutEnd == null)
		{
			sleepWithoutEnd = await Task.Run(() => _sleepRepository.GetLastActiveSleep(ChildrenRepository.Cache.SyncId));
		}
		if (sleepWithoutEnd != null)
		{
			// The end is stamped with the current moment and saved, and then the same refresh
			// steps run as after starting a sleep.
			sleepWithoutEnd.End = TimeZoneHelper.Now();
			await _sleepFacade.UpdateSleepAsync(sleepWithoutEnd);
			await InitAsync();

			NavigationHelper.Add("EventListPage", ViewModelBase.NeedRefreshDataKey);
			NavigationHelper.Add("SleepStatsPage", ViewModelBase.NeedRefreshDataKey);
			EventAggregator.SendMessage(new UpdateSleepWidgetMessage());
		}
	}

	private async Task OnChangeStatsMode(bool showAsTiles)
	{
		#region check
		// Only phones switch between tiles and list, and choosing the mode that is already set
		// does nothing.
		if (!DeviceHelper.IsPhone)
		{
			return;
		}

		if (SleepPreferences.ShowStatsAsTiles == showAsTiles)
		{
			return;
		}

		if (InputTransparent)
		{
			return;
		}
		#endregion

		ShowAnimation();

		SleepPreferences.ShowStatsAsTiles = showAsTiles;

		// Only the four stats cell types are removed, and the sleep and planned cells stay in
		// place. This view model sets no busy flag here, only the animation.
		Items.RemoveRange(Items.OfType<SleepListPhoneStatsHeaderItem>().ToArray());
		Items.RemoveRange(Items.OfType<TabletStatsHeaderItem>().ToArray());
		Items.RemoveRange(Items.OfType<SingleStatsCellItem>().ToArray());
		Items.RemoveRange(Items.OfType<MultiStatsCellItem>().ToArray());

		SleepDayCalculationEnum calculationType = AppPreferences.DayCalculation;
		ISleepListStrategy strategy = SleepListStrategy.Get(calculationType);
			
		// Sleeps are queried again and stats rebuilt in one background task, so the stats cells
		// match the current preference.
		IReadOnlyList<CellItemBase> statsCells = await Task.Run(() =>
			{
				IReadOnlyList<ISleepOrWake> sleepsAndWakes = strategy.GetSleepsAndWakes(SelectedDate, ChildrenRepository.Cache.SyncId);
				return strategy.CreateStatsCells(SelectedDate, sleepsAndWakes, calculationType);
			}
		);
		SetStatsCommands(statsCells);
		// Appending restores the order because InitAsync always puts stats cells last.
		Items.AddRange(statsCells);

		// First and last are marked again across the remaining list items, because the tail of the
		// list has changed.
		UiListHelper.SetFirstAndLast(Items.OfType<IUiListItem>());

		OnPropertyChanged(nameof(IsItemsEmpty));
		HideAnimation();
	}

	/// <summary>
	/// Добавление или редактирование комментария.
	/// </summary>
	private async Task OnShowCommentDialog(SleepCellItem sleepCell)
	{
		// Popups are closed before the null check, so they close even when no cell is given.
		await PopupManager.ClosePopupsAsync();

		if (sleepCell == null)
		{
			return;
		}

		PopupResult<string> commentResult = await PopupManager.ShowPopupAsync<string>(new MultiLineTextPopup(sleepCell.Comment, LocalizedResources.Comment));
		if (commentResult.IsConfirmed)
		{
			// A comment that was not changed is not saved. A changed one is written straight
			// through the sleep repository, not the facade, and then the list reloads.
			if (commentResult.Result != sleepCell.Comment)
			{
				sleepCell.InnerItem.Comment = commentResult.Result;
				_sleepRepository.AddOrUpdate(sleepCell.InnerItem);
				await InitAsync();
			}
		}
	}

	/// <summary>
	/// Добавление или редактирование тегов.
	/// </summary>
	private async Task OnShowTagsDialog(SleepCellItem sleepCell)
	{
		await PopupManager.ClosePopupsAsync();

		if (sleepCell?.Tags == null)
		{
			return;
		}

		(bool isConfirmed, IEnumerable<string> result) = await PopupManager.ShowTagsPopupAsync(sleepCell.Tags.Select(x => x.Id).ToArray());
		if (isConfirmed)
		{
			// The sleep's tags are replaced as a whole by the popup result, so deselected tags are
			// dropped.
			sleepCell.InnerItem.Tags.Clear();
			sleepCell.InnerItem.Tags.AddRange(result);

			_sleepRepository.AddOrUpdate(sleepCell.InnerItem);
			await InitAsync();
		}
	}

	/// <summary>
	/// Редактирование места сна, приложение должно поддерживать место сна.
	/// </summary>
	private async Task OnShowSleepPlaceDialog(SleepCellItem? cellItem, int placeNumber)
	{
		await PopupManager.ClosePopupsAsync();

		if (cellItem == null)
		{
			return;
		}

		// Slot 1 or 2 picks which current place id preselects the popup, or null when that slot is
		// empty.
		string? selectedItemId = placeNumber == 1
			? cellItem.Places.ElementAtOrDefault(0)?.Id
			: cellItem.Places.ElementAtOrDefault(1)?.Id;
		SleepDto sleep = cellItem.InnerItem;
		(bool isConfirmed, string result) = await PopupManager.ShowPlacesPopupAsync(selectedItemId);
		if (isConfirmed)
		{
			string? firstPlace = null;
			// Both current place ids are read first, so the chosen slot can be replaced while the
			// other one is kept.
			if (sleep.Places.Count > 0)
			{
				firstPlace = sleep.Places.ElementAt(0);
			}
			string? secondPlace = null;
			if (sleep.Places.Count > 1)
			{
				secondPlace = sleep.Places.ElementAt(1);
			}

			if (placeNumber == 1)
			{
				firstPlace = result;
			}
			else
			{
				secondPlace = result;
			}

			// Equal places collapse into one, and blank ones are dropped, so the stored list holds
			// zero, one or two distinct ids. For example, with [A, B], choosing A for slot 2
			// stores [A]. Clearing slot 1 stores [B], which moves B into first place.
			if (firstPlace == secondPlace)
			{
				secondPlace = null;
			}

			sleep.Places.Clear();
			if (!string.IsNullOrWhiteSpace(firstPlace))
			{
				sleep.Places.Add(firstPlace);
			}
			if (!string.IsNullOrWhiteSpace(secondPlace))
			{
				sleep.Places.Add(secondPlace);
			}

			_sleepRepository.AddOrUpdate(sleep);
			await InitAsync();
		}
	}
	#endregion Command's Methods
}
