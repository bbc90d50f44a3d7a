/*
 * Shows the list of child profiles and runs the context-menu actions on each one: select, edit and
 * remove. InitAsync rebuilds Items from the children repository on first appearance, on a refresh
 * request, after each select or delete, and when a selection comes from the avatar. A selection is
 * written to the repository, the in-memory cache and app settings, then announced through the
 * event aggregator. InputTransparent works as a busy flag so only one tap action runs at a time.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using BabySleepTracker.Areas.Children.Editor;
using BabySleepTracker.Areas.Children.List.ViewModels.Items;
using BabySleepTracker.Areas.Popups.Models;
using BabySleepTracker.Data.Infrastructure.Settings;
using BabySleepTracker.Data.Models.Dto.Children;
using BabySleepTracker.Data.Repositories.Children;
using BabySleepTracker.Data.Repositories.Sleeps;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Navigation;
using BabySleepTracker.Infrastructure.ViewModels;
using BabySleepTracker.Models;
using BabySleepTracker.Models.Messages.Children;
using BabySleepTracker.Models.Messages.Widget;
using BabySleepTracker.Resources;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Essentials;
using Xamarin.Forms;
using Shell = Xamarin.Forms.Shell;

namespace BabySleepTracker.Areas.Children.List
{
    public sealed class ChildrenListViewModel : ViewModelBase
    {
        // ==============================
        // Fields
        // ==============================

        private readonly IChildrenRepository _childrenRepository;
        private readonly ISleepRepository _sleepRepository;

        // ==============================
        // Constructor
        // ==============================

        public ChildrenListViewModel()
        {
            _childrenRepository = DependencyContainer.Current.Resolve<IChildrenRepository>();
            _sleepRepository = DependencyContainer.Current.Resolve<ISleepRepository>();
        }

        // ==============================
        // Properties
        // ==============================

        public ICommand AddChildCommand => CommandHelper.Create(OnAddChild);

        /// <summary>
        /// InitAsync attaches this command to every cell, so tapping any child opens its menu.
        /// </summary>
        private ICommand ShowMenuCommand => CommandHelper.Create<ChildCellItem>(OnShowMenu);

        public ObservableRangeCollection<ChildCellItem> Items { get; } = new ObservableRangeCollection<ChildCellItem>();

        // ==============================
        // Private
        // ==============================

        private async Task OnAddChild()
        {
            // Ignores a second tap while navigation is still running; the flag is cleared once
            // GoToAsync completes.
            if (InputTransparent)
            {
                return;
            }

            InputTransparent = true;

            await Shell.Current.GoToAsync(ChildEditorPage.Route);

            InputTransparent = false;
        }

        private async Task OnShowMenu(ChildCellItem item)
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

            ContextMenuPopupConfig config = new ContextMenuPopupConfig(item.Name);

            config.Items.Add(new ContextMenuSelectableItem(LocalizedResources.Edit_Verb, false));

            // Remove is offered only when more than one child exists, so at least one profile
            // remains. The delete path relies on this when it picks a new selection.
            if (Items.Count > 1)
            {
                config.Items.Add(new ContextMenuSelectableItem(LocalizedResources.Common_Remove, true));
            }

            if (!item.IsSelected)
            {
                config.SecondaryItems.Add(new ContextMenuSelectableItem(LocalizedResources.Select_Verb, false));
            }

            string localizedResult = await PopupManager.ShowContextMenu(config);

            // The popup returns the label of the chosen entry, so the result is matched against
            // the same localized strings used to build the menu. A dismissed menu matches none of
            // them and only releases the busy flag.
            if (localizedResult == LocalizedResources.Select_Verb)
            {
                await OnSelectChild(item);
            }
            else if (localizedResult == LocalizedResources.Edit_Verb)
            {
                // The editor gets a clone, so edits made there do not touch the DTO behind this
                // cell.
                NavigationHelper.Add(ChildEditorPage.Route, ChildEditorPage.ChildForEditKey, item.InnerItem.Clone());
                await Shell.Current.GoToAsync(ChildEditorPage.Route);
            }
            else if (localizedResult == LocalizedResources.Common_Remove)
            {
                await OnDeleteChild(item);
            }

            InputTransparent = false;
        }

        private async Task OnSelectChild(ChildCellItem item)
        {
            await PopupManager.ClosePopupsAsync();

            if (item?.InnerItem == null)
            {
                return;
            }

            await OnSelectProfileImplementation(item);
            // Reloads so every cell picks up its new IsSelected value, since a cell sets its
            // selection flag only when it is built.
            await InitAsync();

            EventAggregator.SendMessage(new ChildSelectionFromListMessage());
            EventAggregator.SendMessage(new UpdateSleepWidgetMessage());
        }

        private async Task OnDeleteChild(ChildCellItem item)
        {
            await PopupManager.ClosePopupsAsync();

            if (item?.InnerItem == null)
            {
                return;
            }

            bool canDeleteProfile = true;
            // Runs the query off the UI thread. The user is asked to confirm only when the child
            // has recorded sleeps; otherwise deletion goes ahead.
            bool hasSleeps = await Task.Run(() => _sleepRepository.Any(x => x.ChildId == item.InnerItem.DbId));

            if (hasSleeps)
            {
                canDeleteProfile = await PopupManager.ShowConfirmationAsync(
                    LocalizedResources.Warning,
                    string.Format(LocalizedResources.ChildEditor_RemoveWithSleeps, item.Name));
            }

            if (canDeleteProfile)
            {
                await Task.Run(() =>
                {
                    ChildDto childToDelete = item.InnerItem.Clone();
                    _childrenRepository.Delete(childToDelete.DbId);
                });

                if (item.IsSelected)
                {
                    InMemoryCache.Child = null;

                    int index = Items.IndexOf(item);
                    Items.Remove(item);

                    UiListHelper.SetFirstAndLast(Items);

                    // Picks the previous neighbour, or the new first item when the removed child
                    // was first. With [A, B, C] and C removed at index 2, B is chosen; with A
                    // removed at index 0, Items[0] is now B. The list cannot be empty here because
                    // Remove needs more than one child.
                    ChildCellItem itemToSelect = index > 0
                        ? Items[index - 1]
                        : Items[0];

                    if (itemToSelect != null)
                    {
                        await OnSelectProfileImplementation(itemToSelect);
                    }

                    EventAggregator.SendMessage(new ChildSelectionFromListMessage());
                }

                // Rebuilds from the repository in both cases, which also drops the removed cell
                // when it was not the selected one.
                await InitAsync();
            }
        }

        private async Task InitAsync()
        {
            IReadOnlyList<ChildDto> models = await Task.Run(() => _childrenRepository.All());
            // Each DTO is wrapped in a new cell, and the whole collection is swapped in a single
            // ReplaceRange call.
            ChildCellItem[] items = models.Select(x => new ChildCellItem(x) { TapCommand = ShowMenuCommand }).ToArray();

            UiListHelper.SetFirstAndLast(items);
            Items.ReplaceRange(items);
        }

        private async Task OnSelectProfileImplementation(ChildCellItem item)
        {
            // Clears the cached child before the background repository update, so nothing reads a
            // stale selection. The cache is set again only after SetSelected returns.
            InMemoryCache.Child = null;

            await Task.Run(() =>
            {
                _childrenRepository.SetSelected(item.InnerItem.DbId);
                InMemoryCache.Child = item.InnerItem;
            });

            AppSettings.SelectedChildId = item.InnerItem.DbId;
        }

        private void OnChildChanged()
        {
            // Not awaited; the reload is dispatched to the main thread because Items is bound to
            // the UI.
            MainThread.InvokeOnMainThreadAsync(() => InitAsync());
        }

        protected override void OnOrientationChanged()
        {
            SupportOrientationHelper.RaiseOrientationChange(Items);
            base.OnOrientationChanged();
        }

        public override async Task OnAppearingAsync(IDictionary<string, object> navParameters)
        {
            // Loads once on first appearance, then only when the navigation parameters ask for a
            // refresh.
            if (navParameters.ContainsKey(ViewModelBase.NeedRefreshDataKey) || !IsInitCompleted)
            {
                IsInitCompleted = true;
                ShowAnimation();

                await InitAsync();

                HideAnimation();
            }

            // Subscribes on each appearance and unsubscribes in OnDisappearing, so avatar
            // selections refresh the list only while the page is visible.
            EventAggregator.Subscribe<ChildSelectionFromAvatarMessage>(this, OnChildChanged);
        }

        public override void OnDisappearing()
        {
            EventAggregator.Unsubscribe<ChildSelectionFromAvatarMessage>(this);
            base.OnDisappearing();
        }
    }
}
