/*
 * Settings list of event categories, loaded from the category repository into Items and shown as
 * tappable rows. Tapping a row opens a context menu to edit or remove it. Adding and editing both
 * go through CommonEditorPage: the editor's parameters and a save callback are queued, and _isAdd
 * carries the choice of add or edit across navigation until the callback runs. A drag-and-drop
 * reorder renumbers every row and saves them all. Each change then reloads Items, and saves also
 * queue a refresh for EventListPage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using BabySleepTracker.Features.Popups.Cell;
using BabySleepTracker.Features.Popups.Models;
using BabySleepTracker.Features.Settings.SettingsCommonEditor;
using BabySleepTracker.Infrastructure;
using BabySleepTracker.Infrastructure.Data.Repositories.Events;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Navigation;
using BabySleepTracker.Infrastructure.Services;
using BabySleepTracker.Infrastructure.ViewModels;
using BabySleepTracker.Models.Common;
using BabySleepTracker.Models.Db.Events;
using BabySleepTracker.Models.Dto.Events;
using BabySleepTracker.Resources;
using Xamarin.CommunityToolkit.ObjectModel;

namespace BabySleepTracker.Features.Settings.SettingsEventsCategories
{
    public sealed class SettingsEventsCategoriesViewModel : ViewModelBase
    {
        /// <summary>
        /// Set by OnAddCategory or by the Edit menu branch before the editor opens, and read later
        /// in SaveImplementationAsync to decide whether a new Order must be assigned.
        /// </summary>
        bool _isAdd;

        readonly IEventCategoryRepository _eventCategoryRepository;
        readonly IEventCategoryService _eventCategoryService;
        readonly IEventRepository _eventRepository;

        public override async Task OnAppearingAsync(IDictionary<string, object> navParameters)
        {
            // Loads on the first appearance, or again when NeedRefreshDataKey was queued for this
            // page; otherwise the existing Items are kept.
            if (navParameters.ContainsKey(NeedRefreshDataKey) || !IsInitCompleted)
            {
                IsInitCompleted = true;
                ShowAnimation();

                await InitAsync();

                HideAnimation();
            }
        }

        public ObservableRangeCollection<SelectableCellWithColorItem> Items { get; } = new ObservableRangeCollection<SelectableCellWithColorItem>();

        public SettingsEventsCategoriesViewModel()
        {
            _eventCategoryRepository = DependencyContainer.Current.Resolve<IEventCategoryRepository>();
            _eventCategoryService = DependencyContainer.Current.Resolve<IEventCategoryService>();
            _eventRepository = DependencyContainer.Current.Resolve<IEventRepository>();
        }

        public ICommand AddCategoryCommand => CommandHelper.Create(OnAddCategory);
        /// <summary>
        /// Not public, because it is only handed to each row as its TapCommand in InitAsync.
        /// </summary>
        ICommand ShowCategoryMenuCommand => CommandHelper.Create<SelectableCellWithColorItem>(OnShowCategoryMenu);
        public ICommand CompleteDragDropCommand => CommandHelper.Create(OnChangeCategoryOrder);

        async Task OnAddCategory()
        {
            if (InputTransparent)
            {
                return;
            }

            InputTransparent = true;

            _isAdd = true;
            await OnGoToEditorAsync(null);

            InputTransparent = false;
        }

        async Task OnShowCategoryMenu(SelectableCellWithColorItem cellItem)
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

            #region Config

            var config = new ContextMenuPopupConfig(cellItem.Text);
            config.Items.Add(new ContextMenuSelectableItem(LocalizedResources.Edit_Verb));
            // Remove is offered only while more than one category exists, so this menu can never
            // remove the last one.
            if (Items.Count > 1)
            {
                config.Items.Add(new ContextMenuSelectableItem(LocalizedResources.Remove_Verb, isDestruction: true));
            }
            
            #endregion

            // The chosen entry is matched by its localized text; any other result matches neither
            // branch and only clears InputTransparent.
            string result = await PopupManager.ShowContextMenu(config);

            if (result == LocalizedResources.Edit_Verb)
            {
                _isAdd = false;
                // The row's values are copied into a DTO so the editor starts from the current
                // category, including its Order and sync id.
                var previousDto = new EventCategoryDto
                {
                    DbId = cellItem.Id,
                    SyncId = cellItem.SyncId,
                    Text = cellItem.Text,
                    Order = cellItem.Order,
                    ColorLight = cellItem.ColorLight,
                    ColorDark = cellItem.ColorDark
                };
                await OnGoToEditorAsync(previousDto);
            }
            else if (result == LocalizedResources.Remove_Verb)
            {
                await OnDeleteCategoryAsync(cellItem);
            }

            InputTransparent = false;
        }

        async Task OnChangeCategoryOrder()
        {
            if (InputTransparent)
            {
                return;
            }

            ShowAnimation();

            // Order is rewritten from each row's position after the drag: rows now shown as A, C,
            // B get Order 0, 1 and 2.
            for (int i = 0; i < Items.Count; i++)
            {
                Items[i].Order = i;
            }

            // Every category is saved, not only the moved ones; Select is deferred, so the rows
            // are read only when the sequence is enumerated.
            var itemsToUpdate = Items.Select(x => new EventCategoryDto
            {
                DbId = x.Id,
                SyncId = x.SyncId,
                Text = x.Text,
                Order = x.Order,
                ColorLight = x.ColorLight,
                ColorDark = x.ColorDark
            });

            await Task.Run(() =>
            {
                _eventCategoryRepository.AddOrUpdate(itemsToUpdate);
            });

            // Reloads from the repository so the rows show what was stored.
            await InitAsync();

            HideAnimation();
        }

        public bool NoItems => !Items.Any();

        async Task InitAsync()
        {
            // The repository is read on a worker thread, and rows keep the order GetOrdered
            // returns.
            var items = await Task.Run(() => _eventCategoryRepository.GetOrdered());

            var result = new List<SelectableCellWithColorItem>();

            foreach (var x in items)
            {
                #region Config

                var dto = new SelectableCellWithColorDto(x);

                #endregion

                result.Add(new SelectableCellWithColorItem(dto)
                {
                    TapCommand = ShowCategoryMenuCommand
                });
            }

            // ReplaceRange swaps the whole list at once; NoItems is computed, so its change has to
            // be raised by hand.
            Items.ReplaceRange(result);
            OnPropertyChanged(nameof(NoItems));
        }

        async Task OnGoToEditorAsync(EventCategoryDto dto)
        {
            // A null DTO means adding, so the editor receives an empty category.
            if (dto == null)
            {
                dto = new EventCategoryDto();
            }

            // The editor's title, all existing categories, the save callback and the item being
            // edited are queued for CommonEditorPage before navigating there.
            NavigationHelper.Add(nameof(CommonEditorPage), "PageTitleKey", LocalizedResources.Event_Category);
            var items = await Task.Run(() =>
            {
                return _eventCategoryRepository.All()
                    .Select(x => new CommonEditorDto(x))
                    .ToArray();
            });
            NavigationHelper.Add(nameof(CommonEditorPage), "ItemsKey", items);
            // The editor passes its result back through SaveImplementationAsync.
            NavigationHelper.Add(nameof(CommonEditorPage), "CallbackKey", new Func<CommonEditorDto, Task>(SaveImplementationAsync));
            NavigationHelper.Add(nameof(CommonEditorPage), "InnerItemKey", new CommonEditorDto(dto));
            await Xamarin.Forms.Shell.Current.GoToAsync(nameof(CommonEditorPage));
        }

        async Task SaveImplementationAsync(CommonEditorDto dto)
        {
            if (_isAdd)
            {
                // A new category goes after the current last one: a max Order of 4 gives 5, and
                // with no categories GetMaxOrder yields null, so -1 + 1 gives 0. When editing, the
                // Order copied from the row is kept.
                int order = await Task.Run(() =>
                {
                    return _eventCategoryRepository.GetMaxOrder() ?? -1; // -1 to start from 0
                });
                dto.Order = order + 1;
            }

            var categoryDto = dto.ToCategoryDto();

            await Task.Run(() =>
            {
                // CreateEventCategory is called for both adds and edits.
                _eventCategoryService.CreateEventCategory(categoryDto);
            });

            // The event list and this page are both queued for a refresh. The page reloads here as
            // well, so its next appearance loads again because the key is present.
            NavigationHelper.Add("EventListPage", NeedRefreshDataKey);
            NavigationHelper.Add(nameof(SettingsEventsCategoriesPage), NeedRefreshDataKey);

            await InitAsync();
        }

        async Task OnDeleteCategoryAsync(SelectableCellWithColorItem item)
        {
            var eventsWithCategory = await Task.Run(() =>
            {
                // Events refer to their category by SyncId, so this checks whether any event still
                // uses the category being removed.
                return _eventRepository.Any(x => x.CategoryIdForSync == item.SyncId);
            });
            
            bool shouldRemove;
            // Confirmation is asked only when the category is in use; an unused category is
            // removed at once.
            if (eventsWithCategory)
            {
                shouldRemove = await PopupManager.ShowConfirmationAsync(LocalizedResources.Warning, LocalizedResources.EventSettings_RemoveCategory_Confirmation);
            }
            else
            {
                shouldRemove = true;
            }

            if (shouldRemove)
            {
                await Task.Run(() =>
                {
                    _eventCategoryService.RemoveEventCategory(item.SyncId);
                });

                // Items is reloaded only after a removal; a declined confirmation leaves the list
                // untouched.
                await InitAsync();
            }
        }
    }
}
