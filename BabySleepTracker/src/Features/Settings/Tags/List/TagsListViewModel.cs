/*
 * Shows the tag list and manages it: it loads tags from the repository, sorts them by Order into
 * Items, and gives each cell a tap command that opens an edit/remove menu. Dragging saves the new
 * positions, and removing a tag calls the facade, reloads the list and flags other pages to
 * refresh. Adding and editing both go through CommonEditorPage. Its parameters are queued with
 * NavigationHelper before navigation, and SaveImplementationAsync is registered as the callback.
 * The _isAdd field links the two steps: it is set before navigating and read again in the
 * callback.
 */
using BabySleepTracker.Features.Popups.Cell;
using BabySleepTracker.Features.Popups.Models;
using BabySleepTracker.Features.Settings.SettingsCommonEditor;
using BabySleepTracker.Infrastructure;
using BabySleepTracker.Infrastructure.Data.Repositories.Sleeps;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Navigation;
using BabySleepTracker.Infrastructure.Preferences;
using BabySleepTracker.Infrastructure.Services;
using BabySleepTracker.Infrastructure.ViewModels;
using BabySleepTracker.Models.Common;
using BabySleepTracker.Models.Dto.Sleep;
using BabySleepTracker.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Forms;

namespace BabySleepTracker.Features.Settings.Tags.List
{
    public sealed class TagsListViewModel : ViewModelBase
    {
        /// <summary>
        /// Set by OnAddTag or the Edit branch before the editor opens. SaveImplementationAsync
        /// reads it later to decide whether a new Order must be assigned.
        /// </summary>
        private bool _isAdd;
        private readonly ITagRepository _tagRepository;
        private readonly ITagsFacade _tagsFacade;

        public TagsListViewModel()
        {
            _tagRepository = DependencyContainer.Current.Resolve<ITagRepository>();
            _tagsFacade = DependencyContainer.Current.Resolve<ITagsFacade>();
        }

        public override async Task OnAppearingAsync(IDictionary<string, object> navParameters)
        {
            // Loads on the first appearance, or again when a refresh key was queued for this page.
            // IsInitCompleted is set before the await, so appearing again during a load does not
            // start a second load unless a refresh is requested.
            if (navParameters.ContainsKey(NeedRefreshDataKey) == true || IsInitCompleted == false)
            {
                IsInitCompleted = true;

                ShowAnimation();

                await InitAsync();

                HideAnimation();
            }
        }

        public override void OnDisappearing()
        {
            // Marks the sleep list for refresh every time this page is left, whether or not any
            // tag changed.
            NavigationHelper.Add("SleepListPage", NeedRefreshDataKey);
        }

        public ObservableRangeCollection<SelectableCellWithColorItem> Items { get; } = new ObservableRangeCollection<SelectableCellWithColorItem>();

        public ICommand AddTagCommand => CommandHelper.Create(OnAddTag);

        /// <summary>
        /// Not bound by the view. InitAsync gives it to each cell as its TapCommand.
        /// </summary>
        private ICommand ShowTapMenuCommand => CommandHelper.Create<SelectableCellWithColorItem>(OnShowTapMenu);

        public ICommand CompleteDragDropCommand => CommandHelper.Create(OnChangeNeutralOrder);

        private async Task OnAddTag()
        {
            if (InputTransparent == true)
                return;

            InputTransparent = true;

            _isAdd = true;
            await GoToEditorImplementationAsync(null);

            InputTransparent = false;
        }

        private async Task OnShowTapMenu(SelectableCellWithColorItem cellItem)
        {
            if (cellItem == null)
                return;

            if (InputTransparent == true)
                return;

            InputTransparent = true;

            // The menu result is matched by its localized text below, so these captions also
            // identify which action was chosen.
            ContextMenuPopupConfig config = new ContextMenuPopupConfig(cellItem.Text)
            {
                Items =
                {
                    new ContextMenuSelectableItem(LocalizedResources.Edit_Verb, false),
                    new ContextMenuSelectableItem(LocalizedResources.Remove_Verb, true),
                }
            };

            string selectedString = await PopupManager.ShowContextMenu(config);

            if (selectedString == LocalizedResources.Edit_Verb)
            {
                _isAdd = false;

                // Rebuilds a DTO from the cell's fields, so the editor gets the tag's current
                // Order and colors along with its ids.
                SleepTagDto tag = new SleepTagDto()
                {
                    DbId = cellItem.Id,
                    SyncId = cellItem.SyncId,
                    Text = cellItem.Text,
                    Order = cellItem.Order,
                    ColorLight = cellItem.ColorLight,
                    ColorDark = cellItem.ColorDark,
                };

                await GoToEditorImplementationAsync(tag);
            }
            else if (selectedString == LocalizedResources.Remove_Verb)
            {
                // InputTransparent stays true during the delete flow and is cleared only after
                // OnDeleteTag returns.
                await OnDeleteTag(cellItem);
            }

            InputTransparent = false;
        }

        /// <summary>
        /// Only checks InputTransparent and never sets it; the loading animation covers the save
        /// instead.
        /// </summary>
        private async Task OnChangeNeutralOrder()
        {
            if (InputTransparent == true)
                return;

            ShowAnimation();

            // Items is already in its dragged order, so each Order becomes its index. For example,
            // dragging the third of three tags to the top gives it 0 and shifts the other two to 1
            // and 2.
            for (int i = 0; i < Items.Count; i++)
            {
                Items[i].Order = i;
            }

            // Select is deferred, so the DTOs are created only when AddOrUpdate enumerates the
            // sequence, which happens inside Task.Run.
            IEnumerable<SleepTagDto> itemsToUpdate = Items.Select(x => new SleepTagDto()
            {
                DbId = x.Id,
                SyncId = x.SyncId,
                Text = x.Text,
                Order = x.Order,
                ColorLight = x.ColorLight,
                ColorDark = x.ColorDark,
            });

            await Task.Run(() =>
            {
                _tagRepository.AddOrUpdate(itemsToUpdate, true);
            });

            HideAnimation();
        }

        private async Task OnDeleteTag(SelectableCellWithColorItem cellItem)
        {
            // Closes the context menu before the confirmation dialog is shown.
            await PopupManager.ClosePopupsAsync();

            bool result = await PopupManager.ShowConfirmationAsync(LocalizedResources.Warning, LocalizedResources.Delete_Confirmation);

            if (result == true)
            {
                ShowAnimation();

                await Task.Run(() =>
                {
                    _tagsFacade.RemoveTag(cellItem.SyncId);
                });

                // Reloads the list from the repository, because removal goes through the facade
                // and not through Items.
                await InitAsync();

                NavigationHelper.Add("SleepListPage", NeedRefreshDataKey);
                // The stats page is flagged as well as the sleep list, so both reload after a tag
                // is removed.
                NavigationHelper.Add("SleepStatsPage", NeedRefreshDataKey);

                HideAnimation();
            }
        }

        public bool IsEnabled
        {
            get { return AppPreferences.ShowTags; }
            set
            {
                AppPreferences.ShowTags = value;
                OnPropertyChanged(nameof(IsEnabled));
            }
        }

        /// <summary>
        /// Computed from Items, so InitAsync raises its change notice after replacing the items.
        /// </summary>
        public bool NoItems => Items.Any() == false;

        private async Task InitAsync()
        {
            // Only All() runs on the background thread. OrderBy is deferred, so the sort actually
            // happens when the foreach below enumerates it.
            IOrderedEnumerable<SleepTagDto> tagsDb = await Task.Run(() =>
            {
                return _tagRepository.All().OrderBy(x => x.Order);
            });

            List<SelectableCellWithColorItem> result = new List<SelectableCellWithColorItem>();

            foreach (SleepTagDto selectableDtoDb in tagsDb)
            {
                SelectableCellWithColorDto selectableItem = new SelectableCellWithColorDto(selectableDtoDb);

                result.Add(new SelectableCellWithColorItem(selectableItem)
                {
                    TapCommand = ShowTapMenuCommand,
                });
            }

            // ReplaceRange swaps the whole contents in one operation instead of adding cells one
            // at a time.
            Items.ReplaceRange(result);
            OnPropertyChanged(nameof(NoItems));
        }

        private async Task GoToEditorImplementationAsync(SleepTagDto dto)
        {
            // A null DTO means a new tag, so the editor receives an empty SleepTagDto.
            if (dto == null)
            {
                dto = new SleepTagDto();
            }

            string title = LocalizedResources.Tag;
            NavigationHelper.Add("CommonEditorPage", "PageTitleKey", title);

            // Every stored tag is converted and passed to the editor under ItemsKey, built into an
            // array on the background thread.
            var items = await Task.Run(() =>
            {
                IEnumerable<CommonEditorDto> list = _tagRepository.All().Select(x =>
                {
                    CommonEditorDto commonEditorDto = new CommonEditorDto(x);
                    return commonEditorDto;
                });

                return list.ToArray();
            });

            NavigationHelper.Add("CommonEditorPage", "ItemsKey", items);

            // The editor receives SaveImplementationAsync as its callback. Because that method
            // reads _isAdd, callers must set _isAdd before calling this method.
            NavigationHelper.Add("CommonEditorPage", "CallbackKey", (Func<CommonEditorDto, Task>)SaveImplementationAsync);

            CommonEditorDto dtoConverted = new CommonEditorDto(dto);
            NavigationHelper.Add("CommonEditorPage", "InnerItemKey", dtoConverted);

            // All parameters are queued before navigating, so they are in place when the editor
            // page appears.
            await Shell.Current.GoToAsync("CommonEditorPage");
        }

        private async Task SaveImplementationAsync(CommonEditorDto dto)
        {
            // A new tag goes after the last one. With no tags, GetMaxOrder gives null, so Order is
            // -1 + 1 = 0. With a maximum of 4, Order is 5. An edited tag keeps its existing Order.
            if (_isAdd == true)
            {
                int? maxOrder = await Task.Run(() => { return _tagRepository.GetMaxOrder(); });
                dto.Order = maxOrder.GetValueOrDefault(-1) + 1;
            }

            await Task.Run(() =>
            {
                _tagRepository.AddOrUpdate(dto.ToTagDto(), true);
            });

            // Reloads the list so the added or edited tag appears in its sorted position.
            await InitAsync();
        }
    }
}
