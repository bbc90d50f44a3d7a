/*
 * Backs the tag settings screen by building tag cells sorted by Order from the in-memory tag cache
 * and handling the show-tags switch, editing, deletion and reordering. A tap on a cell opens a
 * context menu. Edit navigates to the editor with a clone of the tag, and Remove deletes it
 * through the tag service and rebuilds the list. Reordering swaps the Order values of two adjacent
 * tags, saves both off the UI thread, moves the cell and clears the cached tags. Refresh flags
 * queued with NavigationHelper tell the sleep list and stats pages to reload.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using BabySleepTracker.Areas.Popups.Models;
using BabySleepTracker.Areas.Settings.Tags.Editor;
using BabySleepTracker.Areas.Settings.ViewModels.Items;
using BabySleepTracker.Data.Infrastructure.Settings;
using BabySleepTracker.Data.Models.Db.Sleeps;
using BabySleepTracker.Data.Models.Dto.Sleep;
using BabySleepTracker.Data.Repositories.Sleeps;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Navigation;
using BabySleepTracker.Infrastructure.Services;
using BabySleepTracker.Infrastructure.ViewModels;
using BabySleepTracker.Models;
using BabySleepTracker.Resources;
using Xamarin.Forms;

namespace BabySleepTracker.Areas.Settings.Tags.List
{
    public sealed class TagsSettingsViewModel : ViewModelBase
    {
        private readonly ISleepTagRepository _sleepTagRepository;
        private readonly ISleepTagService _sleepTagService;

        /// <inheritdoc />
        public override Task OnAppearingAsync(IDictionary<string, object> navParameters)
        {
            // The list is rebuilt on the first appearance or when another page has queued the
            // refresh key; later appearances without that key keep the current items.
            if (navParameters.ContainsKey(NeedRefreshDataKey) || !IsInitCompleted)
            {
                IsInitCompleted = true;
                
                ShowAnimation();
                
                Init();
                
                HideAnimation();
            }
            
            return base.OnAppearingAsync(navParameters);
        }

        /// <inheritdoc />
        public override void OnDisappearing()
        {
            // Leaving this screen always flags the sleep list page for a refresh, whether or not
            // anything changed here.
            NavigationHelper.Add("SleepListPage", NeedRefreshDataKey);
        }

        /// <inheritdoc />
        public TagsSettingsViewModel()
        {
            _sleepTagRepository = DependencyContainer.Current.Resolve<ISleepTagRepository>();
            _sleepTagService = DependencyContainer.Current.Resolve<ISleepTagService>();
        }

        /// <summary>
        /// Each access creates a new command, and Init assigns it to every cell as its TapCommand.
        /// </summary>
        private ICommand ShowTapMenuCommand => CommandHelper.Create<SettingsTagCellItem>(OnShowTapMenu);

        /// <summary>
        /// Command for adding a tag.
        /// </summary>
        public ICommand AddTagCommand => CommandHelper.Create(() =>
        {
            return NavigateTo("TagEditorPage");
        });

        /// <summary>
        /// Command for changing the order of tags.
        /// </summary>
        public ICommand ChangeOrderCommand => CommandHelper.Create<int>(OnChangeNeutralOrder);

        private async Task OnShowTapMenu(SettingsTagCellItem cellItem)
        {
            if (cellItem == null)
            {
                return;
            }

            // InputTransparent works as a busy flag, so a tap while a menu or action is still
            // running is ignored; it is cleared only after the chosen action has finished.
            if (InputTransparent)
            {
                return;
            }

            InputTransparent = true;

            var result = await PopupManager.ShowActionSheetAsync(new ContextMenuPopupConfig(cellItem.Text)
            {
                Items =
                {
                    new ContextMenuSelectableItem(LocalizedResources.Edit_Verb, false),
                    new ContextMenuSelectableItem(LocalizedResources.Common_Remove, true),
                }
            });

            // The chosen item is matched by its localized text, so a result matching neither text
            // leaves everything unchanged.
            if (result == LocalizedResources.Edit_Verb)
            {
                await OnEditTag(cellItem);
            }
            else if (result == LocalizedResources.Common_Remove)
            {
                await OnDeleteTag(cellItem);
            }

            InputTransparent = false;
        }

        private async Task OnChangeNeutralOrder(int index)
        {
            if (InputTransparent)
            {
                return;
            }

            ShowAnimation();

            // Example: with index 2 and orders 2 and 3 at positions 2 and 3, they become 3 and 2,
            // and the cell at position 2 moves down one place. The index must be at most
            // Items.Count - 2 so that Items[index + 1] exists.
            var itemToDecrease = Items[index];
            itemToDecrease.InnerItem.Order += 1;
            
            var itemToIncrease = Items[index + 1];
            itemToIncrease.InnerItem.Order -= 1;
            
            await Task.Run(() =>
            {
                // Both changed tags are saved together in one call, off the UI thread.
                _sleepTagRepository.AddOrUpdate(new[] { itemToDecrease.InnerItem, itemToIncrease.InnerItem });
            });

            // The visible list is reordered only after the save has completed.
            Items.Move(index, index + 1);

            InMemoryCache.Tags = null;
            
            HideAnimation();
        }

        private async Task OnEditTag(SettingsTagCellItem tagCell)
        {
            await PopupManager.ClosePopupsAsync();

            // The editor gets its tag under TagEditorPage.TagKey, queued before navigation so it
            // is waiting when that page appears.
            NavigationHelper.Add("TagEditorPage", TagEditorPage.TagKey, tagCell.InnerItem.Clone());
            await Shell.Current.GoToAsync("TagEditorPage");
        }

        private async Task OnDeleteTag(SettingsTagCellItem tagCell)
        {
            await PopupManager.ClosePopupsAsync();

            // Deletion runs only after the user confirms; otherwise the tag and the list stay as
            // they are.
            var shouldDelete = await PopupManager.ShowConfirmationAsync(LocalizedResources.Warning, LocalizedResources.Common_Confirmation_Delete);
            if (shouldDelete)
            {
                ShowAnimation();
                await Task.Run(() => { _sleepTagService.RemoveTag(tagCell.Id); });

                // Init rebuilds the cells from InMemoryCache.Tags, and then both the sleep list
                // and stats pages are flagged to reload.
                Init();
                
                NavigationHelper.Add("SleepListPage", NeedRefreshDataKey);
                NavigationHelper.Add("SleepStatsPage", NeedRefreshDataKey);
                HideAnimation();
            }
        }

        /// <summary>
        /// Is tags enabled
        /// </summary>
        public bool IsEnabled
        {
            // The value lives only in AppSettings.ShowTags, and the setter raises the change
            // notification itself.
            get => AppSettings.ShowTags;
            set
            {
                AppSettings.ShowTags = value;
                OnPropertyChanged(nameof(IsEnabled));
            }
        }

        private ObservableCollection<SettingsTagCellItem> _items = new ObservableCollection<SettingsTagCellItem>();

        /// <summary>
        /// Tags.
        /// </summary>
        public ObservableCollection<SettingsTagCellItem> Items
        {
            get => _items;
            private set => SetProperty(ref _items, value);
        }

        private void Init()
        {
            // Cells appear in ascending Order, and every cell shares the same tap-menu command.
            var sortedTags = InMemoryCache.Tags.Values.OrderBy(x => x.Order)
                .Select(x => new SettingsTagCellItem(x)
                {
                    TapCommand = ShowTapMenuCommand,
                })
                .ToArray();

            Items = new ObservableCollection<SettingsTagCellItem>(sortedTags);
        }
    }
}
