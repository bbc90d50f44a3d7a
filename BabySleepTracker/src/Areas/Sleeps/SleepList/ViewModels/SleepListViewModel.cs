/*
 * Builds the day view of sleeps for the selected child. It loads sleeps for the selected date and
 * its neighbouring days from the repository, turns them into sleep and wake cells through a
 * strategy, puts planned future sleeps on top for today, adds stats cells at the end, and pushes
 * everything into Items in one replace. InitAsync is the single rebuild path: navigation commands,
 * timer ticks, child-change messages and every edit (start, stop, continue, time picker, comment,
 * tags, places, removal) write to the repository and then call it again. InputTransparent acts as
 * a shared busy flag, so overlapping user actions and timer refreshes are dropped rather than
 * queued. SelectedDate is mirrored into the cache service, and the start/stop bottom button is
 * recalculated after each load.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using BabySleepTracker.Areas.Sleeps.SleepList.Models;
using BabySleepTracker.Areas.Sleeps.SleepList.ViewModels.Items;
using BabySleepTracker.Areas.Base;
using BabySleepTracker.Data.Repositories.Base;
using BabySleepTracker.Infrastructure.Controls;
using BabySleepTracker.Infrastructure.Controls.Pickers;
using BabySleepTracker.Infrastructure.Factories;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Interfaces;
using BabySleepTracker.Infrastructure.Navigation;
using BabySleepTracker.Infrastructure.Services;
using BabySleepTracker.Infrastructure.Settings;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace BabySleepTracker.Areas.Sleeps.SleepList.ViewModels
{
	using System.Collections.Generic;
	using BabySleepTracker.Areas.DayNotes.Editor;
	using BabySleepTracker.Areas.Sleeps.FutureSleepEditor;
	using BabySleepTracker.Areas.Sleeps.SleepEditor;
	using static BabySleepTracker.Data.Infrastructure.Helpers.DateHelper;
	using static BabySleepTracker.Data.Infrastructure.Helpers.NodaTimeHelper;
	using Data.Infrastructure.Helpers;
	using Data.Models;
	using Data.Models.Db.Sleeps;
	using Data.Models.Db.StatsSettings;
	using Data.Models.Dto.DayNotes;
	using Data.Models.Dto.Norms;
	using Data.Models.Dto.Planning;
	using Data.Models.Dto.Sleep;
	using Data.Models.Dto.StatsSettings;
	using Data.Models.Enums;
	using Data.Repositories.DayNotes;
	using Data.Repositories.Planning;
	using Data.Repositories.Sleeps;
	using Data.Repositories.StatsSettings;
	using Data.Repositories.SleepNorms;
	using Infrastructure.Extensions;
	using Infrastructure.Controls.DayNote;
	using Infrastructure.Controls.Popups;
	using Infrastructure.Controls.Stats.Models;
	using Infrastructure.ViewModels.Items.Base;
	using BabySleepTracker.Models;
	using BabySleepTracker.Models.Dto.Sleeps;
	using BabySleepTracker.Models.Enums;
	using BabySleepTracker.Models.Messages;
	using BabySleepTracker.Models.Messages.Children;
	using BabySleepTracker.Models.Messages.Widget;
	using BabySleepTracker.Models.Stats.Base;
	using Popups;
	using Popups.Common;
	using Popups.DayNote;
	using Popups.Models;
	using Resources;
	using Settings;
	using Stats;
	using Xamarin.CommunityToolkit.ObjectModel;

	public sealed class SleepListViewModel : ViewModelWithStatsBase, ITimerUpdatable
	{
		private readonly ISleepPlaceService _sleepPlaceService = DependencyContainer.Current.Resolve<ISleepPlaceService>();
		private readonly ISleepService _sleepService = DependencyContainer.Current.Resolve<ISleepService>();
		private readonly IPlanningSleepService _planningSleepService;
		private readonly ISleepNormsRepository _normDataFacade;
		private readonly ISleepRepository _sleepRepository;
		/// <summary>
		/// Resolved in its initializer because field initializers run before the constructor body,
		/// and the constructor writes SelectedDate to this service on its first line.
		/// </summary>
		private readonly ICacheService _cacheService = DependencyContainer.Current.Resolve<ICacheService>();
		private readonly INoteRepository _noteRepository = DependencyContainer.Current.Resolve<INoteRepository>();
		private readonly INotificationsFacade _notificationsFacade;
		private readonly IPlanningSleepRepository _planningSleepRepository;
		private readonly ISleepListSettingsRepository _sleepStatsFacade;
		/// <summary>
		/// Set only through InitControl. OnStartTimeEdit and OnEndTimeEdit dereference it, so
		/// InitControl must run before any time cell can be tapped.
		/// </summary>
		private TimePickerControl _timePicker;
		/// <summary>
		/// Holds the cell being edited from the moment the picker opens until the TimeChanged
		/// handler runs. The handler clears it whether or not a time was picked.
		/// </summary>
		private SleepCellItem _sleepForTimeEdit;

		private string _bottomButtonText;
		private ICommand _bottomButtonCommand;
		private bool _isBottomButtonVisible;
		
		public void InitControl(TimePickerControl timePicker) => _timePicker = timePicker;

		/// <summary>
		/// Reloads only when the cache service holds a different date than this view model, when
		/// init never ran, or when the caller passes NeedRefreshDataKey. Otherwise it only
		/// refreshes the bottom button.
		/// </summary>
		public override async Task OnAppearingAsync(IDictionary<string, object> navParameters)
		{
			// Assigning SelectedDate writes the clamped value back to the cache, so both agree
			// after this block. Clearing IsInitCompleted forces the reload below.
			if (SelectedDate != _cacheService.SelectedDate)
			{
				SelectedDate = _cacheService.SelectedDate;
				IsInitCompleted = false;
			}

			if (!IsInitCompleted || navParameters.ContainsKey(NeedRefreshDataKey))
			{
				// Set before loading. A load that throws is logged and is not retried on the next
				// appearance unless NeedRefreshDataKey is passed.
				IsInitCompleted = true;

				ShowAnimation();

				try
				{
					await InitAsync();
				}
				catch (Exception e)
				{
					Data.Infrastructure.Services.LogService.Current.Error(e);
				}

				HideAnimation();
			}
			
			// Runs on every appearance, even when no reload happened, so the button follows the
			// current active sleep.
			await CalculateBottomControlsAsync();

			if (!App.IsDebug)
			{
				await MarketplaceHelper.RequestReviewAsync();
			}
		}

		/// <summary>
		/// Drops the three subscriptions made in the constructor before the base cleanup.
		/// </summary>
		public override void OnCleanup()
		{
			EventAggregator.Unsubscribe<AppTimerTickMessage>(this);
			EventAggregator.Unsubscribe<ChildSelectionFromAvatarMessage>(this);
			EventAggregator.Unsubscribe<ChildSelectionFromListMessage>(this);

			base.OnCleanup();
		}

		public ObservableRangeCollection<object> Items { get; } = new ObservableRangeCollection<object>();

		private DateTime _selectedDate = Today;

		/// <summary>
		/// A new instance always starts on today and resets the shared cache date to today as well.
		/// </summary>
		public SleepListViewModel()
		{
			_cacheService.SelectedDate = Today;

			_planningSleepService = DependencyContainer.Current.Resolve<IPlanningSleepService>();
			_notificationsFacade = DependencyContainer.Current.Resolve<INotificationsFacade>();
			_normDataFacade = DependencyContainer.Current.Resolve<ISleepNormsRepository>();
			_sleepRepository = DependencyContainer.Current.Resolve<ISleepRepository>();
            _planningSleepRepository = DependencyContainer.Current.Resolve<IPlanningSleepRepository>();
			_sleepStatsFacade = DependencyContainer.Current.Resolve<ISleepListSettingsRepository>();

			EventAggregator.Subscribe<AppTimerTickMessage>(this, OnTimerTick);
			EventAggregator.Subscribe<ChildSelectionFromAvatarMessage>(this, OnChildChanged);
			EventAggregator.Subscribe<ChildSelectionFromListMessage>(this, OnChildChanged);

			// If Application.Current is not an App, app is null, the comparison null == false is
			// false, and nothing is registered. The Contains check keeps the instance from being
			// added twice.
			var app = Application.Current as App;

			if (app?.ViewModels.Contains(this) == false)
			{
				app.ViewModels.Add(this);
			}
		}
		
		/// <summary>
		/// Computed from Items with no change notification of its own. InitAsync and
		/// OnChangeStatsMode raise it by hand after changing Items.
		/// </summary>
		public bool IsItemsEmpty => !Items.Any();

		public DateTime SelectedDate
		{
			get => _selectedDate;

			// The equality test uses the raw value, before clamping.
			set
			{
				if (_selectedDate == value)
				{
					return;
				}

				// Clamps to tomorrow. With today as 10 June, assigning 15 June stores 11 June.
				_selectedDate = value <= Today.AddDays(1) ? value : Today.AddDays(1);

				OnPropertyChanged(nameof(SelectedDate));
				// CanGoNext depends on the date, so it is notified together with it.
				OnPropertyChanged(nameof(CanGoNext));

				// Keeps the cache service in step, which OnAppearingAsync compares against.
				_cacheService.SelectedDate = _selectedDate;
			}
		}

		public bool CanGoNext => IsLessToday(SelectedDate.Date);

		/// <summary>
		/// The three bottom-button properties have private setters and are written only by
		/// CalculateBottomControlsAsync.
		/// </summary>
		public string BottomButtonText
		{
			get => _bottomButtonText;
			private set => SetProperty(ref _bottomButtonText, value);
		}

		public ICommand BottomButtonCommand
		{
			get => _bottomButtonCommand;
			private set => SetProperty(ref _bottomButtonCommand, value);
		}

		public bool IsBottomButtonVisible
		{
			get => _isBottomButtonVisible;
			private set => SetProperty(ref _isBottomButtonVisible, value);
		}

		/// <summary>
		/// Entry point for callers outside the page. It is async void, so every exception is caught
		/// and logged here. It returns at once while another action holds InputTransparent.
		/// </summary>
		public async void ForceRefresh()
		{
			if (InputTransparent)
			{
				return;
			}

			InputTransparent = true;

			try
			{
				// Runs on the main thread because it replaces the bound Items collection. If
				// LastDate is before today according to IsLessToday, the view first jumps to
				// today.
				await MainThread.InvokeOnMainThreadAsync(() =>
				{
					if (IsLessToday(LastDate))
					{
						SelectedDate = Today;
					}

					return InitAsync();
				});
			}
			catch (Exception e)
			{
				Data.Infrastructure.Services.LogService.Current.Error(e);
			}
			finally
			{
				InputTransparent = false;
			}
		}

		/// <summary>
		/// Read only by ForceRefresh. Nothing in this class assigns it.
		/// </summary>
		public DateTime LastDate { get; set; }

		/// <summary>
		/// Rebuilds Items for SelectedDate. Returns with nothing changed when InMemoryCache has no
		/// child. withAnimation only controls IsAnimationVisible, which is reset at the end on both
		/// the success and the failure path.
		/// </summary>
		private async Task InitAsync(bool withAnimation = false)
		{
			if (InMemoryCache.Child is null)
			{
				return;
			}

			IsAnimationVisible = withAnimation;

			try
			{
				var childId = Data.Infrastructure.Settings.AppSettings.SelectedChildId;
				var dateForQuery = SelectedDate.Date;

				// Planned sleeps are checked before any sleeps are read, so the reads below see
				// the result of that check.
				if (AppFeatureHelper.WithPlanning)
				{
					await Task.Run(() => _planningSleepService.CheckPlanningSleeps(childId));
				}

				var sleepsSelectedDate = await Task.Run(() => _sleepRepository.GetOrderedSleepsForDate(childId, dateForQuery, true));

				// In SleepStart mode the query date becomes the start date of the first returned
				// sleep. That date can differ from SelectedDate, and the previous and next days
				// are then taken relative to it.
				if (sleepsSelectedDate.Any() && Data.Infrastructure.Settings.AppSettings.DayCalculation == DayCalculationEnum.SleepStart)
				{
					dateForQuery = sleepsSelectedDate.First().StartTime.Date;
				}

				var sleepsPrevDateTmp = await Task.Run(() => _sleepRepository.GetOrderedSleepsForDate(childId, dateForQuery.AddDays(-1), true));

				// Drops from the previous-day set every entry equal to one in the selected-day
				// set, so a sleep returned by both queries appears once.
				var sleepPrevDate = sleepsPrevDateTmp.Except(sleepsSelectedDate).ToArray();

				SleepDto firstNextDateSleep = null;

				// firstNextDateSleep stays null unless IsLessToday holds for the query date. In
				// SleepStart mode it is the first sleep of the next day; in calendar mode it is
				// the first one whose start falls on that next date.
				if (IsLessToday(dateForQuery))
				{
					var sleepsNextDate = await Task.Run(() => _sleepRepository.GetOrderedSleepsForDate(childId, dateForQuery.AddDays(1), true));

					firstNextDateSleep = Data.Infrastructure.Settings.AppSettings.DayCalculation == DayCalculationEnum.SleepStart
						? sleepsNextDate.FirstOrDefault()
						: sleepsNextDate.FirstOrDefault(x => x.StartTime.Date == dateForQuery.AddDays(1));
				}

				var sleepListItems = new List<object>(20);

				// Planned sleeps are shown only for today, latest first, so they read top-down
				// above the reversed day list, with a now marker below them.
				if (AppFeatureHelper.WithPlanning && IsToday(SelectedDate))
				{
					var futureSleeps = await Task.Run(() => _planningSleepRepository.GetFutureSleeps(Data.Infrastructure.Settings.AppSettings.SelectedChildId));
					if (futureSleeps.Any())
					{
						var planningSleeps = futureSleeps
							.OrderByDescending(x => x.Start)
							.Select(x => new PlanningSleepCellItem(x)
							{
								TapCommand = ShowPlanningSleepMenuCommand
							});

						sleepListItems.AddRange(planningSleeps);
						sleepListItems.Add(new NowBorderCellItem());
					}
				}

				var sleepListStrategy = SleepListStrategyFactory.CreateStrategy();

				var sleepsAndWakes = sleepListStrategy.GenerateSleepList(
					dateForQuery,
					sleepsSelectedDate,
					sleepPrevDate,
					firstNextDateSleep);

				// The pool that CreateCellItems searches by id. It covers every sleep the strategy
				// can refer to, including the next-day sleep.
				var sleeps = sleepPrevDate.Concat(sleepsSelectedDate).Concat(new[] { firstNextDateSleep }).ToArray();

				var result = CreateCellItems(dateForQuery, sleepsAndWakes, sleeps);
				
				// SleepStart mode builds the list here, using the previous day's last sleep. Other
				// modes let the strategy add time labels and ordering.
				IReadOnlyCollection<object> list = Data.Infrastructure.Settings.AppSettings.DayCalculation == DayCalculationEnum.SleepStart
					? CreateSleepListForDayByDay(result, sleepPrevDate.LastOrDefault())
					: sleepListStrategy.SetTimeLabelsAndOrder(new Tuple<DateTime, IReadOnlyList<ISleepOrWake>>(SelectedDate, result));
                
				sleepListItems.AddRange(list);

				InitSleepPlacesAndTags(list.OfType<SleepCellItem>());

				// Every SleepCellItem in the combined list gets the menu command.
				foreach (var sleepCellItem in sleepListItems.OfType<SleepCellItem>())
				{
					sleepCellItem.TapCommand = ShowSleepMenuCommand;
				}
				

				// Stats are computed from the strategy's DTOs for the query date, not from the
				// built cells.
				var statsCells = await GetStatsCells(dateForQuery, sleepsAndWakes);

				if (statsCells.Any())
				{
					// Only the phone header receives the toggle command that switches stats
					// between tiles and list.
					if (DeviceHelper.IsPhone)
					{
						sleepListItems.Add(new PhoneHeaderItem(LocalizedResources.Stats, ChangeStatsModeCommand));
					}
					else
					{
						sleepListItems.Add(new TabletHeaderItem(LocalizedResources.Stats));
					}

					sleepListItems.AddRange(statsCells);
				}

				// Runs after all items are added, so the first and last flags cover the whole
				// list, stats included.
				sleepListItems.OfType<IUiListItem>().SetFirstAndLast();

				// One replace raises a single collection change instead of one per item.
				Items.ReplaceRange(sleepListItems);

				await CalculateBottomControlsAsync();
			}
			catch (Exception e)
			{
				// Any failure leaves an empty list instead of a partly built one.
				Items.Clear();

				Data.Infrastructure.Services.LogService.Current.Error(e);
			}

			OnPropertyChanged(nameof(IsItemsEmpty));

			IsAnimationVisible = false;
		}

		/// <summary>
		/// Starts from a hidden start button. For today the button is always shown and becomes stop
		/// when an active sleep exists. For yesterday it is shown only when the active sleep found
		/// is a night sleep with no end. For any other date it stays hidden.
		/// </summary>
		private async Task CalculateBottomControlsAsync()
		{
			ICommand command = StartSleepCommand;
			string text = LocalizedResources.SleepList_StartSleep;
			var isVisible = false;
			
			if (IsToday(SelectedDate))
			{
				var sleepWithoutEnd = await Task.Run(() => _sleepRepository.GetLastActiveSleep(Data.Infrastructure.Settings.AppSettings.SelectedChildId));
                
				if (sleepWithoutEnd != null)
				{
					text = LocalizedResources.SleepList_StopSleep;
					// If the command runs without a sleep parameter, StopSleepAsync looks up the
					// active sleep itself.
					command = StopSleepCommand;
				}
                
				isVisible = true;
			}
			else if (SelectedDate.Date == Today.AddDays(-1))
			{
				var lastActiveSleep = await Task.Run(() => _sleepRepository.GetLastActiveSleep(Data.Infrastructure.Settings.AppSettings.SelectedChildId, Today));

				if (lastActiveSleep != null)
				{
					text = LocalizedResources.SleepList_StopSleep;
					command = StopSleepCommand;
					isVisible = lastActiveSleep is { IsNight: true, EndTime: null };
				}
			}

			IsBottomButtonVisible = isVisible;

			BottomButtonCommand = command;
			BottomButtonText = text;
		}

		/// <summary>
		/// Builds the day in chronological order, then reverses it so the newest item ends up
		/// first.
		/// </summary>
		private IReadOnlyCollection<object> CreateSleepListForDayByDay(
			IReadOnlyList<ISleepOrWake> sleepsAndWakesForDate,
			SleepDto lastSleepPrevDay
        ) {
			var list = new List<object>(15);

			// A finished night sleep from the previous day is shown as a past cell, optionally
			// followed by a day border, when the preference allows. Otherwise a leading wake gets
			// a time label holding its start time of day.
			if (SleepListPreferences.ShowLastSleepForYesterday && lastSleepPrevDay != null && lastSleepPrevDay.IsNight && lastSleepPrevDay.EndTime.HasValue)
			{
				list.Add(new SleepCellItem(lastSleepPrevDay, SelectedDate)
				{
					TimeState = TimeStateEnum.Past,
					TapOnStartCommand = StartTimeEditCommand,
					TapOnEndTimeCommand = EndTimeEditCommand
				});

				if (SleepListPreferences.ShowDayBorder)
				{
					list.Add(new DayBorderCellItem(SelectedDate));
				}
			}
			else if (sleepsAndWakesForDate.FirstOrDefault() is IWake wake)
			{
				list.Add(new SleepListTimeItem(wake.Start.TimeOfDay));
			}

			list.AddRange(sleepsAndWakesForDate);

			if (SleepListPreferences.ShowDayBorder)
			{
				// A trailing future wake gets the next day's border inserted just before it. For
				// example, [wake, sleep, future wake] becomes [wake, sleep, border, future wake].
				// The type test ensures the list is not empty.
				if (sleepsAndWakesForDate.LastOrDefault() is IWake nextSleep && nextSleep.TimeState == TimeStateEnum.Future)
				{
					list.Insert(list.Count - 1, new DayBorderCellItem(SelectedDate.AddDays(1)));
				}
			}

			if (SleepListPreferences.SleepNumberingType != SleepNumberingTypeEnum.None)
			{
				// Only present-day sleep cells are numbered, so the previous day's carried-over
				// sleep gets no number.
				ProcessNumbering(list.OfType<SleepCellItem>().Where(x => x.TimeState == TimeStateEnum.Present).ToArray());
			}

			list.Reverse();

			return list;
		}

		/// <summary>
		/// EndToEnd numbers by position across all items. Separate keeps independent counters for
		/// night and day sleeps. Day, night, day gives 1, 2, 3 under EndToEnd and 1, 1, 2 under
		/// Separate. Any other type leaves Order unchanged.
		/// </summary>
		private static void ProcessNumbering(IReadOnlyList<SleepCellItem> result)
		{
			var count = 0;
			var nightCount = 0;
			
            for (int i = 0; i < result.Count; i++)
            {
                var item = result[i];
                
                switch (SleepListPreferences.SleepNumberingType)
                {
                    case SleepNumberingTypeEnum.EndToEnd:
                        item.Order = i + 1;
                        break;

					case SleepNumberingTypeEnum.Separate:
						if (item.IsNight)
						{
							nightCount++;
							item.Order = nightCount;
						}
						else
						{
							count++;
							item.Order = count;
						}
						break;
                }
            }
		}

		/// <summary>
		/// Builds the place tag first, then the sleep's own tags, and hands them to each cell.
		/// Returns without touching any cell when AppFeatureHelper.IsRuStore is set or when neither
		/// places nor tags are enabled.
		/// </summary>
		private void InitSleepPlacesAndTags(IEnumerable<SleepCellItem> sleeps)
		{
			if (AppFeatureHelper.IsRuStore)
			{
				return;
			}

			if (!AppFeatureHelper.WithPlaces && !AppFeatureHelper.WithTags)
			{
				return;
			}

			foreach (var sleepCellItem in sleeps)
			{
				var tags = new List<CommonTagModel>();

				if (AppFeatureHelper.WithPlaces)
				{
					string places = null;

					if (sleepCellItem.FirstPlaceId.HasValue && InMemoryCache.Places.TryGetValue(sleepCellItem.FirstPlaceId.Value, out SleepPlaceDto firstSleepPlaceDto))
					{
						places = firstSleepPlaceDto.Header;
					}

					// The second place is appended only when the first one resolved. Places "A"
					// and "B" give "A - B"; an unknown first place suppresses both.
					if (sleepCellItem.SecondPlaceId.HasValue && !string.IsNullOrEmpty(places))
					{
						if (InMemoryCache.Places.TryGetValue(sleepCellItem.SecondPlaceId.Value, out SleepPlaceDto secondSleepPlaceDto))
						{
							places += " - " + secondSleepPlaceDto.Header;
						}
					}

					if (!string.IsNullOrEmpty(places))
					{
						// The place tag always uses id 0 and this fixed light/dark colour pair.
						var model = new LightDarkModel("#C7A5D0", "#AC78A7");

						tags.Add(new CommonTagModel(0, places, model));
					}
				}

				if (AppFeatureHelper.WithTags)
				{
					// Tag ids missing from InMemoryCache.Tags are skipped.
					foreach (var tagId in sleepCellItem.InnerItem.Tags)
					{
						if (InMemoryCache.Tags.TryGetValue(tagId, out SleepTagDto tag))
						{
							var model = new LightDarkModel(tag.ColorLight, tag.ColorDark);

							tags.Add(new CommonTagModel(tag.DbId, tag.Text, model));
						}
					}
				}

				sleepCellItem.InitSleepPlaceAndTags(tags);
			}
		}

		/// <summary>
		/// Returns an empty list when no stats setting is enabled. Otherwise each enabled type is
		/// computed and only active values become cells, which FillStatsCollection then lays out.
		/// </summary>
		private async Task<IList<CellItemBase>> GetStatsCells(DateTime selectedDate, IReadOnlyCollection<ISleepOrWakeDto> sleepsAndWakes)
		{
			var result = new List<CellItemBase>(20);

			var listSettings = await Task.Run(() => _sleepStatsFacade.GetAllEnabled());

			if (listSettings.Any())
			{
				SleepListStatsTypeEnum[] listSettingsTypes = listSettings.Select(x => (SleepListStatsTypeEnum)x.Type).ToArray();
				SleepNormDto norm = null;

				// The norm stays null unless both the feature and the user setting are on. Norm
				// and age use the SelectedDate property, while the stats use the date parameter.
				if (AppFeatureHelper.WithNorms && Infrastructure.Settings.NormsSettings.IsNormsEnabled)
				{
					norm = _normDataFacade.GetNormForDate(SelectedDate, InMemoryCache.Child.Birthday);
				}
				var ageInMonth = AgeHelper.GetAgeInMonth(InMemoryCache.Child.Birthday, SelectedDate);

                var singleStatsItems = SleepListStatsFactory.CalculateSleepListStats(
					selectedDate,
					sleepsAndWakes,
					norm,
					ageInMonth,
					listSettingsTypes)
					.Where(x => x.StatsValue.IsActive)
					.Select(x => new SingleStatsCellItem(x) { TapCommand = ShowStatsDialogCommand })
					.ToArray();

				result.AddRange(FillStatsCollection(singleStatsItems));
			}

			return result;
		}

		/// <summary>
		/// async void timer handler with its own catch. It skips the tick while another action
		/// holds InputTransparent, and reloads only while today or yesterday is displayed.
		/// </summary>
		private async void OnTimerTick()
		{
			if (InputTransparent)
			{
				return;
			}

			InputTransparent = true;

			try
			{
				await MainThread.InvokeOnMainThreadAsync(async () =>
				{
					if (IsToday(SelectedDate) || SelectedDate.Date == Today.AddDays(-1))
					{
						await InitAsync();
					}
				});
			}
			catch (Exception e)
			{
				Data.Infrastructure.Services.LogService.Current.Error(e);
			}
			finally
			{
				InputTransparent = false;
			}
		}

		/// <summary>
		/// Reloads on the main thread for the newly selected child. The call is not awaited and
		/// does not check InputTransparent.
		/// </summary>
		private void OnChildChanged()
		{
			MainThread.InvokeOnMainThreadAsync(() => InitAsync());
		}
		
		/// <summary>
		/// Maps strategy DTOs to cells. A sleep DTO is matched by id in the pool, and First throws
		/// if the id is missing, which InitAsync turns into an empty list. A wake is Present on
		/// currentDate, Past before it and Future after it: with currentDate 12th, a wake dated
		/// 11th is Past.
		/// </summary>
		private List<ISleepOrWake> CreateCellItems(DateTime currentDate, IEnumerable<ISleepOrWakeDto> sleepsAndWakes, IReadOnlyList<SleepDto> sleepItemDbs)
		{
			var result = new List<ISleepOrWake>();

			foreach (var item in sleepsAndWakes)
			{
				if (item is SleepPresentationDto sleepPresentation)
				{
					var sleep = sleepItemDbs.First(x => x.DbId == sleepPresentation.Id);
					result.Add(new SleepCellItem(sleep, currentDate)
					{
						TapOnStartCommand = StartTimeEditCommand,
						TapOnEndTimeCommand = EndTimeEditCommand
					});
                }
				else if (item is WakePresentationDto wakePresentation)
				{
					var timeState = wakePresentation.PresentationDate == currentDate
						? TimeStateEnum.Present
						: wakePresentation.PresentationDate < currentDate
							? TimeStateEnum.Past
							: TimeStateEnum.Future;

                    result.Add(new WakeCellItem(wakePresentation)
                    {
                       TimeState = timeState,
                    });
                }
            }

			return result.ToList();
		}

		protected override void OnOrientationChanged()
		{
			SupportOrientationHelper.RaiseOrientationChange(Items.OfType<ISupportOrientation>());

			base.OnOrientationChanged();
		}

		/// <summary>
		/// Expression-bodied, so every read of a command property calls CommandHelper.Create again.
		/// </summary>
		public ICommand NextDayCommand => CommandHelper.Create(OnNextDay);

		public ICommand PreviousDayCommand => CommandHelper.Create(OnPreviousDay);

		public ICommand GoToTodayCommand => CommandHelper.Create(OnGoToToday);

		public ICommand AcceptSelectedDateCommand => CommandHelper.Create(OnAcceptSelectedDate);

		private ICommand StartTimeEditCommand => CommandHelper.Create<SleepCellItem>(OnStartTimeEdit);

		private ICommand EndTimeEditCommand => CommandHelper.Create<SleepCellItem>(OnEndTimeEdit);

		private ICommand ShowPlanningSleepMenuCommand => CommandHelper.Create<PlanningSleepCellItem>(OnShowPlanningSleepMenu);

		private ICommand ShowSleepMenuCommand => CommandHelper.Create<SleepCellItem>(OnShowSleepMenu);

		private ICommand ShowStatsDialogCommand => CommandHelper.Create<SingleStatsCellItem>(OnShowStatsDialog);

		public ICommand AddSleepFromToolbarCommand => CommandHelper.Create(OnGoToEditorFromBottomButton);

		private ICommand StartSleepCommand => CommandHelper.Create(StartSleepAsync);

		private ICommand StopSleepCommand => CommandHelper.Create<SleepDto>(StopSleepAsync);

		private ICommand ChangeStatsModeCommand => CommandHelper.Create<bool>(OnChangeStatsMode);

		public ICommand GoToExcelReportCommand => CommandHelper.Create(
			() => NavigateTo(nameof(SleepsExport.SleepsExportPage)));

		public ICommand GoToSleepListStatsSettingsCommand => CommandHelper.Create(
			() => NavigateTo(nameof(SleepsSettingsPage)));

		public ICommand GoToNotesCommand => CommandHelper.Create(OnGoToNoteEditor);

		/// <summary>
		/// Stops at today or later, and at DateTime.MaxValue, where AddDays(1) would throw.
		/// </summary>
		private async Task OnNextDay()
		{
			if (IsGreatOrEqualsToday(SelectedDate))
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
			// The MinValue guard keeps AddDays(-1) from throwing.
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
			if (IsToday(SelectedDate))
			{
				return;
			}

			if (InputTransparent)
			{
				return;
			}

			InputTransparent = true;

			SelectedDate = Today;
			await InitAsync();

			InputTransparent = false;
		}

		/// <summary>
		/// Reloads for a date already written to SelectedDate, such as one chosen in a date picker.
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

		/// <summary>
		/// In calendar-day mode a cell whose bottom time reads 00:00 cannot be edited. Otherwise
		/// the picker is preset and a one-shot handler is attached. InputTransparent is released at
		/// once because the result arrives later through TimeChanged.
		/// </summary>
		private void OnStartTimeEdit(SleepCellItem item)
		{
			if (item is null)
			{
				return;
			}

			if (Data.Infrastructure.Settings.AppSettings.DayCalculation == DayCalculationEnum.CalendarDay && item.BottomTimeText.ToString() == "00:00")
			{
				return;
			}

			if (InputTransparent)
			{
				return;
			}

			InputTransparent = true;
			_sleepForTimeEdit = item;

			_timePicker.SelectedTime = item.Start.TimeOfDay;
			_timePicker.TimeChanged += OnStartTimeChanged;
			_timePicker.OpenPickerCommand.Execute(null);
			
			InputTransparent = false;
		}
		
		/// <summary>
		/// Needs an end time. In calendar-day mode a top time of 24:00 cannot be edited. Same flow
		/// as start editing, but for the end.
		/// </summary>
		private void OnEndTimeEdit(SleepCellItem item)
		{
			if (item?.End.HasValue != true)
			{
				return;
			}

			if (Data.Infrastructure.Settings.AppSettings.DayCalculation == DayCalculationEnum.CalendarDay && item.TopTimeText.ToString() == "24:00")
			{
				return;
			}

			if (InputTransparent)
			{
				return;
			}

			InputTransparent = true;
			_sleepForTimeEdit = item;

			_timePicker.SelectedTime = item.End.Value.TimeOfDay;
			_timePicker.TimeChanged += OnEndTimeChanged;
			_timePicker.OpenPickerCommand.Execute(null);
			
			InputTransparent = false;
		}

		/// <summary>
		/// Edit opens the planning editor with a clone. Remove asks for confirmation, waiting 500
		/// ms first on Android, then deletes, reloads and updates the widget.
		/// </summary>
		private async Task OnShowPlanningSleepMenu(PlanningSleepCellItem item)
		{
			if (item is null)
			{
				return;
			}

			if (InputTransparent)
			{
				return;
			}

			ShowAnimation();

			var config = new ContextMenuPopupConfig($"{LocalizedResources.ScheduledSleep}: {item.Start:HH:mm}")
			{
				Items =
				{
					new ContextMenuSelectableItem(LocalizedResources.Edit_Verb),
					new ContextMenuSelectableItem(LocalizedResources.Common_Remove, true)
				}
			};
			var result = await PopupManager.ShowContextMenu(config);

			if (result == LocalizedResources.Edit_Verb)
			{
				await OnGoToPlanningEditor(item.InnerItem.Clone());
			}
			else if (result == LocalizedResources.Common_Remove)
			{
				if (DeviceHelper.IsAndroid)
				{
					await Task.Delay(500);
				}

				if (await PopupManager.ShowConfirmationAsync(LocalizedResources.Warning, LocalizedResources.Common_Confirmation_Delete))
				{
					await Task.Run(() => _planningSleepRepository.Delete(item.InnerItem.DbId));
					await InitAsync();
					EventAggregator.SendMessage(new UpdateSleepWidgetMessage());
				}
			}

			HideAnimation();
		}

		private async Task OnShowSleepMenu(SleepCellItem cellItem)
		{
			if (cellItem is null)
			{
				return;
			}

			if (InputTransparent)
			{
				return;
			}

			InputTransparent = true;

			// The popup title is the sleep-type word, followed by start and end times; a running
			// sleep shows only its start.
			var timeWord = StringManager.GetSleepTimeString(cellItem.IsNight);
			var timeText = cellItem.Start.TimeOfDay.ToSumString()!;

			if (cellItem.End.HasValue)
			{
				timeText += " - " + cellItem.EndTimeString;
			}

			var config = new ContextMenuPopupConfig(timeWord + ": " + timeText)
			{
				Items =
				{
					new ContextMenuSelectableItem(LocalizedResources.Edit_Verb),
					new ContextMenuSelectableItem(LocalizedResources.Common_Remove, true)
				}
			};

			// A running sleep offers Stop. A finished one offers Continue only if it ended at most
			// 30 minutes ago: an end at 10:00 is offered at 10:25 but not at 10:31.
			if (!cellItem.End.HasValue)
			{
				config.SecondaryItems.Add(new ContextMenuSelectableItem(LocalizedResources.Stop));
			}
			else
			{
				var durationTotalMinutes = TimeSpanHelper.GetDuration(cellItem.End.Value, Now).TotalMinutes;

				if (durationTotalMinutes <= 30)
				{
					config.SecondaryItems.Add(new ContextMenuSelectableItem(LocalizedResources.ContinueSleep));
				}
			}

			config.SecondaryItems.Add(new ContextMenuSelectableItem(LocalizedResources.Comment));

			if (AppFeatureHelper.WithTags)
			{
				config.SecondaryItems.Add(new ContextMenuSelectableItem(LocalizedResources.Tags));
			}

			if (AppFeatureHelper.WithPlaces)
			{
				config.SecondaryItems.Add(new ContextMenuSelectableItem(LocalizedResources.Common_SleepPlace));

				if (cellItem.FirstPlaceId.HasValue)
				{
					config.SecondaryItems.Add(new ContextMenuSelectableItem(LocalizedResources.Common_SleepPlace_Second));
				}
			}

			// The choice comes back as the label text, so each branch compares against the
			// localized strings and the first match wins.
			var selectedResult = await PopupManager.ShowContextMenu(config);

			if (selectedResult == LocalizedResources.Stop)
			{
				ShowAnimation();
				await StopSleepAsync(cellItem.InnerItem);
				HideAnimation();
			}
			else if (selectedResult == LocalizedResources.ContinueSleep)
			{
				ShowAnimation();
				await ContinueSleepAsync(cellItem.InnerItem);
				HideAnimation();
			}
			else if (selectedResult == LocalizedResources.Edit_Verb)
			{
				ShowAnimation();
				await OnEditSleep(cellItem.InnerItem);
				HideAnimation();
			}
			else if (selectedResult == LocalizedResources.Common_Remove)
			{
				ShowAnimation();
				await OnRemoveSleep(cellItem.InnerItem);
				HideAnimation();
			}
			else if (selectedResult == LocalizedResources.Comment)
			{
				await OnShowCommentDialog(cellItem);
			}
			else if (selectedResult == LocalizedResources.Tags)
			{
				await OnShowTagsDialog(cellItem);
			}
			else if (selectedResult == LocalizedResources.Common_SleepPlace)
			{
				await OnShowSleepPlaceDialog(cellItem, 1);
			}
			else if (selectedResult == LocalizedResources.Common_SleepPlace_Second)
			{
				await OnShowSleepPlaceDialog(cellItem, 2);
			}

			InputTransparent = false;
		}

		/// <summary>
		/// Opens a norm info dialog. This happens only with norms enabled and for stats
		/// implementing IStatsWithNorm. Time-span and integer norms that are inactive are ignored;
		/// other norm types pass through.
		/// </summary>
		private async Task OnShowStatsDialog(SingleStatsCellItem statisticItem)
		{
			if (!AppFeatureHelper.WithNorms)
			{
				return;
			}

			if (statisticItem.Inner is not IStatsWithNorm norm)
			{
				return;
			}

			switch (norm)
			{
				case TimeSpanStatsWithNormBase span when !span.IsActive:
				case IntStatsWithNormBase integers when !integers.IsActive:
					return;

				default:
					break;
			}

			if (InputTransparent)
			{
				return;
			}

			InputTransparent = true;

			var dialog = new SleepListStatsInfoDialog(norm);
			await PopupNavigation.Instance.PushAsync(dialog);
			
			InputTransparent = false;
		}

		private async Task OnAddSleep()
		{
			await PopupManager.ClosePopupsAsync();

			// For today the time is now. For another day it takes that date with the current hour
			// and minute and zero seconds: on the 3rd at 14:27:45 it gives the 3rd, 14:27:00.
			var date = IsToday(SelectedDate)
				? Now
				: new DateTime(SelectedDate.Year, SelectedDate.Month, SelectedDate.Day, Now.Hour, Now.Minute, 0);

			NavigationHelper.Add(nameof(SleepEditorPage), SleepEditorPage.SelectedDateKey, date);
			await Shell.Current.GoToAsync(nameof(SleepEditorPage));
		}

		private async Task OnEditSleep(SleepDto item)
		{
			if (item is null)
			{
				return;
			}

			NavigationHelper.Add(nameof(SleepEditorPage), SleepEditorPage.SelectedDateKey, SelectedDate);
			// The editor receives a clone, so its changes do not reach the cell's DTO.
			NavigationHelper.Add(nameof(SleepEditorPage), SleepEditorPage.SleepKey, item.Clone());
			await Shell.Current.GoToAsync(nameof(SleepEditorPage));
		}

		private async Task OnGoToPlanningEditor(PlanningSleepDto item = null)
		{
			NavigationHelper.Add(nameof(FutureSleepEditorPage), FutureSleepEditorPage.SleepToEditKey, item);
			await Shell.Current.GoToAsync(nameof(FutureSleepEditorPage));
		}

		private async Task OnGoToEditorFromBottomButton()
		{
			if (InputTransparent)
			{
				return;
			}

			InputTransparent = true;

			// The choice between a regular and a planned sleep appears only for today with
			// planning enabled.
			if (AppFeatureHelper.WithPlanning && IsToday(SelectedDate))
			{
				var config = new ContextMenuPopupConfig(LocalizedResources.Choose_Action)
				{
					Items =
					{
						new ContextMenuSelectableItem(LocalizedResources.Add_Sleep),
						new ContextMenuSelectableItem(LocalizedResources.Add_PlanningSleep),
					}

				};
				var action = await PopupManager.ShowContextMenu(config);

				if (action == LocalizedResources.Add_Sleep)
				{
					await CheckRegularSleepAsync();
				}
				else if (action == LocalizedResources.Add_PlanningSleep)
				{
					await OnGoToPlanningEditor();
				}
			}
			else
			{
				await CheckRegularSleepAsync();
			}

			InputTransparent = false;
		}

		/// <summary>
		/// If a sleep is still running, it offers to stop it, edit it, or add a new one anyway.
		/// Otherwise it goes straight to the editor.
		/// </summary>
		private async Task CheckRegularSleepAsync()
		{
			var sleepWithoutEnd = await Task.Run(() => _sleepRepository.GetLastActiveSleep(Data.Infrastructure.Settings.AppSettings.SelectedChildId));

			if (sleepWithoutEnd != null)
			{
				var warningDate = $"{LocalizedResources.DreamsViewModel_Warning_1} {sleepWithoutEnd.StartTime:dd MMMM}";

				var config = new ContextMenuPopupConfig(warningDate)
				{
					Title = warningDate,
					Items =
					{
						new ContextMenuSelectableItem(LocalizedResources.Stop),
						new ContextMenuSelectableItem(LocalizedResources.Edit_Verb),
						new ContextMenuSelectableItem(LocalizedResources.DreamsViewModel_AddNow)
					}
				};
				var selectResult = await PopupManager.ShowContextMenu(config);

				if (selectResult == LocalizedResources.Stop)
				{
					await StopSleepAsync(sleepWithoutEnd.Clone());
				}
				else if (selectResult == LocalizedResources.Edit_Verb)
				{
					await OnEditSleep(sleepWithoutEnd.Clone());
				}
				else if (selectResult == LocalizedResources.DreamsViewModel_AddNow)
				{
					await OnAddSleep();
				}
			}
			else
			{
				await OnAddSleep();
			}
		}

		private async Task OnRemoveSleep(SleepDto item)
		{
			await PopupManager.ClosePopupsAsync();

			if (item is null)
			{
				return;
			}

			// A running sleep shows now as its end in the confirmation text.
			var endTimeString = (item.EndTime ?? Now).TimeOfDay.ToSumString();
			var interval = $"{item.StartTime.TimeOfDay.ToSumString()} - {endTimeString}";
			var text = string.Format(LocalizedResources.SleepList_RemoveSleep_Confirmation, interval);

			var isConfirmed = await PopupManager.ShowConfirmationAsync(LocalizedResources.Common_Remove, text);

			if (!isConfirmed)
			{
				return;
			}

			await Task.Run(() => _sleepService.RemoveSleep(item.DbId, item.ChildId));

			// Flags other pages to reload when they next appear, because their data includes the
			// removed sleep.
			NavigationHelper.Add(nameof(EventsListPage), NeedRefreshDataKey);
			NavigationHelper.Add(nameof(SleepStatsPage), NeedRefreshDataKey);
			NavigationHelper.Add(nameof(NotificationsListPage), NeedRefreshDataKey);

			EventAggregator.SendMessage(new UpdateSleepWidgetMessage());
			await InitAsync(true);
		}

		/// <summary>
		/// Starts a sleep only when none is running. Otherwise it offers to show the running
		/// sleep's day or remove it; removal is not confirmed.
		/// </summary>
		private async Task StartSleepAsync()
		{
			var sleepWithoutEnd = await Task.Run(() => _sleepRepository.GetLastActiveSleep(Data.Infrastructure.Settings.AppSettings.SelectedChildId));

			if (sleepWithoutEnd != null)
			{
				var warningDate = $"{LocalizedResources.DreamsViewModel_Warning_1} {sleepWithoutEnd.StartTime:dd MMMM}";

				var config = new ContextMenuPopupConfig(warningDate)
				{
					Items =
					{
						new ContextMenuSelectableItem(LocalizedResources.Show),
						new ContextMenuSelectableItem(LocalizedResources.Common_Remove, true)
					}
				};
				var selectResult = await PopupManager.ShowContextMenu(config);

				if (selectResult == LocalizedResources.Show)
				{
					ShowAnimation();

					// A night sleep starting at or after 7:00 belongs to its start date, one
					// starting earlier to the day after its start date. A day sleep always belongs
					// to its start date.
					SelectedDate = sleepWithoutEnd.IsNight
						? sleepWithoutEnd.StartTime.TimeOfDay.Hours >= 7
							? sleepWithoutEnd.StartTime.Date
							: sleepWithoutEnd.StartTime.AddDays(1).Date
						: sleepWithoutEnd.StartTime.Date;

					await InitAsync(true);
					HideAnimation();
				}
				else if (selectResult == LocalizedResources.Common_Remove)
				{
					ShowAnimation();

					await Task.Run(() => _sleepService.RemoveSleep(sleepWithoutEnd.DbId));

					await InitAsync(true);

					HideAnimation();

					NavigationHelper.Add(nameof(EventsListPage), NeedRefreshDataKey);
					NavigationHelper.Add(nameof(SleepStatsPage), NeedRefreshDataKey);
					EventAggregator.SendMessage(new UpdateSleepWidgetMessage());
				}
			}
			else
			{
				// Start is the rounded current time, the night flag comes from the current time of
				// day, and the default place is attached.
				var newSleep = new SleepDto
				{
					ChildId = Data.Infrastructure.Settings.AppSettings.SelectedChildId,
					StartTime = RoundDate(Now),
					StartOffset = TimeZoneHelper.SelectedTimeZone,
					IsNight = NightTimeHelper.IsNightTime(Now.TimeOfDay),
					SleepPlaceId = await Task.Run(() => _sleepPlaceService.GetDefaultSleepPlace())
				};

				// Saved before notifications are scheduled and before the list reloads, so both
				// see the new sleep.
				await Task.Run(() => _sleepRepository.AddOrUpdate(newSleep));

				await _notificationsFacade.CreateAfterSleepStartAsync(newSleep.StartTime, newSleep.IsNight);
				await InitAsync(true);

				await WidgetHelper.SuggestEnableWidgetAsync();

				NavigationHelper.Add(nameof(EventsListPage), NeedRefreshDataKey);
				NavigationHelper.Add(nameof(SleepStatsPage), NeedRefreshDataKey);
				EventAggregator.SendMessage(new UpdateSleepWidgetMessage());
			}
		}

		private async Task ContinueSleepAsync(SleepDto endedSleep)
		{
			await PopupManager.ClosePopupsAsync();

			// Clears the end on the cell's own DTO, not a copy, then saves it. Notifications are
			// scheduled from the original start time.
			endedSleep.EndTime = null;

			await Task.Run(() => _sleepRepository.AddOrUpdate(endedSleep));

			await _notificationsFacade.CreateAfterSleepStartAsync(endedSleep.StartTime, endedSleep.IsNight);
			await InitAsync();

			NavigationHelper.Add(nameof(SleepStatsPage), NeedRefreshDataKey);
			NavigationHelper.Add(nameof(EventsListPage), NeedRefreshDataKey);
			EventAggregator.SendMessage(new UpdateSleepWidgetMessage());
		}

		private async Task StopSleepAsync(SleepDto sleepWithoutEnd)
		{
			await PopupManager.ClosePopupsAsync();

			// A null argument falls back to the child's last active sleep. The method does nothing
			// if there is none.
			sleepWithoutEnd ??= await Task.Run(() => _sleepRepository.GetLastActiveSleep(Data.Infrastructure.Settings.AppSettings.SelectedChildId));

			if (sleepWithoutEnd is null)
			{
				return;
			}

			// The stored end is rounded, while the notification below uses the unrounded current
			// time.
			sleepWithoutEnd.EndTime = RoundDate(Now);
			sleepWithoutEnd.EndOffset = TimeZoneHelper.SelectedTimeZone;
			
			await Task.Run(() => _sleepRepository.AddOrUpdate(sleepWithoutEnd));
			
			await _notificationsFacade.CreateAfterSleepEndAsync(Now, sleepWithoutEnd.IsNight);
			await InitAsync();
			
			NavigationHelper.Add(nameof(EventsListPage), NeedRefreshDataKey);
			NavigationHelper.Add(nameof(SleepStatsPage), NeedRefreshDataKey);
			EventAggregator.SendMessage(new UpdateSleepWidgetMessage());
		}
		
		/// <summary>
		/// Switches stats between tiles and list without reloading. Tablets and repeated selections
		/// of the current mode are ignored. Existing single cells are collected, with multi cells
		/// flattened into theirs, then removed and laid out again.
		/// </summary>
		private void OnChangeStatsMode(bool showAsTiles)
		{
			if (DeviceHelper.IsTablet)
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

			var singleStatsCellItems = new List<SingleStatsCellItem>(20);

			if (Items.Any(x => x is MultiStatsCellItem))
			{
				singleStatsCellItems.AddRange(Items.OfType<MultiStatsCellItem>().SelectMany(x => x.Stats));
			}
			else
			{
				singleStatsCellItems.AddRange(Items.OfType<SingleStatsCellItem>());
			}

			// Set before the header is notified and before FillStatsCollection runs, so both see
			// the new mode.
			SleepListPreferences.ShowStatsAsTiles = showAsTiles;

			var header = Items.OfType<PhoneHeaderItem>().FirstOrDefault();
			header?.OnPropertyChanged(nameof(PhoneHeaderItem.IsListSelected));

			Items.RemoveRange(Items.OfType<SingleStatsCellItem>().ToArray());
			Items.RemoveRange(Items.OfType<MultiStatsCellItem>().ToArray());

			var newItems = FillStatsCollection(singleStatsCellItems);

			if (newItems.Any())
			{
				if (DeviceHelper.IsPhone)
				{
					// The phone header is added only if none remained, since removing stats cells
					// leaves it in place.
					if (header is null)
					{
						Items.Add(new PhoneHeaderItem(LocalizedResources.Stats, ChangeStatsModeCommand));
					}
				}
				else
				{
					Items.Add(new TabletHeaderItem(LocalizedResources.Stats));
				}

                Items.AddRange(newItems);
			}

			Items.OfType<IUiListItem>().SetFirstAndLast();
			OnPropertyChanged(nameof(IsItemsEmpty));

			HideAnimation();
		}

		private async Task OnShowCommentDialog(SleepCellItem sleep)
		{
			await PopupManager.ClosePopupsAsync();

			if (sleep is null)
			{
				return;
			}

			var result = await PopupManager.ShowPopupAsync(new MultiLineTextPopup(sleep.Comment, LocalizedResources.Comment));

			// Saves only on confirmation and only when the text changed. The cell's DTO is
			// modified directly.
			if (result.IsConfirmed && result.Result != sleep.Comment)
			{
				sleep.InnerItem.Comment = result.Result;

				await Task.Run(() => _sleepRepository.AddOrUpdate(sleep.InnerItem));

				await InitAsync();
			}
		}
		
		private async Task OnShowTagsDialog(SleepCellItem sleep)
		{
			await PopupManager.ClosePopupsAsync();

			if (sleep?.Tags is null)
			{
				return;
			}

			// Confirming replaces the whole tag set with the selection, so deselected tags are
			// removed.
			var (isConfirm, result) = await PopupManager.ShowTagsPopupAsync(sleep.Tags.Select(x => x.Id).ToArray());

			if (isConfirm)
			{
				sleep.InnerItem.ClearTags();

				foreach (int tag in result)
				{
					sleep.InnerItem.AddTag(tag);
				}

				await Task.Run(() => _sleepRepository.AddOrUpdate(sleep.InnerItem));
				await InitAsync();
			}
		}

		private async Task OnShowSleepPlaceDialog(SleepCellItem item, int placeNumber)
		{
			await PopupManager.ClosePopupsAsync();

			if (item is null)
			{
				return;
			}

			// placeNumber 1 edits the first place and any other value the second. The current
			// place is preselected and places are listed by Order.
			var selectedPlaceId = placeNumber == 1 ? item.FirstPlaceId : item.SecondPlaceId;
			var items = InMemoryCache.Places.Values
				.OrderBy(x => x.Order)
				.Select(x => new SelectableItem<int>(x.DbId, x.Header, false) { IsSelected = x.DbId == selectedPlaceId })
				.ToArray();

			var sleep = item.InnerItem;

			var result = await PopupManager.ShowPopupAsync(new SingleSelectionPopup(new SingleSelectionPopupConfig(LocalizedResources.Common_SleepPlace)
			{
				Items = items,
				CanBeNull = true
			}));

			// CanBeNull lets the user confirm with no selection, which clears the place.
			if (result.IsConfirmed)
			{
				var selectedPlace = (ISelectable<int>)result.Result;

				if (placeNumber == 1)
				{
					sleep.SleepPlaceId = selectedPlace?.Id;
				}
				else
				{
					sleep.SecondSleepPlaceId = selectedPlace?.Id;
				}

				await Task.Run(() => _sleepRepository.AddOrUpdate(sleep));
				await InitAsync();
			}
		}

		private async Task OnGoToNoteEditor()
		{
			if (InputTransparent)
			{
				return;
			}

			ShowAnimation();

			// Shows a preview of an existing note for the day, or opens the editor with a new note
			// for that date.
			var note = await Task.Run(() => _noteRepository.Find(x => x.Date == SelectedDate.Date));

			if (note != null)
			{
				await PopupNavigation.Instance.PushAsync(new NotePreviewPopup(note), true);
			}
			else
			{
				var dto = new NoteDto { Date = SelectedDate.Date };
				NavigationHelper.Add(nameof(NoteEditorPage), NoteEditorPage.NoteKey, dto);
				await Shell.Current.GoToAsync(nameof(NoteEditorPage));
			}

			HideAnimation();
		}

		/// <summary>
		/// Unsubscribes first, so a later picker opening does not reach this handler. A cancelled
		/// pick (null) changes nothing.
		/// </summary>
		private async void OnEndTimeChanged(object sender, TimeSpan? e)
		{
			_timePicker.TimeChanged -= OnEndTimeChanged;

			if (e.HasValue && _sleepForTimeEdit != null)
			{
				// Keeps the original end date and replaces only the time: an end at 06:40 on the
				// 5th with 07:10 picked becomes 07:10 on the 5th.
				var newEnd = _sleepForTimeEdit.End.GetValueOrDefault().Date.Add(e.Value);

				if (IsNewTimeValid(newEnd, _sleepForTimeEdit.InnerItem, true))
				{
					// A clone is saved, and the cell updates only through the reload.
					var innerItem = _sleepForTimeEdit.InnerItem.Clone();
					innerItem.EndTime = RoundDate(newEnd);

					await Task.Run(() => _sleepRepository.AddOrUpdate(innerItem));

					await InitAsync();
					EventAggregator.SendMessage(new UpdateSleepWidgetMessage());
					
					var lastSleep = await Task.Run(() => _sleepRepository.GetLastSleep(Data.Infrastructure.Settings.AppSettings.SelectedChildId));

					// End notifications are rescheduled only when the edited sleep is the child's
					// latest one.
					if (lastSleep != null && lastSleep.DbId == innerItem.DbId)
					{
						await _notificationsFacade.CreateAfterSleepEndAsync(newEnd, lastSleep.IsNight);
					}
				}
			}

			_sleepForTimeEdit = null;
		}

		private async void OnStartTimeChanged(object sender, TimeSpan? e)
		{
			_timePicker.TimeChanged -= OnStartTimeChanged;
			
			if (e.HasValue && _sleepForTimeEdit != null)
			{
				// Keeps the original start date and replaces only the time of day.
				var newStart = _sleepForTimeEdit.Start.Date.Add(e.Value);

				if (IsNewTimeValid(newStart, _sleepForTimeEdit.InnerItem, false))
				{
					var innerItem = _sleepForTimeEdit.InnerItem.Clone();
					innerItem.StartTime = RoundDate(newStart);
					
					await Task.Run(() => _sleepRepository.AddOrUpdate(innerItem));

					await InitAsync();
					EventAggregator.SendMessage(new UpdateSleepWidgetMessage());
					
					var lastSleep = await Task.Run(() => _sleepRepository.GetLastSleep(Data.Infrastructure.Settings.AppSettings.SelectedChildId));

					if (lastSleep != null && lastSleep.DbId == innerItem.DbId)
					{
						await _notificationsFacade.CreateAfterSleepStartAsync(newStart, lastSleep.IsNight);
					}
				}
			}

			_sleepForTimeEdit = null;
		}

		/// <summary>
		/// Rejects times in the future, an end before the start, and a start after the end (or
		/// after now for a running sleep). It then checks other sleeps from the day before to the
		/// day after SelectedDate, excluding this one; for example, another sleep from 13:00 to
		/// 14:30 rejects a new start at 14:00.
		/// </summary>
		private bool IsNewTimeValid(DateTime newDate, SleepDto originalSleep, bool isEnd)
		{
			if (newDate > Now)
			{
				return false;
			}

			if (isEnd)
			{
				if (newDate < originalSleep.StartTime)
				{
					return false;
				}
			}
			else
			{
				var oldDate = originalSleep.EndTime ?? Now;

				if (newDate > oldDate)
				{
					return false;
				}
			}

			var dateRanges = _sleepRepository.GetDateRangesForPeriod(
				SelectedDate.Date.AddDays(-1),
				SelectedDate.Date.AddDays(1),
				Data.Infrastructure.Settings.AppSettings.SelectedChildId,
				originalSleep.DbId);

			if (dateRanges.Any())
			{
				// A running sleep may not be moved earlier than the start of the first returned
				// range.
				if (!originalSleep.EndTime.HasValue)
				{
					if (newDate < dateRanges.First().Start)
					{
						return false;
					}
				}
			}

			if (dateRanges.Any(x => IsIntersected(x.Start, x.End, newDate)))
			{
				return false;
			}

			return true;
		}
    }
}
