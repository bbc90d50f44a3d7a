/*
 * Backs a settings screen that lists sleep places from the place repository, sorted by Order, in
 * Items. Its commands let the user pick the default place, add or edit a place through the shared
 * common editor page, remove a place through the facade, and save the order after a drag-drop. The
 * default place is stored in preferences as "empty", "last" or a place SyncId. The menu, add and
 * default-place handlers use InputTransparent as a busy flag: they return early while it is set
 * and clear it when done. The editor receives its data through NavigationHelper keys and calls
 * back SaveImplementationAsync, which reads _isAdd.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using BabySleepTracker.Features.Popups.Cell;
using BabySleepTracker.Features.Popups.Common;
using BabySleepTracker.Features.Popups.Models;
using BabySleepTracker.Features.Settings.SettingsCommonEditor;
using BabySleepTracker.Infrastructure;
using BabySleepTracker.Infrastructure.Controls.Popups;
using BabySleepTracker.Infrastructure.Data.Repositories.Sleeps;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Interfaces;
using BabySleepTracker.Infrastructure.Navigation;
using BabySleepTracker.Infrastructure.Preferences;
using BabySleepTracker.Infrastructure.Services;
using BabySleepTracker.Infrastructure.ViewModels;
using BabySleepTracker.Models.Common;
using BabySleepTracker.Models.Dto.Sleep;
using BabySleepTracker.Resources;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Forms;

namespace BabySleepTracker.Features.Settings.SettingsPlaces.List
{
    public sealed class SettingsPlacesViewModel : ViewModelBase
    {
        /// <summary>
        /// Set just before opening the editor and read later in SaveImplementationAsync, which
        /// gives a new place an order after all existing ones.
        /// </summary>
        private bool _isAdd;
        private readonly IPlaceRepository _placeRepository;
        private readonly ISleepPlaceFacade _sleepPlaceFacade;

        public override async Task OnAppearingAsync(IDictionary<string, object> navParameters)
        {
            // Loads on the first appearance, or when another page has queued NeedRefreshDataKey
            // for this one; IsInitCompleted is set before the await, so the next appearance skips
            // the load unless refresh is requested.
            if (navParameters.ContainsKey(NeedRefreshDataKey)
             || !IsInitCompleted)
            {
                IsInitCompleted = true;
                ShowAnimation();
                await InitAsync();
                HideAnimation();
            }
        }

        public override void OnDisappearing()
        {
            // Queued on every disappearance, whether or not anything changed, so the sleep list
            // page gets the refresh key on its next appearance.
            NavigationHelper.Add("SleepListPage", NeedRefreshDataKey);
        }

        public ObservableRangeCollection<SelectableCellWithColorItem> Items { get; } = new ObservableRangeCollection<SelectableCellWithColorItem>();

        public SettingsPlacesViewModel()
        {
            _placeRepository = DependencyContainer.Current.Resolve<IPlaceRepository>();
            _sleepPlaceFacade = DependencyContainer.Current.Resolve<ISleepPlaceFacade>();
        }

        public ICommand SelectDefaultPlaceCommand
        {
            // Each getter call builds a new command through CommandHelper; the private menu
            // command is attached to every cell as its TapCommand in InitAsync.
            get { return CommandHelper.Create(OnSelectDefaultPlace); }
        }

        public ICommand AddSleepPlaceCommand
        {
            get { return CommandHelper.Create(OnAddSleepPlace); }
        }

        private ICommand ShowPlaceMenuCommand
        {
            get { return CommandHelper.Create<SelectableCellWithColorItem>(OnShowPlaceMenu); }
        }

        public ICommand CompleteDragDropCommand
        {
            get { return CommandHelper.Create(OnChangeOrder); }
        }

        private async Task OnSelectDefaultPlace()
        {
            if (InputTransparent)
            {
                return;
            }

            InputTransparent = true;

            // The options are the two fixed choices, then every place in Order; an item is
            // preselected when its id equals the stored preference, and if the preference matches
            // none, nothing is preselected.
            SingleSelectionPopupConfig config = new SingleSelectionPopupConfig(LocalizedResources.Places_DefaultPlace);
            config.Items.Add(new SelectableItem<string>("empty", LocalizedResources.Places_DefaultPlace_Option1)
                {
                    IsSelected = SleepPlacesPreferences.DefaultSleepPlaceNew == "empty"
                });
            config.Items.Add(new SelectableItem<string>("last", LocalizedResources.Places_DefaultPlace_Option2)
            {
                IsSelected = SleepPlacesPreferences.DefaultSleepPlaceNew == "last"
            });

            var places = (await Task.Run(() => _placeRepository.All())).OrderBy(x => x.Order);
            foreach (SleepPlaceDto place in places)
            {
                config.Items.Add(new SelectableItem<string>(place.SyncId, place.Text)
                    {
                        IsSelected = SleepPlacesPreferences.DefaultSleepPlaceNew == place.SyncId
                    });
            }

            PopupResult<ISelectable> result = await PopupManager.ShowPopupAsync(new SingleSelectionPopup(config));
            if (result.IsConfirmed)
            {
                // Every item was built as SelectableItem<string>, so the cast gets its id
                // ("empty", "last" or a SyncId); the label property is raised so the screen reads
                // it again.
                SleepPlacesPreferences.DefaultSleepPlaceNew = ((ISelectable<string>)result.Result).Id;
                OnPropertyChanged(nameof(SelectedDefaultPlace));
            }

            // Reached on cancel as well as on confirm, so the screen always accepts input again
            // once the popup closes.
            InputTransparent = false;
        }

        private async Task OnAddSleepPlace()
        {
            if (InputTransparent)
            {
                return;
            }

            InputTransparent = true;

            _isAdd = true;
            // A null place makes the editor start from a blank SleepPlaceDto; the flag clears once
            // navigation completes, not when the editor closes.
            await GoToEditorImplementationAsync(null);

            InputTransparent = false;
        }

        private async Task OnShowPlaceMenu(SelectableCellWithColorItem cellItem)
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

            ContextMenuPopupConfig config = new ContextMenuPopupConfig(cellItem.Text)
            {
                Items =
                {
                    new ContextMenuSelectableItem(LocalizedResources.Edit_Verb, false),
                    new ContextMenuSelectableItem(LocalizedResources.Remove_Verb, true)
                }
            };
            string result = await PopupManager.ShowContextMenu(config);
            // The chosen item is told apart by its returned text, compared to the same localized
            // verbs used to build the menu.
            if (result == LocalizedResources.Edit_Verb)
            {
                ShowAnimation();

                _isAdd = false;
                // DbId and SyncId are copied from the cell so the save updates the existing record
                // rather than adding a new one.
                SleepPlaceDto placeDto = new SleepPlaceDto
                {
                    DbId = cellItem.Id,
                    SyncId = cellItem.SyncId,
                    Text = cellItem.Text,
                    Order = cellItem.Order,
                    ColorLight = cellItem.ColorLight,
                    ColorDark = cellItem.ColorDark
                };
                await GoToEditorImplementationAsync(placeDto);

                HideAnimation();
            }
            else if (result == LocalizedResources.Remove_Verb)
            {
                await OnDeleteSleepPlace(cellItem);
            }

            InputTransparent = false;
        }

        private async Task OnChangeOrder()
        {
            if (InputTransparent)
            {
                return;
            }

            ShowAnimation();

            // Items is already in the dropped order, so each position becomes the Order, e.g.
            // three places get 0, 1 and 2, and all of them are written back in one AddOrUpdate
            // call.
            for (int i = 0; i < Items.Count; i++)
            {
                Items[i].Order = i;
            }

            IEnumerable<SleepPlaceDto> itemsToUpdate = Items.Select(x => new SleepPlaceDto
            {
                DbId = x.Id,
                SyncId = x.SyncId,
                Text = x.Text,
                Order = x.Order,
                ColorLight = x.ColorLight,
                ColorDark = x.ColorDark
            });
            await Task.Run(() =>  _placeRepository.AddOrUpdate(itemsToUpdate, true));

            HideAnimation();
        }

        private async Task OnDeleteSleepPlace(SelectableCellWithColorItem cellITem)
        {
            // Closes the context menu before showing the confirmation dialog.
            await PopupManager.ClosePopupsAsync();

            if (await PopupManager.ShowConfirmationAsync(LocalizedResources.Warning, LocalizedResources.Delete_Confirmation))
            {
                ShowAnimation();

                // The default may have pointed at the removed place, in which case the label
                // getter now returns an empty string; the list is then reloaded and both the sleep
                // list and stats pages are queued for refresh.
                await Task.Run(() => _sleepPlaceFacade.RemovePlace(cellITem.SyncId, cellITem.Text));
                OnPropertyChanged(nameof(SelectedDefaultPlace));

                await InitAsync();

                NavigationHelper.Add("SleepListPage", NeedRefreshDataKey);
                NavigationHelper.Add("SleepStatsPage", NeedRefreshDataKey);

                HideAnimation();
            }
        }

        /// <summary>
        /// Computed on read and not notified by Items itself; InitAsync raises it after replacing
        /// the list.
        /// </summary>
        public bool NoItems
        {
            get { return !Items.Any(); }
        }

        public bool IsEnabled
        {
            // No backing field: the value lives only in AppPreferences.
            get { return AppPreferences.ShowSleepPlaces; }
            set
            {
                AppPreferences.ShowSleepPlaces = value;
                OnPropertyChanged(nameof(IsEnabled));
            }
        }

        public string SelectedDefaultPlace
        {
            get
            {
                // The two sentinel values map to localized labels; any other value is looked up by
                // SyncId, synchronously on each read, and an id with no matching place gives an
                // empty string.
                if (SleepPlacesPreferences.DefaultSleepPlaceNew == "empty")
                {
                    return LocalizedResources.Places_DefaultPlace_Option1;
                }

                if (SleepPlacesPreferences.DefaultSleepPlaceNew == "last")
                {
                    return LocalizedResources.Places_DefaultPlace_Option2;
                }

                SleepPlaceDto place = _placeRepository.Find(x => x.SyncId == SleepPlacesPreferences.DefaultSleepPlaceNew);
                return place == null ? string.Empty : place.Text;
            }
        }

        private async Task InitAsync()
        {
            // Builds the full list first so ReplaceRange swaps the contents in one change instead
            // of one notification per added item.
            List<SelectableCellWithColorItem> tempItems = new List<SelectableCellWithColorItem>();

            var items = (await Task.Run(() => _placeRepository.All())).OrderBy(x => x.Order);
            foreach (SleepPlaceDto item in items)
            {
                SelectableCellWithColorItem dto = new SelectableCellWithColorItem(new SelectableCellWithColorDto(item))
                {
                    TapCommand = ShowPlaceMenuCommand
                };
                tempItems.Add(dto);

            }

            Items.ReplaceRange(tempItems);
            OnPropertyChanged(nameof(NoItems));
        }

        private async Task GoToEditorImplementationAsync(SleepPlaceDto place)
        {
            if (place == null)
            {
                place = new SleepPlaceDto();
            }

            string title = LocalizedResources.SleepPlace;

            // Title, all existing places, the save callback and the item being edited are queued
            // under CommonEditorPage keys before GoToAsync, so they are waiting when that page
            // appears.
            NavigationHelper.Add("CommonEditorPage", "PageTitleKey", title);

            CommonEditorDto[] items = await Task.Run(() =>
                _placeRepository.All().Select(x => new CommonEditorDto(x)).ToArray());
            NavigationHelper.Add("CommonEditorPage", "ItemsKey", items);
            NavigationHelper.Add("CommonEditorPage", "CallbackKey",
                new Func<CommonEditorDto, Task>(SaveImplementationAsync));
            NavigationHelper.Add("CommonEditorPage", "InnerItemKey", new CommonEditorDto(place));
            await Shell.Current.GoToAsync("CommonEditorPage");
        }

        private async Task SaveImplementationAsync(CommonEditorDto dto)
        {
            if (_isAdd)
            {
                // A new place goes last: when the highest order is 4 it gets 5, and when there are
                // no places GetMaxOrder gives null, so -1 + 1 gives 0.
                dto.Order = (await Task.Run(() => _placeRepository.GetMaxOrder()) ?? -1) + 1;
            }

            // Unlike the other repository calls here, this write runs on the calling thread; Items
            // is reloaded afterwards so the edit shows in the list.
            _placeRepository.AddOrUpdate(dto.ToPlaceDto(), true);
            await InitAsync();
        }
    }
}
