/*
 * Shows the event statistics settings as two lists, ActiveItems for enabled entries and
 * DisabledItems for the rest, each paired with its event category. InitAsync rebuilds both lists
 * from the repositories. Handlers for tapping, moving and resetting entries write changes back
 * through the settings repository and, except when moving, reload the lists afterwards.
 * InputTransparent acts as a shared busy flag so that a second tap is ignored while the menu is
 * open.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using BabySleepTracker.Data.Models.Db.StatsSettings;
using BabySleepTracker.Data.Models.Dto.Events;
using BabySleepTracker.Data.Models.Dto.StatsSettings;
using BabySleepTracker.Data.Repositories.Base;
using BabySleepTracker.Data.Repositories.Events;
using BabySleepTracker.Data.Repositories.StatsSettings;
using BabySleepTracker.Infrastructure.Factories;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.ViewModels;
using BabySleepTracker.Models;
using BabySleepTracker.Resources;
using BabySleepTracker.Areas.Popups.Models;
using BabySleepTracker.Areas.Settings.ViewModels.Base;
using BabySleepTracker.Areas.Settings.ViewModels.Items;

namespace BabySleepTracker.Areas.Settings.Events
{
    public sealed class EventsStatsSettingsViewModel : SettingsBaseViewModel
    {
        private readonly IEventListSettingsRepository _eventListSettingsRepository;
        private readonly IEventCategoryRepository _eventCategoryRepository;

        public override async Task OnAppearingAsync(IDictionary<string, object> navParameters)
        {
            // Data loads only on first appearance or when navigation passes the refresh key. The
            // flag is set before the await, so a repeat appearance during loading does not start a
            // second load.
            if (!IsInitCompleted || navParameters.ContainsKey(ViewModelBase.NeedRefreshDataKey))
            {
                IsInitCompleted = true;

                ShowAnimation();

                await InitAsync();

                HideAnimation();
            }
        }

        public EventsStatsSettingsViewModel()
        {
            _eventListSettingsRepository = DependencyContainer.Current.Resolve<IEventListSettingsRepository>();
            _eventCategoryRepository = DependencyContainer.Current.Resolve<IEventCategoryRepository>();
        }

        #region Commands

        /// <summary>
        /// Each access calls CommandHelper.Create, so every item built in InitAsync receives a
        /// separate command instance.
        /// </summary>
        private ICommand ShowSettingsMenuCommand => CommandHelper.Create<StatsSettingsItemViewModel>(OnShowSettingsMenu);

        #endregion

        #region Action Handlers

        private async Task OnShowSettingsMenu(StatsSettingsItemViewModel item)
        {
            if (item == null)
            {
                return;
            }

            // While a menu is open, further taps are ignored until the flag is cleared below.
            if (InputTransparent)
            {
                return;
            }

            InputTransparent = true;

            string action = await PopupManager.ShowActionSheetAsync(new ContextMenuPopupConfig(item.Text)
            {
                Items =
                {
                    item.IsEnabled
                        ? new ContextMenuSelectableItem(LocalizedResources.Disable_Verb, true)
                        : new ContextMenuSelectableItem(LocalizedResources.Enable_Verb, false)
                }
            });

            // A dismissed sheet returns neither label, so the item stays as it was.
            if (action == LocalizedResources.Disable_Verb
                || action == LocalizedResources.Enable_Verb)
            {
                await OnEnableDisable(item);
            }

            InputTransparent = false;
        }

        protected override async Task OnChangeSettingsOrder(int index)
        {
            if (InputTransparent)
            {
                return;
            }

            ShowAnimation();

            // Swaps this item with the next one: if their orders are 3 and 4, they become 4 and 3.
            // The index must be below ActiveItems.Count - 1, or reading index + 1 throws.
            StatsSettingsItemViewModel itemToDecrease = ActiveItems[index];
            itemToDecrease.InnerItem.Order += 1;

            StatsSettingsItemViewModel itemToIncrease = ActiveItems[index + 1];
            itemToIncrease.InnerItem.Order -= 1;
            
            await Task.Run(() => _eventListSettingsRepository.AddOrUpdate(new[] { (EventListSettingsDto)itemToDecrease.InnerItem, (EventListSettingsDto)itemToIncrease.InnerItem }));

            // The list is moved only after the new orders are stored, so the visible order matches
            // what was saved.
            ActiveItems.Move(index, index + 1);

            HideAnimation();
        }

        protected override async Task OnReset()
        {
            if (InputTransparent)
            {
                return;
            }

            ShowAnimation();

            if (await PopupManager.ShowConfirmationAsync(LocalizedResources.Warning, LocalizedResources.Settings_ResetToDefault))
            {
                // All existing settings are removed first, so the rebuilt defaults are the only
                // entries left.
                _eventListSettingsRepository.Delete();

                List<EventListSettingsDto> newSettings = new List<EventListSettingsDto>();

                IReadOnlyList<EventCategoryDto> categories = _eventCategoryRepository.All();
                for (int i = 0; i < categories.Count; i++)
                {
                    EventCategoryDto category = categories[i];

                    // Each category's settings start at an order base of i * 6, so the third
                    // category (i = 2) starts at 12.
                    newSettings.AddRange(EventsFactory.CreateSettingsForCategory(category, i * 6));
                }

                _eventListSettingsRepository.AddOrUpdate(newSettings);

                await InitAsync();
            }

            HideAnimation();
        }

        #endregion

        #region Private Methods

        private async Task InitAsync()
        {
            // Categories are loaded first so that each setting can be matched to its category by
            // DbId. A setting whose category is not found gets null.
            IReadOnlyCollection<EventCategoryDto> categories = await Task.Run(_eventCategoryRepository.GetOrdered);

            IEnumerable<StatsSettingsItemViewModel> activeSettings = (await Task.Run(() => _eventListSettingsRepository.GetAll(true)))
                .Select(x => new StatsSettingsItemViewModel(x, categories.FirstOrDefault(c => c.DbId == x.EventCategoryId)) { TapCommand = ShowSettingsMenuCommand });
            ActiveItems = new(activeSettings);

            IEnumerable<StatsSettingsItemViewModel> disabledSettings = (await Task.Run(() => _eventListSettingsRepository.GetAll(false)))
                .Select(x => new StatsSettingsItemViewModel(x, categories.FirstOrDefault(c => c.DbId == x.EventCategoryId)) { TapCommand = ShowSettingsMenuCommand });
            DisabledItems = new(disabledSettings);
        }

        private async Task OnEnableDisable(StatsSettingsItemViewModel item)
        {
            SettingsItemDtoBase dto = item.InnerItem;
            dto.IsEnabled = !dto.IsEnabled;

            if (dto.IsEnabled)
            {
                ActiveItems.Add(item);
                DisabledItems.Remove(item);
            }
            else
            {
                ActiveItems.Remove(item);
                DisabledItems.Add(item);
            }

            // Renumbers the entries, with enabled ones first and each group sorted by its previous
            // Order. For example, enabled orders 0, 2 and 5 become 0, 1 and 2, and the disabled
            // entries follow from 3. A newly enabled item keeps its old Order while sorting, so it
            // lands among the enabled entries by that value rather than at the end.
            EventListSettingsDto[] orderedItems = ActiveItems
                .Concat(DisabledItems)
                .Select(x => (EventListSettingsDto)x.InnerItem)
                .OrderByDescending(x => x.IsEnabled)
                .ThenBy(x => x.Order)
                .ToArray();

            for (int i = 0; i < orderedItems.Length; i++)
            {
                orderedItems[i].Order = i;
            }

            await Task.Run(() => _eventListSettingsRepository.AddOrUpdate(orderedItems));

            // Reloading rebuilds both lists in the stored order, because Add above placed the item
            // at the end of its list.
            await InitAsync();
        }

        #endregion
    }
}
