/*
 * Backs a settings screen where the user picks up to two event categories for widget quick
 * actions. The choices are stored in WidgetSettings.WidgetCategoryIdForAction and
 * WidgetCategoryIdForAction2, with 0 meaning an empty slot. InitAsync turns the stored ids into
 * SelectedWidgetCategories, and UpdateWidgetSettings writes the collection back in order.
 * Categories are loaded from the repository once on a background thread and kept in
 * _eventCategoriesCache. Adding or removing requires AppFeatureHelper.IsWidgetVersion, and
 * otherwise shows an error popup.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.CommunityToolkit.ObjectModel;
using BabySleepTracker.Areas.Popups.Common;
using BabySleepTracker.Areas.Popups.Models;
using BabySleepTracker.Data.Models.Dto.Events;
using BabySleepTracker.Data.Repositories.Base;
using BabySleepTracker.Data.Repositories.Events;
using BabySleepTracker.Infrastructure;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Interfaces;
using BabySleepTracker.Infrastructure.Services;
using BabySleepTracker.Infrastructure.Settings;
using BabySleepTracker.Infrastructure.ViewModels;
using BabySleepTracker.Models;
using BabySleepTracker.Resources;

namespace BabySleepTracker.Areas.Settings.ViewModels
{
	public sealed class QuickActionsSettingsViewModel : ViewModelBase
	{
		/// <summary>
		/// Filled lazily by whichever of InitAsync or OnAddCategoriesForWidget runs first, and
		/// never reloaded afterwards in this class.
		/// </summary>
		private IReadOnlyCollection<EventCategoryDto> _eventCategoriesCache;

		private readonly IEventCategoryRepository _eventCategoryRepository;

		public override async Task OnAppearingAsync(IDictionary<string, object> navParameters)
		{
			// IsInitCompleted is set only after InitAsync finishes.
			if (!IsInitCompleted || navParameters.ContainsKey(NeedRefreshDataKey))
			{
				ShowAnimation();
				await InitAsync();
				HideAnimation();
				IsInitCompleted = true;
			}
		}

		/// <summary>
		/// Holds at most two items: the popup caps selection at two, and InitAsync adds at most one
		/// item per stored slot.
		/// </summary>
		public ObservableRangeCollection<ISelectable<int>> SelectedWidgetCategories { get; } = new ObservableRangeCollection<ISelectable<int>>();

		public QuickActionsSettingsViewModel()
		{
			_eventCategoryRepository = DependencyContainer.Current.Resolve<IEventCategoryRepository>();
		}

		#region Commands

		public ICommand AddCategoriesForWidgetCommand => CommandHelper.Create(OnAddCategoriesForWidget);

		/// <summary>
		/// Assigned to each selected item's TapCommand, so tapping an item removes it.
		/// </summary>
		private ICommand RemoveCategoryCommand => CommandHelper.Create<ISelectable<int>>(OnRemoveCategory);

		#endregion

		#region Command methods

		private async Task OnAddCategoriesForWidget()
		{
			if (InputTransparent)
			{
				return;
			}

			if (!AppFeatureHelper.IsWidgetVersion)
			{
				await PopupManager.ShowErrorAsync(LocalizedResources.Settings_Widget_Trial);
				return;
			}
			
			InputTransparent = true;

			if (_eventCategoriesCache == null)
			{
				_eventCategoriesCache = await Task.Run(() => _eventCategoryRepository.All());
			}

			var popupConfig = new MultiSelectionPopupConfig(LocalizedResources.Event_Categories)
			{
				MaxSelectedItems = 2
			};

			foreach (var eventCategory in _eventCategoriesCache)
			{
				popupConfig.Items.Add(new SelectableItem<int>(eventCategory.DbId, eventCategory.Text, false)
				{
					IsSelected = WidgetSettings.WidgetCategoryIdForAction == eventCategory.DbId || WidgetSettings.WidgetCategoryIdForAction2 == eventCategory.DbId
				});
			}

			var result = await PopupManager.ShowPopupAsync<SelectableReadonlyCollection>(new MultiSelectionPopup(popupConfig));

			if (result.IsConfirmed)
			{
				// OfType keeps only the int-keyed items from the popup result.
				var selectedCategories = result.Result.OfType<ISelectable<int>>().ToArray();

				foreach (var item in selectedCategories)
				{
					// The popup results carry no TapCommand of their own, so each one is given the
					// remove command here.
					item.TapCommand = RemoveCategoryCommand;
				}

				SelectedWidgetCategories.ReplaceRange(selectedCategories);
				
				UpdateWidgetSettings();
			}

			InputTransparent = false;
		}

		private async Task OnRemoveCategory(ISelectable<int> item)
		{
			if (item == null)
			{
				return;
			}

			if (InputTransparent)
			{
				return;
			}

			if (!AppFeatureHelper.IsWidgetVersion)
			{
				await PopupManager.ShowErrorAsync(LocalizedResources.Settings_Widget_Trial);
				return;
			}

			InputTransparent = true;

			// If the first of two items is removed, UpdateWidgetSettings moves the remaining item
			// into the first slot and sets the second slot to 0.
			SelectedWidgetCategories.Remove(item);

			UpdateWidgetSettings();

			InputTransparent = false;
		}

		#endregion

		private async Task InitAsync()
		{
			// The selection is built only when WidgetSleepStats is non-blank; otherwise
			// SelectedWidgetCategories is left unchanged.
			if (!string.IsNullOrWhiteSpace(WidgetSettings.WidgetSleepStats))
			{
				if (_eventCategoriesCache == null)
				{
					_eventCategoriesCache = await Task.Run(() => _eventCategoryRepository.All());
				}

				var listToAdd = new List<ISelectable<int>>();

				if (WidgetSettings.WidgetCategoryIdForAction != 0)
				{
					var category = _eventCategoriesCache.FirstOrDefault(x => x.DbId == WidgetSettings.WidgetCategoryIdForAction);

					if (category != null)
					{
						listToAdd.Add(new SelectableItem<int>(category.DbId, category.Text, false)
						{
							TapCommand = RemoveCategoryCommand
						});
					}
					else
					{
						// A stored id with no matching category is reset to 0, so the slot is
						// cleared in settings.
						WidgetSettings.WidgetCategoryIdForAction = 0;
					}
				}

				if (WidgetSettings.WidgetCategoryIdForAction2 != 0)
				{
					var category = _eventCategoriesCache.FirstOrDefault(x => x.DbId == WidgetSettings.WidgetCategoryIdForAction2);

					if (category != null)
					{
						listToAdd.Add(new SelectableItem<int>(category.DbId, category.Text, false)
						{
							TapCommand = RemoveCategoryCommand
						});
					}
					else
					{
						WidgetSettings.WidgetCategoryIdForAction2 = 0;
					}
				}

				SelectedWidgetCategories.ReplaceRange(listToAdd);
			}
		}

		private void UpdateWidgetSettings()
		{
			// Both slots are reset first so that any slot not filled below ends as 0; for example,
			// a single item with id 7 gives a first slot of 7 and a second slot of 0.
			WidgetSettings.WidgetCategoryIdForAction = 0;
			WidgetSettings.WidgetCategoryIdForAction2 = 0;

			for (var i = 0; i < SelectedWidgetCategories.Count; i++)
			{
				if (i == 0)
				{
					WidgetSettings.WidgetCategoryIdForAction = SelectedWidgetCategories[i].Id;
				}
				else
				{
					// Every index after 0 writes the second slot, so with more than two items the
					// last one would win.
					WidgetSettings.WidgetCategoryIdForAction2 = SelectedWidgetCategories[i].Id;
				}
			}
		}
	}
}
