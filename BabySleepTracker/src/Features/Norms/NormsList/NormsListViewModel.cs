/*
 * Holds the screen's list of sleep norms and the actions on them. OnAppearingAsync loads the list
 * through InitAsync on the first appearance, or again when the navigation parameters carry
 * NeedRefreshDataKey. InitAsync reads every norm on a background task, wraps each in a
 * NormListCellItem flagged for the child's current age, and replaces Items. Tapping a cell opens a
 * context menu whose edit choice opens the editor with a clone of the norm. Its remove choice
 * deletes the norm, reloads the list and queues a refresh for the sleep list and stats pages.
 * InputTransparent serves as a busy flag shared by the menu and link handlers.
 */
using BabySleepTracker.Infrastructure;
using BabySleepTracker.Infrastructure.Data.Repositories.Children;
using BabySleepTracker.Infrastructure.Data.Repositories.SleepNorms;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Navigation;
using BabySleepTracker.Infrastructure.Settings;
using BabySleepTracker.Infrastructure.ViewModels;
using BabySleepTracker.Features.Norms.NormsEditor;
using BabySleepTracker.Features.Norms.NormsList.ViewModels.Items;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace BabySleepTracker.Features.Norms.NormsList
{
    public sealed class NormsListViewModel : ViewModelBase
    {
        public override async Task OnAppearingAsync(IDictionary<string, object> navParameters)
        {
            if (navParameters.ContainsKey(NeedRefreshDataKey) || !IsInitCompleted)
            {
                // The flag is set before the await, so a repeat appearance during loading does not
                // start a second load unless the refresh key is passed.
                IsInitCompleted = true;

                ShowAnimation();
                await InitAsync();
                HideAnimation();
            }
        }

        private readonly ISleepNormRepository _sleepNormRepository;

        private ObservableCollection<NormListCellItem> _items = new ObservableCollection<NormListCellItem>();

        public NormsListViewModel()
        {
            // The repository is resolved once, at construction, and reused by every load and
            // delete.
            _sleepNormRepository = DependencyContainer.Current.Resolve<ISleepNormRepository>();
        }

        public ICommand GoToUrlCommand
        {
            // The getter calls CommandHelper.Create on every access rather than caching a command.
            get => CommandHelper.Create(OnGoToUrl);
        }

        public ICommand AddNormCommand
        {
            get => CommandHelper.Create(() => NavigateTo("NormsEditorPage"));
        }

        /// <summary>
        /// Private because its only use is as the TapCommand given to each cell in InitAsync.
        /// </summary>
        private ICommand ShowMenuCommand
        {
            get => CommandHelper.Create<NormListCellItem>(OnShowMenu);
        }

        public ICommand ShowSettingsCommand
        {
            get => CommandHelper.Create(() => NavigateTo("SettingsNormsPage"));
        }

        private async Task OnGoToUrl()
        {
            // Ignored while a context-menu action holds input blocked.
            if (InputTransparent)
                return;

            ShowAnimation();
            await Browser.OpenAsync("https://www.who.int/news-room/detail/24-04-2019-to-grow-up-healthy-children-need-to-sit-less-and-play-more");
            HideAnimation();
        }

        private async Task OnShowMenu(NormListCellItem item)
        {
            if (item == null)
                return;

            if (InputTransparent)
                return;

            // Blocks further taps until the chosen action ends; the flag is cleared below
            // whichever branch runs, including when the menu returns neither label.
            InputTransparent = true;
            var value = await PopupManager.ShowContextMenu(new Popups.Models.ContextMenuPopupConfig(string.Format(Resources.LocalizedResources.Norms_NormsFor, item.PresentationMonthCount))
            {
                Items =
                {
                    new Models.Common.ContextMenuSelectableItem(Resources.LocalizedResources.Edit_Verb,false),
                    new Models.Common.ContextMenuSelectableItem(Resources.LocalizedResources.Remove_Verb, true)
                }
            });
            switch (value)
            {
                // The popup returns the chosen label, so it is matched against the same localized
                // strings used to build the menu items.
                case var del when del == Resources.LocalizedResources.Edit_Verb:
                    ShowAnimation();
                    await OnEdit(item);
                    HideAnimation();
                    break;

                case var del when del == Resources.LocalizedResources.Remove_Verb:
                    ShowAnimation();
                    await OnDelete(item);
                    HideAnimation();
                    break;
            }
            InputTransparent = false;
        }

        private async Task OnEdit(NormListCellItem item)
        {
            await PopupManager.ClosePopupsAsync();

            // The editor receives a Clone of the DTO rather than the instance held by the cell.
            NavigationHelper.Add("NormsEditorPage", NormsEditorPage.SleepNormKey, item.InnerItem.Clone());
            await Shell.Current.GoToAsync("NormsEditorPage");
        }

        private async Task OnDelete(NormListCellItem item)
        {
            await PopupManager.ClosePopupsAsync();

            // Deletes by the database id, then rebuilds the whole list from the repository instead
            // of removing the single cell.
            _sleepNormRepository.Delete(item.Id);

            await InitAsync();

            // Queues the refresh key for the sleep list and stats pages so it reaches their
            // navigation parameters.
            NavigationHelper.Add("SleepListPage", NeedRefreshDataKey);
            NavigationHelper.Add("SleepStatsPage", NeedRefreshDataKey);
        }

        public ObservableCollection<NormListCellItem> Items
        {
            get => _items;
            private set => SetProperty(ref _items, value);
        }

        private async Task InitAsync()
        {
            // The age is computed once per load and shared by every cell's constructor and age
            // flag.
            int ageInMonth = ChildrenRepository.Cache.AgeInMonthByDate();

            // The repository read runs on a thread-pool task.
            var norms = await Task.Run(() => _sleepNormRepository.All());

            var items = new List<NormListCellItem>();
            foreach (var norm in norms)
            {
                items.Add(new NormListCellItem(norm, ageInMonth)
                {
                    TapCommand = ShowMenuCommand,
                    IsNormForCurrentAge = IntHelper.IsIntersected(norm.MonthMin, norm.MonthMax, ageInMonth)
                });
            }
            items.SetFirstAndLast();
            // A new collection is assigned through the setter, which raises the property change,
            // instead of mutating the existing one.
            Items = new ObservableCollection<NormListCellItem>(items);
        }
    }
}
