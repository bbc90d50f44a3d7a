/*
 * Backs a settings screen that lists sleep places from InMemoryCache.Places and lets the user add,
 * rename, delete and reorder them, and choose a default place. Init rebuilds Items from the cache,
 * sorted by Order, and wires each cell to ShowPlaceMenuCommand. Add and rename write through the
 * repository on a background thread, set InMemoryCache.Places to null and then rebuild. The
 * command handlers return early while InputTransparent is set, so a second tap cannot open another
 * popup during an operation. Changes queue NeedRefreshDataKey for other pages through
 * NavigationHelper.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using BabySleepTracker.Areas.Popups.Common;
using BabySleepTracker.Areas.Popups.Models;
using BabySleepTracker.Areas.Settings.ViewModels.Items;
using BabySleepTracker.Data.Models.Dto.Sleep;
using BabySleepTracker.Data.Repositories.Base;
using BabySleepTracker.Data.Repositories.Sleeps;
using BabySleepTracker.Infrastructure;
using BabySleepTracker.Infrastructure.Controls.Popups;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Interfaces;
using BabySleepTracker.Infrastructure.Navigation;
using BabySleepTracker.Infrastructure.Services;
using BabySleepTracker.Infrastructure.Settings;
using BabySleepTracker.Infrastructure.ViewModels;
using BabySleepTracker.Models;
using BabySleepTracker.Resources;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Forms;

namespace BabySleepTracker.Areas.Settings.ViewModels
{
	public sealed class PlacesSettingsViewModel : ViewModelBase
	{
		private readonly ISleepPlaceRepository _sleepPlaceRepository;
		private readonly ISleepPlaceService _sleepPlaceService;

		private ObservableCollection<SettingsSleepPlaceCellItem> _items = new ObservableCollection<SettingsSleepPlaceCellItem>();

		public override Task OnAppearingAsync(IDictionary<string, object> navParameters)
		{
			// Rebuilds on the first appearance, or when another screen queued NeedRefreshDataKey
			// for this page; later appearances reuse the existing Items.
			if (navParameters.ContainsKey(NeedRefreshDataKey) || !IsInitCompleted)
			{
				IsInitCompleted = true;
				ShowAnimation();
				Init();
				HideAnimation();
			}

			return base.OnAppearingAsync(navParameters);
		}

		public override void OnDisappearing()
		{
			// Queues a sleep-list refresh on every disappearance, whether or not anything changed
			// here.
			NavigationHelper.Add("SleepListPage", NeedRefreshDataKey);
		}

		public PlacesSettingsViewModel()
		{
			_sleepPlaceRepository = DependencyContainer.Current.Resolve<ISleepPlaceRepository>();
			_sleepPlaceService = DependencyContainer.Current.Resolve<ISleepPlaceService>();
		}

		#region Commands

		public ICommand SelectDefaultPlaceCommand => CommandHelper.Create(OnSelectDefaultPlace);

		public ICommand AddSleepPlaceCommand => CommandHelper.Create(OnAddSleepPlace);

		/// <summary>
		/// Never bound from outside; Init assigns it to each cell's TapCommand.
		/// </summary>
		private ICommand ShowPlaceMenuCommand => CommandHelper.Create<SettingsSleepPlaceCellItem>(OnShowPlaceMenu);

		/// <summary>
		/// The parameter is the index of an item to swap with the item below it.
		/// </summary>
		public ICommand ChangeOrderCommand => CommandHelper.Create<int>(OnChangeOrder);
		#endregion

		#region Command methods

		private async Task OnSelectDefaultPlace()
		{
			if (InputTransparent)
			{
				return;
			}

			InputTransparent = true;

			var popupConfig = new SingleSelectionPopupConfig(LocalizedResources.Places_DefaultPlace) { WithConfirmation = false };
			// The ids -1 and 0 are fixed options ahead of the real places, and
			// SelectedDefaultPlace maps them back to these same labels.
			popupConfig.Items.Add(new SelectableItem<int>(-1, LocalizedResources.Places_DefaultPlace_Option1, false) { IsSelected = SleepPlacesSettings.DefaultSleepPlace == -1 });
			popupConfig.Items.Add(new SelectableItem<int>(0, LocalizedResources.Places_DefaultPlace_Option2, false) { IsSelected = SleepPlacesSettings.DefaultSleepPlace == 0 });

			foreach (var place in InMemoryCache.Places.Values)
			{
				popupConfig.Items.Add(new SelectableItem<int>(place.DbId, place.Header, false) { IsSelected = SleepPlacesSettings.DefaultSleepPlace == place.DbId });
			}

			var result = await PopupManager.ShowPopupAsync<ISelectable>(new SingleSelectionPopup(popupConfig));

			if (result.IsConfirmed)
			{
				// The cast holds because every item added above is a SelectableItem<int>.
				SleepPlacesSettings.DefaultSleepPlace = ((ISelectable<int>)result.Result).Id;
				OnPropertyChanged(nameof(SelectedDefaultPlace));
			}

			InputTransparent = false;
		}

		private async Task OnAddSleepPlace()
		{
			// IsEnabled mirrors the ShowSleepPlaces app setting, so adding is ignored while that
			// setting is off.
			if (!IsEnabled)
			{
				return;
			}

			if (InputTransparent)
			{
				return;
			}

			ShowAnimation();

			var popupResult = await PopupManager.ShowPopupAsync<string>(new SingleLineTextPopup(string.Empty, LocalizedResources.Common_SleepPlace));
			if (popupResult.IsConfirmed && !string.IsNullOrEmpty(popupResult.Result))
			{
				// The duplicate check is an exact, case-sensitive comparison against the current
				// cells, so "Crib" and "crib" can both exist.
				if (Items.Any(x => x.Text == popupResult.Result))
				{
					// On iOS the error popup is opened only after a 500 ms delay following the
					// text popup.
					if (DeviceHelper.IsIos) await Task.Delay(500);
					await PopupManager.ShowErrorAsync(LocalizedResources.KnowledgeBase_SleepPlace_Error_Equals);
				}
				else
				{
					// A new place gets Order 0 and sorts among any other places with Order 0;
					// OrderBy is stable, so ties keep the cache's enumeration order.
					var placeDb = new SleepPlaceDto
					{
						Header = popupResult.Result,
						Order = 0
					};

					await SavePlaceAsync(placeDb);
				}
			}

			HideAnimation();
		}

		private async Task OnShowPlaceMenu(SettingsSleepPlaceCellItem cellItem)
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

			var type = await PopupManager.ShowActionSheetAsync(new ContextMenuPopupConfig(cellItem.Text)
			{
				Items =
				{
					new ContextMenuSelectableItem(LocalizedResources.Edit_Verb, false),
					new ContextMenuSelectableItem(LocalizedResources.Common_Remove, true)
				}
			});

			// The action sheet returns the chosen item's text, which is matched against the same
			// localized strings; any other returned value does nothing.
			if (type == LocalizedResources.Edit_Verb)
			{
				await OnEditSleepPlace(cellItem);
			}
			else if (type == LocalizedResources.Common_Remove)
			{
				await OnDeleteSleepPlace(cellItem);
			}

			InputTransparent = false;
		}

		private async Task OnChangeOrder(int index)
		{
			if (InputTransparent)
			{
				return;
			}

			ShowAnimation();

			// The index must be between 0 and Count - 2, otherwise Items[index + 1] throws. For
			// example, with A, B, C and index 1, the loop sets orders 0, 1, 2, then B gets 2 and C
			// gets 1, the list is saved, and Move(1, 2) leaves A, C, B, which matches the saved
			// orders.
			var itemToDecrease = Items[index];
			var itemToIncrease = Items[index + 1];
			// Renumbering every item to its position first means that only the swapped pair
			// differs from list order.
			for (var i = 0; i < Items.Count; i++)
			{
				Items[i].InnerItem.Order = i;
			}
			itemToDecrease.InnerItem.Order = index + 1;
			itemToIncrease.InnerItem.Order = index;
			var places = Items.Select(x => x.InnerItem).ToArray();

			await Task.Run(() =>
			{
				_sleepPlaceRepository.AddOrUpdate(places);
			});

			// The collection is moved after the save instead of rebuilt through Init, so the
			// existing cells stay in place.
			Items.Move(index, index + 1);

			HideAnimation();
		}

		private async Task OnEditSleepPlace(SettingsSleepPlaceCellItem sleepPlaceCellItem)
		{
			// Closes the action sheet before the text popup opens.
			await PopupManager.ClosePopupsAsync();

			var popupResult = await PopupManager.ShowPopupAsync<string>(new SingleLineTextPopup(sleepPlaceCellItem.Text, LocalizedResources.Common_SleepPlace));
			if (popupResult.IsConfirmed && !string.IsNullOrEmpty(popupResult.Result))
			{
				// The edited item is excluded from the check, so confirming its unchanged name is
				// not rejected as a duplicate.
				if (Items.Any(x => x.Id != sleepPlaceCellItem.Id && x.Text == popupResult.Result))
				{
					if (DeviceHelper.IsIos) await Task.Delay(500);
					await PopupManager.ShowErrorAsync(LocalizedResources.KnowledgeBase_SleepPlace_Error_Equals);
				}
				else
				{
					// The cell's own DTO is reused, so DbId and Order stay the same and only
					// Header changes.
					var placeDb = sleepPlaceCellItem.InnerItem;
					placeDb.Header = popupResult.Result;

					await SavePlaceAsync(placeDb);
				}
			}
		}

		private async Task OnDeleteSleepPlace(SettingsSleepPlaceCellItem sleepPlaceCellItem)
		{
			await PopupManager.ClosePopupsAsync();

			if (await PopupManager.ShowConfirmationAsync(LocalizedResources.Warning, LocalizedResources.Common_Confirmation_Delete))
			{
				ShowAnimation();

				await _sleepPlaceService.RemovePlaceAsync(sleepPlaceCellItem.Id, sleepPlaceCellItem.Text);
				// Re-raised because the removed place may have been the default; an id with no
				// cache entry makes the getter return an empty string.
				OnPropertyChanged(nameof(SelectedDefaultPlace));
				Init();
				NavigationHelper.Add("SleepListPage", NeedRefreshDataKey);
				// Unlike add and rename, a delete also flags the stats page for refresh.
				NavigationHelper.Add("SleepStatsPage", NeedRefreshDataKey);

				HideAnimation();
			}
		}

		#endregion

		#region Properties

		public ObservableCollection<SettingsSleepPlaceCellItem> Items
		{
			get => _items;
			private set => SetProperty(ref _items, value);
		}

		/// <summary>
		/// Has no backing field; it reads and writes the persistent ShowSleepPlaces setting
		/// directly.
		/// </summary>
		public bool IsEnabled
		{
			get => Data.Infrastructure.Settings.AppSettings.ShowSleepPlaces;
			set
			{
				Data.Infrastructure.Settings.AppSettings.ShowSleepPlaces = value;
				OnPropertyChanged();
			}
		}

		public string SelectedDefaultPlace
		{
			get
			{
				var result = string.Empty;
				switch (SleepPlacesSettings.DefaultSleepPlace)
				{
					case -1:
						result = LocalizedResources.Places_DefaultPlace_Option1;
						break;
					case 0:
						result = LocalizedResources.Places_DefaultPlace_Option2;
						break;
					// Any other id is looked up in the cache, and an empty string is returned when
					// no place has that id.
					default:
						if(InMemoryCache.Places.TryGetValue(SleepPlacesSettings.DefaultSleepPlace, out var value))
						{
							result = value.Header;
						}
						break;
				}

				return result;
			}
		}

		#endregion

		private void Init()
		{
			var items = InMemoryCache.Places.Values
				.OrderBy(x => x.Order)
				.Select(x => new SettingsSleepPlaceCellItem(x)
				{
					TapCommand = ShowPlaceMenuCommand
				});

			// Assigns a new collection instead of clearing the old one, so the Items setter raises
			// the change notification.
			Items = new ObservableCollection<SettingsSleepPlaceCellItem>(items);
		}

		private async Task SavePlaceAsync(SleepPlaceDto placeDb)
		{
			await Task.Run(() =>
			{
				_sleepPlaceRepository.AddOrUpdate(placeDb, true);
			});
			// Drops the cached places before Init reads InMemoryCache.Places again.
			InMemoryCache.Places = null;
			Init();
			NavigationHelper.Add("SleepListPage", NeedRefreshDataKey);
		}
	}
}
