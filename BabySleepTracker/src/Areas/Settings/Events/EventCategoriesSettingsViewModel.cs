/*
 * A settings view model that lists the event categories and lets the user add, reorder, edit or
 * remove them. The constructor resolves two repositories and a service from the dependency
 * container. OnAppearingAsync loads the list on the first appearance, and again whenever the
 * navigation parameters carry the refresh key. InitAsync reads the ordered categories and gives
 * each item the command that opens its context menu. Editing navigates to the editor page.
 * Reordering and removal write through the repository or service off the UI thread and then call
 * InitAsync again, so the list always reflects stored data.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using BabySleepTracker.Areas.Popups.Models;
using BabySleepTracker.Areas.Settings.Events.CategoryEditor;
using BabySleepTracker.Areas.Settings.ViewModels.Items;
using BabySleepTracker.Data.Models.Dto.Events;
using BabySleepTracker.Data.Repositories.Events;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Navigation;
using BabySleepTracker.Infrastructure.Providers;
using BabySleepTracker.Infrastructure.Services;
using BabySleepTracker.Infrastructure.ViewModels;
using BabySleepTracker.Models;
using BabySleepTracker.Resources;
using Xamarin.Forms;

namespace BabySleepTracker.Areas.Settings.Events
{
    public sealed class EventCategoriesSettingsViewModel : ViewModelBase
    {
        private readonly IEventCategoryRepository _eventCategoryRepository;
        private readonly IEventCategoryService _eventCategoryService;
        private readonly IEventRepository _eventRepository;

        public override async Task OnAppearingAsync(IDictionary<string, object> navParameters)
        {
            // Reload on the first appearance, or whenever the caller passes the refresh key, for
            // example after returning from the editor.
            if (navParameters.ContainsKey(NeedRefreshDataKey) || !IsInitCompleted)
            {
                // The flag is set before awaiting the load, so an appearance that happens while
                // loading is still running does not start a second load without the refresh key.
                IsInitCompleted = true;

                ShowAnimation();
                await InitAsync();
                HideAnimation();
            }
        }

        #region Constructors

        public EventCategoriesSettingsViewModel()
        {
            _eventCategoryRepository = DependencyContainer.Current.Resolve<IEventCategoryRepository>();
            _eventCategoryService = DependencyContainer.Current.Resolve<IEventCategoryService>();
            _eventRepository = DependencyContainer.Current.Resolve<IEventRepository>();
        }

        #endregion

        #region Properties

        private ObservableCollection<StatsEventCategoryItem> _categories = new ObservableCollection<StatsEventCategoryItem>();

        /// <summary>
        /// Adding opens the editor without registering a category for it.
        /// </summary>
        public ICommand AddCategoryCommand => CommandHelper.Create(() => NavigateTo(nameof(EventCategoryEditorPage)));

        /// <summary>
        /// This command is assigned to each item's TapCommand in InitAsync rather than bound
        /// directly.
        /// </summary>
        private ICommand ShowCategoryMenuCommand =>
            CommandHelper.Create<StatsEventCategoryItem>(OnShowCategoryMenu);

        public ICommand ChangeCategoryOrderCommand => CommandHelper.Create<int>(OnChangeCategoryOrder);

        #endregion

        #region Event categories

        private async Task OnShowCategoryMenu(StatsEventCategoryItem item)
        {
            if (item == null)
            {
                return;
            }

            if (InputTransparent)
            {
                return;
            }

            // The flag is raised before the action sheet opens, so further taps are ignored until
            // the chosen action finishes and the flag is reset below.
            InputTransparent = true;
            var context = new ContextMenuPopupConfig(item.Text)
            {
                Items =
                {
                    new ContextMenuSelectableItem(LocalizedResources.Edit_Verb, false),
                    new ContextMenuSelectableItem(LocalizedResources.Common_Remove, true)
                }
            };

            var result = await PopupManager.ShowActionSheetAsync(context);
            // A dismissed sheet matches neither label, so nothing happens apart from clearing the
            // flag.
            if (result == LocalizedResources.Edit_Verb)
            {
                await OnEditCategoryAsync(item);
            }
            else if (result == LocalizedResources.Common_Remove)
            {
                await OnDeleteCategoryAsync(item);
            }

            InputTransparent = false;
        }

        private async Task OnChangeCategoryOrder(int index)
        {
            if (InputTransparent)
            {
                return;
            }

            ShowAnimation();
            // Each call shifts the item one place down. For example, index 1 in [A, B, C] gives
            // [A, C, B].
            Categories.Move(index, index + 1);
            // All items are renumbered to their list positions, 0 to Count-1, so the stored Order
            // values match the new display order.
            for (var i = 0; i < Categories.Count; i++)
            {
                Categories[i].InnerItem.Order = i;
            }

            await Task.Run(() =>
            {
                // Every category is written in one call, not only the two that changed places.
                _eventCategoryRepository.AddOrUpdate(Categories.Select(x => x.InnerItem).ToArray());
            });

            // The list is rebuilt from GetOrdered so it reflects the saved order.
            await InitAsync();
            HideAnimation();
        }

        public ObservableCollection<StatsEventCategoryItem> Categories
        {
            get => _categories;
            private set => SetProperty(ref _categories, value);
        }

        private async Task InitAsync()
        {
            var categories = (await Task.Run(() => _eventCategoryRepository.GetOrdered())).Select(x =>
                new StatsEventCategoryItem(x)
                {
                    TapCommand = ShowCategoryMenuCommand
                });
            // The whole collection is replaced instead of being edited in place, and the setter
            // raises the property change.
            Categories = new ObservableCollection<StatsEventCategoryItem>(categories);
        }

        private async Task OnEditCategoryAsync(StatsEventCategoryItem item)
        { 
            // The cloned category is registered under the editor's category key so the editor page
            // can pick it up after navigation.
            NavigationHelper.Add(nameof(EventCategoryEditorPage), EventCategoryEditorPage.CategoryKey, item.InnerItem.Clone());
            await Shell.Current.GoToAsync(nameof(EventCategoryEditorPage));
        }

        private async Task OnDeleteCategoryAsync(StatsEventCategoryItem item)
        {
            var isConfirmed = false;
            // The user is asked to confirm only when at least one stored event references this
            // category. A category with no events is removed straight away.
            var needConfirmation = await Task.Run(() => _eventRepository.Any(x => x.CategoryId == item.DbId));
            if (needConfirmation)
            {
                isConfirmed = await PopupManager.ShowConfirmationAsync(LocalizedResources.Warning,
                    LocalizedResources.EventSettings_RemoveCategory_Confirmation);
            }
            else
            {
                isConfirmed = true;
            }

            if (isConfirmed)
            {
                // Removal goes through the category service rather than the repository, and the
                // list is reloaded afterwards.
                await Task.Run(() => _eventCategoryService.RemoveEventCategory(item.DbId));
                await InitAsync();
            }
        }

        #endregion
    }
}
