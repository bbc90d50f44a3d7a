/*
 * Drives a paged list of day notes. On first appearance, or when a refresh key is passed, it
 * reloads page zero from the note repository, and the load-more command appends the next page of
 * 20. Each loaded note is wrapped in a NoteCellItem whose tap opens a context menu to edit or
 * delete it. InputTransparent acts as a busy flag so menu and paging actions don't overlap.
 * _currentPage is the shared cursor that InitAsync resets and OnLoadMore advances. After a
 * deletion, the sleep and event list pages are flagged for refresh.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using BabySleepTracker.Features.Notes.Editor;
using BabySleepTracker.Features.Notes.List.Models;
using BabySleepTracker.Features.Notes.List.ViewModels;
using BabySleepTracker.Features.Popups.Models;
using BabySleepTracker.Infrastructure;
using BabySleepTracker.Infrastructure.Data.Converters.DayNotes;
using BabySleepTracker.Infrastructure.Data.Repositories.DayNotes;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Navigation;
using BabySleepTracker.Infrastructure.ViewModels;
using BabySleepTracker.Models.Common;
using BabySleepTracker.Models.Dto.DayNotes;
using BabySleepTracker.Resources;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Forms;

namespace BabySleepTracker.Features.Notes.List
{
    public sealed class NotesListViewModel : ViewModelBase
    {
        private readonly INoteRepository _noteRepository = DependencyContainer.Current.Resolve<INoteRepository>();

        /// <summary>
        /// Zero-based page index; LoadFromDbAsync skips _currentPage * 20 rows.
        /// </summary>
        private int _currentPage;

        public ObservableRangeCollection<NoteCellItem> Items { get; } = new ObservableRangeCollection<NoteCellItem>();

        public override async Task OnAppearingAsync(IDictionary<string, object> navParameters)
        {
            // Loads on first appearance, or again whenever navigation passes NeedRefreshDataKey.
            // IsInitCompleted is set first because InitAsync returns early without it.
            if (!IsInitCompleted || navParameters.ContainsKey(NeedRefreshDataKey))
            {
                IsInitCompleted = true;
                ShowAnimation();
                await InitAsync();

                HideAnimation();
            }
        }

        public ICommand AddNoteCommand => CommandHelper.Create(() => NavigateTo("NoteEditorPage"));

        private ICommand ShowItemMenuCommand => CommandHelper.Create<NoteCellItem>(OnShowItemMenu);

        public ICommand LoadMoreCommand => CommandHelper.Create(OnLoadMore);

        public ICommand GoToExportCommand => CommandHelper.Create(() => NavigateTo("NoteExportPage"));

        private async Task OnShowItemMenu(NoteCellItem item)
        {
            if (item is null)
            {
                return;
            }

            // A second tap while a menu or load is in progress is ignored.
            if (InputTransparent)
            {
                return;
            }

            InputTransparent = true;

            var config = new ContextMenuPopupConfig(LocalizedResources.Note)
            {
                Items =
                {
                    new ContextMenuSelectableItem(LocalizedResources.Edit_Verb, false),
                    new ContextMenuSelectableItem(LocalizedResources.Remove_Verb, true),
                }
            };

            // The result is compared against the localized item labels to tell which option was
            // chosen; any other result does nothing.
            var result = await PopupManager.ShowContextMenu(config);

            if (result == LocalizedResources.Edit_Verb)
            {
                // The editor receives the result of InnerItem.Clone() under
                // NoteEditorPage.NoteKey, not the instance held by the list cell.
                NavigationHelper.Add("NoteEditorPage", NoteEditorPage.NoteKey, item.InnerItem.Clone());

                await Shell.Current.GoToAsync("NoteEditorPage");
            }
            else if (result == LocalizedResources.Remove_Verb)
            {
                ShowAnimation();

                if (DeviceHelper.IsAndroid)
                {
                    await Task.Delay(250);
                }

                var isConfirmed = await
                    PopupManager.ShowConfirmationAsync(
                        LocalizedResources.Warning,
                        LocalizedResources.Delete_Confirmation);

                if (isConfirmed)
                {
                    _noteRepository.Delete(item.Id, true);

                    // Reloads from page zero so Items and LoadMoreCount reflect the deletion.
                    await InitAsync();

                    // The other list pages get NeedRefreshDataKey queued for their next
                    // appearance, since a deleted note can affect them too.
                    NavigationHelper.Add("SleepListPage", NeedRefreshDataKey);
                    NavigationHelper.Add("EventListPage", NeedRefreshDataKey);
                }

                HideAnimation();
            }

            InputTransparent = false;
        }

        private async Task OnLoadMore()
        {
            if (InputTransparent)
            {
                return;
            }

            InputTransparent = true;

            // The cursor is advanced before loading, so LoadFromDbAsync appends the next 20 rows
            // instead of repeating the current page.
            _currentPage++;
            await LoadFromDbAsync();

            InputTransparent = false;
        }

        /// <summary>
        /// Page size exposed to the view, or -1 once every note is loaded; it is set only by
        /// InitAsync and LoadFromDbAsync.
        /// </summary>
        private int _loadMoreCount = 20;

        public int LoadMoreCount
        {
            get => _loadMoreCount;
            private set => SetProperty(ref _loadMoreCount, value);
        }

        private async Task InitAsync()
        {
            if (!IsInitCompleted)
            {
                return;
            }

            // Resetting to page zero makes LoadFromDbAsync replace Items instead of appending to
            // them.
            _currentPage = 0;
            LoadMoreCount = 20;
            await LoadFromDbAsync();
        }

        private async Task LoadFromDbAsync()
        {
            // The total row count is read in a separate query before the page is fetched, and it
            // is used only to decide LoadMoreCount.
            var total = await Task.Run(() => _noteRepository.Table().Count());

            // Newest notes come first. The query runs on a background thread, and each DTO is then
            // wrapped with the tap command attached. Example: page 2 skips 40 rows and takes rows
            // 41 to 60.
            var array = (await Task.Run(() =>
                    _noteRepository
                        .Table()
                        .OrderByDescending(x => x.Date)
                        .Skip(_currentPage * 20)
                        .Take(20)
                        .Select(x => DayNoteConverter.ToDto(x))
                        .ToArray()))
                .Select(x => new NoteCellItem(x) { TapCommand = ShowItemMenuCommand })
                .ToArray();

            if (_currentPage == 0)
            {
                Items.ReplaceRange(array);
            }
            else
            {
                Items.AddRange(array, NotifyCollectionChangedAction.Add);
            }

            EventAggregator.SendMessage(new NotesListToolbarMessage());

            // First and last flags are recomputed over the whole collection after every load,
            // because appending changes which item is last.
            UiListHelper.SetFirstAndLast(Items);

            // Example with 45 notes: after pages 0 and 1, Items holds 40, so the value stays 20;
            // after page 2 it holds 45, so it becomes -1.
            LoadMoreCount = Items.Count >= total ? -1 : 20;
        }
    }
}
