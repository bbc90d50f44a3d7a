/*
 * Backs a settings screen that shows sleep tags in three bound lists, one each for positive,
 * neutral and negative tags, all built from InMemoryCache.Tags by Init. Tags are added, edited and
 * removed through popups. A save goes through the repository and a removal through the service,
 * each on a background task, after which Init rebuilds the lists and the sleep list page is
 * flagged to refresh. Reordering swaps the Order of two neighbouring tags, saves both and then
 * moves them in the list. InputTransparent is checked first by the tap menu, add and reorder
 * handlers, so those commands are ignored while it is set.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using BabySleepTracker.Areas.Popups;
using BabySleepTracker.Areas.Popups.Models;
using BabySleepTracker.Areas.Settings.ViewModels.Items;
using BabySleepTracker.Data.Infrastructure.Settings;
using BabySleepTracker.Data.Models.Db.Sleeps;
using BabySleepTracker.Data.Models.Dto.Sleep;
using BabySleepTracker.Data.Repositories.Sleeps;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Services;
using BabySleepTracker.Resources;
using Xamarin.Core.Extensions;
using Xamarin.Core.Models;
using XamarinForms.Core.Helpers;
using XamarinForms.Core.Infrastructure.Navigation;
using XamarinForms.Core.ViewModels;

namespace BabySleepTracker.Areas.Settings.ViewModels
{
    public sealed class TagsSettingsViewModel : ViewModelBase
    {
        private readonly ISleepTagRepository _sleepTagRepository;
        private readonly ISleepTagService _sleepTagService;

        public override Task OnAppearingAsync(IDictionary<string, object> navParameters)
        {
            // Init runs on the first appearance, or when another page has queued
            // NeedRefreshDataKey for this one. IsInitCompleted is set before Init, so it stays
            // true even if Init throws.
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
            // The sleep list page is flagged on every exit, whether or not anything changed here.
            NavigationHelper.Add("SleepListPage", NeedRefreshDataKey);
        }

        private ObservableCollection<SettingsTagCellItem> _positiveItems = new ObservableCollection<SettingsTagCellItem>();
        private ObservableCollection<SettingsTagCellItem> _neutralItems = new ObservableCollection<SettingsTagCellItem>();
        private ObservableCollection<SettingsTagCellItem> _negativeItems = new ObservableCollection<SettingsTagCellItem>();

        public TagsSettingsViewModel()
        {
            _sleepTagRepository = DependencyContainer.Current.Resolve<ISleepTagRepository>();
            _sleepTagService = DependencyContainer.Current.Resolve<ISleepTagService>();
        }

        /// <summary>
        /// Each read builds a new command, and Init gives one to every cell it creates.
        /// </summary>
        private ICommand ShowTapMenuCommand => CommandHelper.Create<SettingsTagCellItem>(OnShowTapMenu);

        public ICommand AddTagCommand => CommandHelper.Create(OnAddTag);

        public ICommand ChangePositiveOrderCommand => CommandHelper.Create<int>(OnChangePositiveOrder);

        public ICommand ChangeNegativeOrderCommand => CommandHelper.Create<int>(OnChangeNegativeOrder);

        public ICommand ChangeNeutralOrderCommand => CommandHelper.Create<int>(OnChangeNeutralOrder);

        private async Task OnShowTapMenu(SettingsTagCellItem cellItem)
        {
            if (cellItem == null)
            {
                return;
            }

            if (InputTransparent)
            {
                return;
            }

            ShowAnimation();

            // The popup result is matched against the localized labels. Any other result, such as
            // a dismissed menu, does nothing, and HideAnimation still runs.
            string result = await PopupManager.ShowContextMenu(new ContextMenuPopupConfig(cellItem.Text)
            {
                Items =
                {
                    new ContextMenuSelectableItem(LocalizedResources.Edit_Verb, false),
                    new ContextMenuSelectableItem(LocalizedResources.Common_Remove, true)
                }
            });

            if (result == LocalizedResources.Edit_Verb)
            {
                await OnEditTag(cellItem);
            }
            else if (result == LocalizedResources.Common_Remove)
            {
                await OnDeleteTag(cellItem);
            }

            HideAnimation();
        }

        private async Task OnAddTag()
        {
            if (InputTransparent)
            {
                return;
            }

            // This handler blocks further input by setting InputTransparent itself, and clears it
            // at the end on every path that gets past the guard.
            InputTransparent = true;

            var modalResult = await PopupManager.ShowPopupAsync<SleepTagDto>(new TagEditorPopup(new SleepTagDto()));
            
            if (modalResult.IsConfirmed)
            {
                // A new tag has no id yet, so an exact match of its Header against any cell text
                // in the three lists rejects it. On iOS a 500 ms delay comes before the error
                // popup.
                if (PositiveItems.Any(x => x.Text == modalResult.Result.Header)
                    || NegativeItems.Any(x => x.Text == modalResult.Result.Header)
                    || NeutralItems.Any(x => x.Text == modalResult.Result.Header))
                {
                    if (DeviceHelper.IsIos)
                    {
                        await Task.Delay(500);
                    }
                    await PopupManager.ShowErrorAsync(LocalizedResources.NewTagError);
                }
                else
                {
                    await SaveTagAsync(modalResult.Result);
                }
            }

            InputTransparent = false;
        }

        private async Task OnChangePositiveOrder(int index)
        {
            if (InputTransparent)
            {
                return;
            }

            ShowAnimation();
            await ChangeOrderImplementation(PositiveItems, index);
            HideAnimation();
        }

        private async Task OnChangeNegativeOrder(int index)
        {
            if (InputTransparent)
            {
                return;
            }

            ShowAnimation();
            await ChangeOrderImplementation(NegativeItems, index);
            HideAnimation();
        }

        private async Task OnChangeNeutralOrder(int index)
        {
            if (InputTransparent)
            {
                return;
            }

            ShowAnimation();
            await ChangeOrderImplementation(NeutralItems, index);
            HideAnimation();
        }

        private async Task OnEditTag(SettingsTagCellItem tagCell)
        {
            // The context menu is closed before the editor opens.
            await PopupManager.ClosePopupsAsync();

            // The editor works on a clone, so a cancelled edit leaves the shown cell's item
            // unchanged.
            var modalResult = await PopupManager.ShowPopupAsync<SleepTagDto>(new TagEditorPopup(tagCell.InnerItem.Clone()));

            if (modalResult.IsConfirmed)
            {
                // The tag's own id is excluded, so it may keep its name. Renaming tag 5 to a
                // header that tag 7 already uses is rejected, but saving tag 5 under its current
                // header passes.
                if ((PositiveItems.Concat(NegativeItems).Concat(NeutralItems))
                    .Any(x => x.Id != modalResult.Result.DbId && x.Text == modalResult.Result.Header))
                {
                    if (DeviceHelper.IsIos)
                    {
                        await Task.Delay(500);
                    }
                    await PopupManager.ShowErrorAsync(LocalizedResources.NewTagError);
                }
                else
                {
                    await SaveTagAsync(modalResult.Result);
                }
            }
        }

        private async Task OnDeleteTag(SettingsTagCellItem tagCell)
        {
            await PopupManager.ClosePopupsAsync();

            if (await PopupManager.ShowConfirmationAsync(LocalizedResources.Warning, LocalizedResources.Common_Confirmation_Delete))
            {
                // After the removal, Init rebuilds the lists, and both the list and stats pages
                // are flagged to refresh on their next appearance.
                await Task.Run(() => { _sleepTagService.RemoveTag(tagCell.Id); });
                
                Init();
                NavigationHelper.Add("SleepListPage", NeedRefreshDataKey);
                NavigationHelper.Add("SleepStatsPage", NeedRefreshDataKey);
            }
        }

        /// <summary>
        /// Reads and writes AppSettings.ShowTags directly, with no backing field here.
        /// </summary>
        public bool IsEnabled
        {
            get => AppSettings.ShowTags;
            set
            {
                AppSettings.ShowTags = value;

                OnPropertyChanged(nameof(IsEnabled));
            }
        }

        public ObservableCollection<SettingsTagCellItem> PositiveItems
        {
            get => _positiveItems;
            // The setters are private. Init replaces whole collections, and SetProperty raises the
            // change so the bound lists pick up the new instance.
            private set => SetProperty(ref _positiveItems, value);
        }

        public ObservableCollection<SettingsTagCellItem> NeutralItems
        {
            get => _neutralItems;
            private set => SetProperty(ref _neutralItems, value);
        }

        public ObservableCollection<SettingsTagCellItem> NegativeItems
        {
            get => _negativeItems;
            private set => SetProperty(ref _negativeItems, value);
        }

        private async Task SaveTagAsync(SleepTagDto tag)
        {
            await Task.Run(() => { _sleepTagRepository.AddOrUpdate(tag); });
            
            // The cache is cleared before Init, which reads InMemoryCache.Tags again to build the
            // lists with the saved tag.
            InMemoryCache.Tags = null;
            Init();
            NavigationHelper.Add("SleepListPage", NeedRefreshDataKey);
        }

        private void Init()
        {
            // Each list keeps only one type, so within a list the order comes from ThenBy on
            // Order.
            SettingsTagCellItem[] cells = InMemoryCache.Tags.Values.OrderBy(x => x.Type).ThenBy(x => x.Order)
                .Select(x => new SettingsTagCellItem(x) { TapCommand = ShowTapMenuCommand })
                .ToArray();

            // Every tag lands in exactly one list by its Type. A tag whose Type is none of the
            // three is shown in no list.
            NeutralItems = new ObservableCollection<SettingsTagCellItem>(cells.Where(x => x.Type == SleepTagTypeEnum.Neutral));
            PositiveItems = new ObservableCollection<SettingsTagCellItem>(cells.Where(x => x.Type == SleepTagTypeEnum.Positive));
            NegativeItems = new ObservableCollection<SettingsTagCellItem>(cells.Where(x => x.Type == SleepTagTypeEnum.Negative));
        }

        private async Task ChangeOrderImplementation(ObservableCollection<SettingsTagCellItem> tagCollection, int index)
        {
            // The caller must pass an index below Count - 1, since the next item is read too. When
            // the two Orders are consecutive, for example 4 and 5 at index 2, they become 5 and 4,
            // which swaps the tags.
            SettingsTagCellItem itemToDecrease = tagCollection[index];
            itemToDecrease.InnerItem.Order++;

            SettingsTagCellItem itemToIncrease = tagCollection[index + 1];
            itemToIncrease.InnerItem.Order--;

            // Both changed tags are saved in a single AddOrUpdate call.
            await Task.Run(() => {
                _sleepTagRepository.AddOrUpdate(new[] { itemToDecrease.InnerItem, itemToIncrease.InnerItem });
            });
            
            // The on-screen move happens only after the save returns. The collection is moved in
            // place rather than rebuilt, so Init is not called.
            tagCollection.Move(index, index + 1);

            // The cache is cleared so the next read of InMemoryCache.Tags reflects the new Orders.
            InMemoryCache.Tags = null;
        }
    }
}
