/*
 * Lists the stored event statistics settings for a settings screen, lets the user switch each
 * entry on or off through a context menu, saves a new order, and resets everything to per-category
 * defaults. The two repositories are resolved in the constructor. InitAsync loads the categories
 * and the ordered settings for the selected tab, then rebuilds Items. Toggling, resetting and
 * changing tabs each end by calling InitAsync. InputTransparent stops a second tap from starting
 * while one of these operations is still running.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using BabySleepTracker.Features.Popups.Models;
using BabySleepTracker.Features.Settings.ViewModels.Base;
using BabySleepTracker.Features.Settings.ViewModels.Items;
using BabySleepTracker.Infrastructure;
using BabySleepTracker.Infrastructure.Data.Repositories.Events;
using BabySleepTracker.Infrastructure.Data.Repositories.StatsSettings;
using BabySleepTracker.Infrastructure.Factories;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Interfaces;
using BabySleepTracker.Infrastructure.ViewModels;
using BabySleepTracker.Models.Dto.StatsSettings;
using BabySleepTracker.Resources;

namespace BabySleepTracker.Features.Settings.SettingsEventsStats
{
    public sealed class SettingsEventsStatsViewModel : SettingsBaseViewModel
    {
        private readonly IEventStatsRepository _eventStatsRepository;
        private readonly IEventCategoryRepository _eventCategoryRepository;

        /// <summary>
        /// Passed to GetOrdered to choose which list is loaded; a tab with Id 0 makes it true and
        /// any other Id makes it false.
        /// </summary>
        private bool _isActiveMode = true;

        public SettingsEventsStatsViewModel()
        {
            _eventStatsRepository = DependencyContainer.Current.Resolve<IEventStatsRepository>();
            _eventCategoryRepository = DependencyContainer.Current.Resolve<IEventCategoryRepository>();
        }

        /// <summary>
        /// InitAsync gives this command to every row as its TapCommand, so tapping a row opens its
        /// menu.
        /// </summary>
        private ICommand ShowSettingsMenuCommand => CommandHelper.Create<StatsSettingsItemViewModel>(OnShowSettingsMenu);

        public override async Task OnAppearingAsync(IDictionary<string, object> navParameters)
        {
            // Data loads on the first appearance; later appearances reload only when the
            // navigation parameters contain the refresh key.
            if (!IsInitCompleted || navParameters.ContainsKey(ViewModelBase.NeedRefreshDataKey))
            {
                // The flag is set before the await, so an appearance that arrives during the load
                // does not start a second one.
                IsInitCompleted = true;
                ShowAnimation();
                await InitAsync();
                HideAnimation();
            }
        }

        protected override async Task OnChangeTab(ISelectable<int> item)
        {
            if (item is null) return;
            if (InputTransparent) return;
            InputTransparent = true;

            SelectableHelper.SetSelection(item, Tabs);
            // Switching tabs selects the other list and then reloads it.
            _isActiveMode = item.Id == 0;
            
            await InitAsync();

            InputTransparent = false;
        }

        private async Task OnShowSettingsMenu(StatsSettingsItemViewModel item)
        {
            if (item is null) return;
            if (InputTransparent) return;
            InputTransparent = true;

            var toggleItem = (item.IsEnabled ? LocalizedResources.Disable_Verb : LocalizedResources.Enable_Verb);
            var config = new ContextMenuPopupConfig(item.Text)
            {
                Items = { new Models.Common.ContextMenuSelectableItem(toggleItem, item.IsEnabled) }
            };
            var result = await PopupManager.ShowContextMenu(config);
            // Only the enable/disable entry is offered, so any other result, such as a dismissed
            // menu, leaves the setting unchanged.
            if (result == LocalizedResources.Disable_Verb || result == LocalizedResources.Enable_Verb)
                await OnEnableDisable(item);

            InputTransparent = false;
        }

        protected override async Task OnChangeSettingsOrder()
        {
            if (InputTransparent) return;
            ShowAnimation();

            // Each item's on-screen position is written into its Order field, so the third row is
            // saved with Order 2.
            for (var i = 0; i < Items.Count; i++)
            {
                Items[i].InnerItem.Order = i;
            }
            // Select is deferred, so the casts run inside Task.Run when AddOrUpdate enumerates the
            // sequence.
            var itemsForUpdate = Items.Select(x => x.InnerItem as EventStatsDto);

            await Task.Run(() =>
            {
                _eventStatsRepository.AddOrUpdate(itemsForUpdate);
            });

            HideAnimation();
        }

        protected override async Task OnReset()
        {
            if (InputTransparent) return;
            ShowAnimation();

            var confirm = await PopupManager.ShowConfirmationAsync(LocalizedResources.Warning, LocalizedResources.Settings_ResetToDefault);
            if (confirm)
            {
                // Every stored setting is removed and then recreated from the current categories.
                _eventStatsRepository.Delete();
                var items = new List<EventStatsDto>();
                var categories = _eventCategoryRepository.All();
                for (var i = 0; i < categories.Count; i++)
                {
                    var category = categories[i];
                    // The second argument is i * 6 (0, 6, 12, …), which places the defaults for
                    // each category six apart.
                    items.AddRange(EventsFactory.CreateSettingsForCategory(category.SyncId, i * 6));
                }
                _eventStatsRepository.AddOrUpdate(items);
                
                await InitAsync();   
            }

            HideAnimation();
        }

        private async Task InitAsync()
        {
            var categories = await Task.Run(() => _eventCategoryRepository.All());
            var settings = await Task.Run(() => _eventStatsRepository.GetOrdered(_isActiveMode));
            var items = new List<StatsSettingsItemViewModel>();

            foreach (var dto in settings)
            {
                // If no category has a matching SyncId, the row is built with a null category.
                var category = categories.FirstOrDefault(x => x.SyncId == dto.EventCategoryIdForSync);
                var item = new StatsSettingsItemViewModel(dto, category)
                {
                    TapCommand = ShowSettingsMenuCommand
                };
                items.Add(item);
            }

            Items.ReplaceRange(items);
            // NoItems depends on Items, so its change is raised explicitly after the replacement.
            OnPropertyChanged(nameof(NoItems));
        }

        private async Task OnEnableDisable(StatsSettingsItemViewModel item)
        {
            var setting = (EventStatsDto)item.InnerItem;
            // The flag is flipped on the same DTO the row holds, saved, and then the list is
            // rebuilt from storage.
            setting.IsEnabled = !setting.IsEnabled;

            await Task.Run(() =>
            {
                _eventStatsRepository.AddOrUpdate(setting);
            });
            await InitAsync();
        }
    }
}
