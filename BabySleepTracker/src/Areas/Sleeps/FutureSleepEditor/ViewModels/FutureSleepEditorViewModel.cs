/*
 * Lets the user create or edit a planned future sleep, made of a start date, a start time and an
 * optional sleep place. OnAppearingAsync loads the sleep passed in the navigation parameters. When
 * there is none, or its id is 0, it keeps a default of one hour from now. The place commands open
 * popups that either store a new place through the place repository or pick one from
 * InMemoryCache.Places. Saving runs three validations in order, stores the item through the
 * planning repository on a background task, marks the sleep list page for refresh, notifies the
 * widget and closes. Every command returns early while InputTransparent is set, and the place
 * commands set it for as long as their popup is open.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using BabySleepTracker.Areas.Popups.Common;
using BabySleepTracker.Areas.Popups.Models;
using BabySleepTracker.Data.Infrastructure.Settings;
using BabySleepTracker.Data.Models.Db.Sleeps;
using BabySleepTracker.Data.Models.Dto.Planning;
using BabySleepTracker.Data.Models.Dto.Sleep;
using BabySleepTracker.Data.Repositories.Planning;
using BabySleepTracker.Data.Repositories.Sleeps;
using BabySleepTracker.Infrastructure.Controls.Popups;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Models.Messages.Widget;
using BabySleepTracker.Resources;
using Xamarin.Core.Interfaces;
using Xamarin.Core.Models;
using XamarinForms.Core.Helpers;
using XamarinForms.Core.Infrastructure.Navigation;
using XamarinForms.Core.ViewModels;

namespace BabySleepTracker.Areas.Sleeps.FutureSleepEditor.ViewModels
{
	public sealed class FutureSleepEditorViewModel : ViewModelBase
	{
		// field

		private int _sleepId;
		private readonly ISleepPlaceRepository _sleepPlaceRepository;
		private readonly IPlanningSleepRepository _planningSleepRepository;

		private TimeSpan _time;
		private DateTime _date;
		private SelectableItem<int> _sleepPlace;

		// base methods

		public override Task OnAppearingAsync(IDictionary<string, object> navParameters)
		{
			PlanningSleepDto sleepToEdit = ParseNavParameters<PlanningSleepDto>(navParameters, Pages.FutureSleepEditorPage.SleepToEditKey, null) ?? new PlanningSleepDto();

			// An id of 0 means a new item. The id is later saved as DbId, and Validation3 uses it
			// to skip the item's own record.
			_sleepId = sleepToEdit.DbId;

			if (_sleepId == 0)
			{
				// The hour is added before the time and date are taken, so the default rolls over
				// midnight: at 23:30 it becomes 00:30 on the next day.
				_time = DateTime.Now.AddHours(1).TimeOfDay;
				_date = DateTime.Now.AddHours(1).Date;
			}
			else
			{
				_time = sleepToEdit.Start.TimeOfDay;
				_date = sleepToEdit.Start.Date;

				// The place is restored only if its id is present in the cache; otherwise
				// SleepPlace is left as it was.
				if (sleepToEdit.PlaceId != null && InMemoryCache.Places.TryGetValue(sleepToEdit.PlaceId.Value, out SleepPlaceDto place))
				{
					SleepPlace = new SelectableItem<int>(place.DbId, place.Header);
				}
			}

			// The fields above were written directly rather than through the setters, so bindings
			// must be notified here.
			OnPropertyChanged(nameof(Time));
			OnPropertyChanged(nameof(Date));

			return base.OnAppearingAsync(navParameters);
		}

		// ctor

		public FutureSleepEditorViewModel()
		{
			_time = DateTime.Now.AddHours(1).TimeOfDay;
			_date = DateTime.Now.AddHours(1).Date;
			_sleepPlaceRepository = DependencyContainer.Current.Resolve<ISleepPlaceRepository>();
			_planningSleepRepository = DependencyContainer.Current.Resolve<IPlanningSleepRepository>();
		}

		// command

		public ICommand SaveCommand => CommandHelper.Create(OnSave);

		public ICommand AddSleepPlaceCommand => CommandHelper.Create(OnAddSleepPlace);

		public ICommand SelectSleepPlaceCommand => CommandHelper.Create(OnSelectSleepPlace);

		// command methods

		private async Task OnAddSleepPlace()
		{
			if (InputTransparent)
			{
				return;
			}

			// Blocks the other commands until the popup has closed.
			InputTransparent = true;

			PopupResult<string> result = await PopupManager.ShowPopupAsync<string>(new SingleLineTextPopup(string.Empty, LocalizedResources.Common_SleepPlace));

			if (result.IsConfirmed && !string.IsNullOrEmpty(result.Result))
			{
				SleepPlaceDto placeToSave = new SleepPlaceDto { Header = result.Result };

				await Task.Run(() =>
				{
					_sleepPlaceRepository.AddOrUpdate(placeToSave, true);
				});

				// The cache is reset after the new place is stored. The selection then uses the
				// DbId found on placeToSave after AddOrUpdate.
				InMemoryCache.Places = null;

				SleepPlace = new SelectableItem<int>(placeToSave.DbId, placeToSave.Header);
			}

			InputTransparent = false;
		}

		private async Task OnSelectSleepPlace()
		{
			if (InputTransparent)
			{
				return;
			}

			InputTransparent = true;

			// Places are listed by Order, and the current place is marked as already selected.
			SelectableItem<int>[] selectableItems = InMemoryCache.Places.Values.OrderBy(x => x.Order)
				.Select(x =>
				{
					SelectableItem<int> selectableItem = new SelectableItem<int>(x.DbId, x.Header);
					selectableItem.IsSelected = x.DbId == SleepPlace?.Id;
					return selectableItem;
				})
				.ToArray();

			PopupResult<ISelectable> result = await PopupManager.ShowPopupAsync<ISelectable>(new SingleSelectionPopup(new SingleSelectionPopupConfig(LocalizedResources.Common_SleepPlace)
			{
				Items = selectableItems,
				CanBeNull = true
			}));

			// Dismissing the popup keeps the current place. Confirming with nothing selected is
			// allowed by CanBeNull and clears the place.
			if (!result.IsDismissed)
			{
				ISelectable<int> selectedPlace = (ISelectable<int>)result.Result;

				SleepPlace = selectedPlace != null ? new SelectableItem<int>(selectedPlace.Id, selectedPlace.Text) : null;
			}

			InputTransparent = false;
		}

		private async Task OnSave()
		{
			if (InputTransparent)
			{
				return;
			}

			ShowAnimation();

			// Validation runs after the animation starts, so every early return must hide the
			// animation again.
			string validationMessage = GetValidationMessage();

			if (!string.IsNullOrEmpty(validationMessage))
			{
				await PopupManager.ShowErrorAsync(validationMessage);
				HideAnimation();

				return;
			}

			PlanningSleepDto newItem = new PlanningSleepDto
			{
				DbId = _sleepId,
				Start = GetSleepStart(),
				ChildId = AppSettings.SelectedChildId,
				PlaceId = SleepPlace?.Id
			};

			// The DbId of 0 or the existing id passed here decides whether AddOrUpdate adds a new
			// item or updates one.
			await Task.Run(() =>
			{
				_planningSleepRepository.AddOrUpdate(newItem);
			});

			NavigationHelper.Add("SleepListPage", NeedRefreshDataKey);

			EventAggregator.SendMessage(new UpdateSleepWidgetMessage());
			CloseCommand.Execute(null);
			HideAnimation();
		}

		// properties

		public TimeSpan Time
		{
			get => _time;
			set => SetProperty(ref _time, value);
		}

		public DateTime Date
		{
			get => _date;
			set => SetProperty(ref _date, value);
		}

		/// <summary>
		/// Tomorrow as the picker limit matches the rule checked in Validation2.
		/// </summary>
		public DateTime MaximumDate => DateTime.Today.AddDays(1);

		public SelectableItem<int> SleepPlace
		{
			get => _sleepPlace;
			private set
			{
				SetProperty(ref _sleepPlace, value);
				OnPropertyChanged(nameof(SleepPlaceString));
			}
		}

		public string SleepPlaceString => SleepPlace?.Text ?? LocalizedResources.Select_Verb;

		// private

		private string GetValidationMessage()
		{
			// The checks run in order and the first non-empty message wins, so Validation3 queries
			// the repository only when the first two checks pass.
			string message = Validation1();

			if (string.IsNullOrEmpty(message))
			{
				message = Validation2();
			}

			if (string.IsNullOrEmpty(message))
			{
				message = Validation3();
			}

			return message;
		}

		private string Validation1()
		{
			string message = string.Empty;

			// The start must be strictly later than now; a start equal to the current minute is
			// rejected.
			if (GetSleepStart() <= DateTime.Now)
			{
				message = LocalizedResources.SleepPlanning_Validation_Error1;
			}

			return message;
		}

		private string Validation2()
		{
			string message = string.Empty;
			DateTime start = GetSleepStart();

			// If today is the 10th, a start on the 11th passes and a start on the 12th is
			// rejected.
			if (start.Date > DateTime.Today.AddDays(1))
			{
				message = LocalizedResources.SleepPlanning_Validation_Error2;
			}

			return message;
		}

		private string Validation3()
		{
			string message = string.Empty;
			DateTime start = GetSleepStart();

			// Starts must match exactly to conflict. Excluding _sleepId lets an edited sleep be
			// saved again with its own unchanged start.
			if (_planningSleepRepository.All().FirstOrDefault(x => x.Start == start && x.DbId != _sleepId) != null)
			{
				message = LocalizedResources.SleepPlanning_Validation_Error3;
			}

			return message;
		}

		private DateTime GetSleepStart()
		{
			// Seconds are set to zero, so starts are minute-precise. The duplicate check in
			// Validation3 compares at that precision.
			return new DateTime(Date.Year, Date.Month, Date.Day, Time.Hours, Time.Minutes, 0);
		}
	}
}
