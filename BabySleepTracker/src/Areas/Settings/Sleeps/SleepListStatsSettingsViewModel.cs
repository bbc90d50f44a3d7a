/*
 * Keeps the sleep list's statistic settings as two lists: enabled items in display order and
 * disabled items, both loaded from the repository on background threads. OnAppearingAsync loads
 * them once, or again when navigation passes the refresh key. Tapping an item opens a one-entry
 * action sheet that toggles it, after which every item is renumbered, saved and both lists
 * rebuilt. Reordering swaps the Order values of two neighbours. Reset replaces the stored rows
 * with the defaults. InputTransparent is set while the sheet is open and makes reorder, reset and
 * further taps return early.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using BabySleepTracker.Areas.Popups.Models;
using BabySleepTracker.Areas.Settings.ViewModels.Base;
using BabySleepTracker.Areas.Settings.ViewModels.Items;
using BabySleepTracker.Data.Models.Dto.StatsSettings;
using BabySleepTracker.Data.Repositories.StatsSettings;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.ViewModels;
using BabySleepTracker.Models;
using BabySleepTracker.Resources;

namespace BabySleepTracker.Areas.Settings.Sleeps
{
    public sealed class SleepListStatsSettingsViewModel : SettingsBaseViewModel
    {
        private readonly ISleepListSettingsRepository _sleepListSettingsRepository;

        public override async Task OnAppearingAsync(IDictionary<string, object> navParameters)
        {
            if (navParameters.ContainsKey(NeedRefreshDataKey) || !IsInitCompleted)
            {
                // Set before the await, so a repeat appearance during loading skips a second load.
                IsInitCompleted = true;
                ShowAnimation();

                await InitAsync();

                HideAnimation();
            }
        }

        public SleepListStatsSettingsViewModel()
        {
            _sleepListSettingsRepository = DependencyContainer.Current.Resolve<ISleepListSettingsRepository>();
        }

        /// <summary>
        /// Expression-bodied, so every read calls CommandHelper.Create again.
        /// </summary>
        private ICommand ShowItemMenuCommand => CommandHelper.Create<StatsSettingsItemViewModel>(OnShowItemMenu);

        private async Task OnShowItemMenu(StatsSettingsItemViewModel item)
        {
            if (item == null) return;
            if (InputTransparent) return;

            // Cleared only after the sheet closes and any toggle has been saved and reloaded.
            InputTransparent = true;

            var data = await PopupManager.ShowActionSheetAsync(
                new ContextMenuPopupConfig(item.Text)
                {
                    Items = {
                    item.IsEnabled
                        ? new ContextMenuSelectableItem(LocalizedResources.Disable_Verb, true)
                        : new ContextMenuSelectableItem(LocalizedResources.Enable_Verb, false)
                }
                });

            if (data == LocalizedResources.Disable_Verb || data == LocalizedResources.Enable_Verb)
                await OnEnableDisable(item);

            InputTransparent = false;
        }

        protected override async Task OnChangeSettingsOrder(int index)
        {
            if (InputTransparent) return;

            ShowAnimation();

            // The item at index moves down and its lower neighbour moves up. For example, Orders 2
            // and 3 become 3 and 2. The index + 1 must exist in ActiveItems, or the indexer
            // throws.
            var itemToDecrease = ActiveItems[index];
            itemToDecrease.InnerItem.Order += 1;

            var itemToIncrease = ActiveItems[index + 1];
            itemToIncrease.InnerItem.Order -= 1;

            await Task.Run(() =>
            {
                _sleepListSettingsRepository.AddOrUpdate(new[]
                {
                    (SleepListSettingsDto)itemToDecrease.InnerItem,
                    (SleepListSettingsDto)itemToIncrease.InnerItem
                });
            });

            // The collection is moved only after both rows are saved.
            ActiveItems.Move(index, index + 1);

            HideAnimation();
        }

        protected override async Task OnReset()
        {
            if (InputTransparent) return;

            ShowAnimation();

            var data = await PopupManager.ShowConfirmationAsync(LocalizedResources.Warning, LocalizedResources.Settings_ResetToDefault);
            if (data)
            {
                // Unlike the other saves, these repository calls run on the calling thread,
                // followed by a full reload.
                _sleepListSettingsRepository.Delete();
                var defaultList = DefaultDataHelper.CreateDefaultSleepListSettings();

                _sleepListSettingsRepository.AddOrUpdate(defaultList);

                await InitAsync();
            }

            HideAnimation();
        }

        private async Task OnEnableDisable(StatsSettingsItemViewModel item)
        {
            var innerItem = item.InnerItem;
            // Where the item lands in ActiveItems does not matter, because the sort below uses
            // Order.
            innerItem.IsEnabled = !innerItem.IsEnabled;

            if (innerItem.IsEnabled)
            {
                ActiveItems.Add(item);
                DisabledItems.Remove(item);
            }
            else
            {
                ActiveItems.Remove(item);
                DisabledItems.Add(item);
            }

            // Enabled items come first, each group sorted by its old Order, and then everything is
            // renumbered from 0. For example, enabled items with Orders 0 and 1 plus a newly
            // enabled item with Order 5 get 0, 1 and 2, and the disabled items follow from 3.
            var orderedItems = ActiveItems
                .Concat(DisabledItems)
                .Select(x => (SleepListSettingsDto)x.InnerItem)
                .OrderByDescending(x => x.IsEnabled)
                .ThenBy(x => x.Order)
                .ToArray();

            for (int i = 0; i < orderedItems.Length; i++)
                orderedItems[i].Order = i;

            await Task.Run(() =>
            {
                _sleepListSettingsRepository.AddOrUpdate(orderedItems);
            });

            // Both collections are rebuilt from storage so they match the saved order.
            await InitAsync();
        }

        private async Task InitAsync()
        {
            // New item view models are created on every load, each wired to ShowItemMenuCommand.
            var activeItems = await Task.Run(() => _sleepListSettingsRepository.GetAllEnabled());
            var items = activeItems
                .Select(x => new StatsSettingsItemViewModel(x, null)
                {
                    TapCommand = ShowItemMenuCommand
                });

            ActiveItems = new ObservableCollection<StatsSettingsItemViewModel>(items);

            var disabledItems = await Task.Run(() => _sleepListSettingsRepository.GetAllDisabled());
            var dis_items = disabledItems
                .Select(x => new StatsSettingsItemViewModel(x, null)
                {
                    TapCommand = ShowItemMenuCommand
                });

            DisabledItems = new ObservableCollection<StatsSettingsItemViewModel>(dis_items);
        }
    }
}
