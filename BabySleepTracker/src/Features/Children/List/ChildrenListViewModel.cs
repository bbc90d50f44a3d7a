/*
 * Shows the list of child profiles and lets the user add, edit, select or remove one through a
 * context menu opened by tapping a cell. InitAsync rebuilds the cells from the children repository
 * on first appearance, on a requested refresh, after a selection or deletion, and when a
 * ChildSelectionFromAvatarMessage arrives. The InputTransparent flag keeps command handlers from
 * overlapping. A selection is written to both the repository and ChildrenRepository.Cache, then
 * messages notify other screens and the sleep widget.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;
using BabySleepTracker.Features.Children.ChildEditor;
using BabySleepTracker.Features.Children.List.ViewModels.Items;
using BabySleepTracker.Features.Popups.Models;
using BabySleepTracker.Infrastructure;
using BabySleepTracker.Infrastructure.Data.Repositories.Children;
using BabySleepTracker.Infrastructure.Data.Repositories.Events;
using BabySleepTracker.Infrastructure.Data.Repositories.Sleeps;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Navigation;
using BabySleepTracker.Infrastructure.ViewModels;
using BabySleepTracker.Models.Common;
using BabySleepTracker.Models.Common.EventAggregator.Children;
using BabySleepTracker.Models.Common.EventAggregator.Widget;
using BabySleepTracker.Models.Db.Events;
using BabySleepTracker.Models.Db.Sleeps;
using BabySleepTracker.Models.Dto.Children;
using BabySleepTracker.Resources;

namespace BabySleepTracker.Features.Children.List
{
    public sealed class ChildrenListViewModel : ViewModelBase
    {
        private readonly IChildrenRepository _childrenRepository = DependencyContainer.Current.Resolve<IChildrenRepository>();
        private readonly ISleepRepository _sleepRepository = DependencyContainer.Current.Resolve<ISleepRepository>();
        private readonly IEventRepository _eventRepository = DependencyContainer.Current.Resolve<IEventRepository>();
        private readonly IPlanningSleepRepository _planningSleepRepository = DependencyContainer.Current.Resolve<IPlanningSleepRepository>();

        #region Fields

        private ObservableCollection<ChildCellItem> _items = new ObservableCollection<ChildCellItem>();

        #endregion

        #region Lifecycle

        public override async Task OnAppearingAsync(IDictionary<string, object> navParameters)
        {
            // Data loads on the first appearance or when the navigation parameters carry
            // NeedRefreshDataKey; otherwise the existing cells are kept. IsInitCompleted is set
            // before the await so the first-load branch runs once.
            bool needRefresh = navParameters.ContainsKey(NeedRefreshDataKey);
            if (needRefresh || !IsInitCompleted)
            {
                IsInitCompleted = true;
                
                ShowAnimation();
                await InitAsync();
                HideAnimation();
            }

            // Subscribed on each appearance and removed in OnDisappearing, so the list reacts to
            // avatar selections only while it is shown.
            EventAggregator.Subscribe<ChildSelectionFromAvatarMessage>(this, OnChildChanged);
        }

        public override void OnDisappearing()
        {
            EventAggregator.Unsubscribe<ChildSelectionFromAvatarMessage>(this);
            
            base.OnDisappearing();
        }

        #endregion

        #region Properties

        public ICommand AddChildCommand => CommandHelper.Create(OnAddChild);

        /// <summary>
        /// Expression-bodied, so each read builds a new command; InitAsync reads it once per cell.
        /// </summary>
        private ICommand ShowMenuCommand => CommandHelper.Create<ChildCellItem>(OnShowMenu);

        #endregion

        #region Commands

        private async Task OnAddChild()
        {
            // Returns early while another command holds the flag; the flag is cleared at the end
            // of the method.
            if (InputTransparent)
                return;

            InputTransparent = true;
            
            if (AppFeatures.IsFreeVersion)
            {
                ToastHelper.ShowWarning(LocalizedResources.AppFeature_NotAvailableInFreeVersion);                
            }
            else
                await Shell.Current.GoToAsync($"{nameof(ChildEditorPage)}");
            
            InputTransparent = false;
        }

        private async Task OnShowMenu(ChildCellItem item)
        {
            if (item is null)
                return;
            
            if (InputTransparent)
                return;

            InputTransparent = true;

            ContextMenuPopupConfig config = new ContextMenuPopupConfig(item.Name);
            config.Items.Add(new ContextMenuSelectableItem(LocalizedResources.Edit_Verb, false));
            // Remove is offered only when more than one profile exists, so a deletion always
            // leaves at least one. Select is offered only for an unselected profile.
            if (Items.Count > 1)
                config.Items.Add(new ContextMenuSelectableItem(LocalizedResources.Remove_Verb, true));
            if (!item.IsSelected)
                config.Items.Add(new ContextMenuSelectableItem(LocalizedResources.Select_Verb, false));

            // The popup result is compared with the same localized strings used to build the menu;
            // any other result does nothing.
            string result = await PopupManager.ShowContextMenu(config);
            if (result == LocalizedResources.Select_Verb)
                await OnSelectChild(item);
            else if (result == LocalizedResources.Edit_Verb)
            {
                // The editor receives the result of Clone() instead of the cell's own ChildDto.
                NavigationHelper.Add($"{nameof(ChildEditorPage)}", ChildEditorPage.ChildForEditKey, item.InnerItem.Clone());
                await Shell.Current.GoToAsync($"{nameof(ChildEditorPage)}");
            }
            else if (result == LocalizedResources.Remove_Verb)
                await OnDeleteChild(item);

            InputTransparent = false;
        }

        private async Task OnSelectChild(ChildCellItem item)
        {
            await PopupManager.ClosePopupsAsync();

            ChildDto child = item?.InnerItem;
            if (child is null)
                return;

            await OnSelectProfileImplementation(item);

            // Reloading rebuilds every cell so their IsSelected values, fixed at construction,
            // match the new selection.
            await InitAsync();

            EventAggregator.SendMessage<ChildSelectionFromListMessage>(new ChildSelectionFromListMessage());
            EventAggregator.SendMessage<UpdateSleepWidgetMessage>(new UpdateSleepWidgetMessage());
        }

        private async Task OnDeleteChild(ChildCellItem item)
        {
            await PopupManager.ClosePopupsAsync();

            ChildDto child = item?.InnerItem;
            if (child is null)
                return;

            bool canDeleteProfile = true;
            string childId = child.SyncId;
            // Confirmation is asked only when the child has sleep records; events and planned
            // sleeps are removed without asking.
            bool sleepExists = await Task.Run(() => _sleepRepository.Any(x => x.ChildIdForSync == childId));            
            if (sleepExists)
                canDeleteProfile = await PopupManager.ShowConfirmationAsync(LocalizedResources.Warning, string.Format(LocalizedResources.ChildEditor_RemoveWithSleeps, item.Name));
            
            if (canDeleteProfile)
            {
                await Task.Run(() =>
                {
                    // The profile is removed by DbId, while its sleeps, events and planned sleeps
                    // are matched through ChildIdForSync against the child's SyncId.
                    _childrenRepository.Delete(child.DbId);
                    _sleepRepository.Delete(x => x.ChildIdForSync == childId);
                    _eventRepository.Delete(x => x.ChildIdForSync == childId);
                    _planningSleepRepository.Delete(x => x.ChildIdForSync == childId);
                });
                
                // Deleting the selected profile moves the selection to a neighbour. Example:
                // removing the selected cell at index 2 selects the cell now at index 1; removing
                // index 0 selects the new first cell. Because Remove needs two or more profiles,
                // Items[0] exists after the removal.
                if (item.IsSelected)
                {
                    int index = Items.IndexOf(item);
                    
                    // Cache is cleared before the cell is removed; OnSelectProfileImplementation
                    // fills it again with the new selection.
                    ChildrenRepository.Cache = null;
                    Items.Remove(item);
                    Items.SetFirstAndLast();
                    ChildCellItem newItem = index > 0 ? Items[index - 1] : Items[0];
                    if (newItem is not null)
                        await OnSelectProfileImplementation(newItem);

                    EventAggregator.SendMessage<ChildSelectionFromListMessage>(new ChildSelectionFromListMessage());
                }

                await InitAsync();
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// InitAsync replaces the whole collection through the private setter and SetProperty;
        /// OnDeleteChild is the one place that edits it in place.
        /// </summary>
        public ObservableCollection<ChildCellItem> Items
        {
            get => _items;
            private set => SetProperty(ref _items, value);
        }

        private async Task InitAsync()
        {
            // Reads all profiles on a worker thread, then builds cells that each open the context
            // menu when tapped.
            IReadOnlyList<ChildDto> items = await Task.Run(() => _childrenRepository.All());
            ChildCellItem[] result = items.Select(x => new ChildCellItem(x)
            {
                TapCommand = ShowMenuCommand
            }).ToArray();
            
            result.SetFirstAndLast();
            Items = new ObservableCollection<ChildCellItem>(result);
        }

        private async Task OnSelectProfileImplementation(ChildCellItem item)
        {
            // Cache is cleared first and is set to the chosen child only after SetSelected has
            // written the selection, both inside the same worker task.
            ChildrenRepository.Cache = null;
            await Task.Run(() =>
            {
                _childrenRepository.SetSelected(item.InnerItem.DbId);
                ChildrenRepository.Cache = item.InnerItem;
            });
        }

        private void OnChildChanged()
        {
            // The reload is dispatched to the main thread, where Items is replaced; the returned
            // task is not awaited, so the handler returns at once.
            MainThread.InvokeOnMainThreadAsync(async () => await InitAsync());
        }

        #endregion
    }
}
