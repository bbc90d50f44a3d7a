/*
 * Shows saved day notes in pages of 20, newest first, as tappable cells that open an edit or
 * delete menu. The list reloads from the first page on first appearance, or when another page has
 * queued NeedRefreshDataKey for it. Commands share InputTransparent as a busy flag, so only one
 * runs at a time. `_currentPage`, `LoadMoreCount` and `Items` are changed only by `InitAsync`,
 * `OnLoadMore` and `LoadFromDbAsync`, which read each other's results.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Input;
using BabySleepTracker.Areas.DayNotes.Editor;
using BabySleepTracker.Areas.DayNotes.List.ViewModels;
using BabySleepTracker.Areas.Popups.Models;
using BabySleepTracker.Data.Infrastructure.Converters.DayNotes;
using BabySleepTracker.Data.Models.Db.DayNotes;
using BabySleepTracker.Data.Models.Dto.DayNotes;
using BabySleepTracker.Data.Repositories.DayNotes;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Navigation;
using BabySleepTracker.Infrastructure.ViewModels;
using Microsoft.Extensions.DependencyInjection;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Essentials;
using Xamarin.Forms;
using Task = System.Threading.Tasks.Task;

namespace BabySleepTracker.Areas.DayNotes.List
{
    public sealed class NotesListViewModel : ViewModelBase
    {
        #region Properties

        public ObservableRangeCollection<NoteCellItem> Items { get; } = new ObservableRangeCollection<NoteCellItem>();

        #endregion
        
        #region Fields

        /// <summary>
        /// Zero-based page index, so page n skips n × 20 rows. `InitAsync` resets it to 0 and
        /// `OnLoadMore` raises it by one.
        /// </summary>
        private int _currentPage;
        private readonly INoteRepository _noteRepository;

        #endregion

        #region Page lifecycle

        public override async Task OnAppearingAsync(IDictionary<string, object> navParameters)
        {
            if (!IsInitCompleted || navParameters.ContainsKey(NeedRefreshDataKey))
            {
                // The flag is set before `InitAsync` runs because `InitAsync` returns without
                // loading while `IsInitCompleted` is false.
                IsInitCompleted = true;

                ShowAnimation();
                await InitAsync();
                HideAnimation();
            }
        }

        #endregion
        
        #region Init ViewModel

        public NotesListViewModel()
        {
            _noteRepository = DependencyContainer.Current.Resolve<INoteRepository>();
        }

        #endregion
        
        #region Commands

        public ICommand AddNoteCommand => CommandHelper.Create(OnAddNote);
        private ICommand ShowItemMenuCommand => CommandHelper.Create<NoteCellItem>(OnShowItemMenu);

        private async Task OnAddNote()
        {
            // A tap made while any command of this view model is running is ignored, because all
            // of them check and set this same flag.
            if (InputTransparent) return;
            InputTransparent = true;
            
            await Shell.Current.GoToAsync(nameof(NoteEditorPage));

            InputTransparent = false;
        }

        private async Task OnShowItemMenu(NoteCellItem item)
        {
            if (item == null) return;
            if (InputTransparent) return;
            InputTransparent = true;

            var menu = new ContextMenuPopupConfig(Resources.LocalizedResources.Note)
            {
                Items =
                {
                    new Models.ContextMenuSelectableItem(Resources.LocalizedResources.Edit_Verb),
                    new Models.ContextMenuSelectableItem(Resources.LocalizedResources.Common_Remove, isRedColor: true)
                }
            };
            var answer = await PopupManager.ShowActionSheetAsync(menu);
            if (answer == Resources.LocalizedResources.Edit_Verb)
            {
                // The note is queued as a navigation parameter under `NoteEditorPage.NoteKey`
                // before navigating, so the editor opens on that note rather than a new one.
                NavigationHelper.Add(nameof(NoteEditorPage), NoteEditorPage.NoteKey, item.InnerItem.Clone());
                await Shell.Current.GoToAsync(nameof(NoteEditorPage));
            }
            else if (answer == Resources.LocalizedResources.Common_Remove)
            {
                ShowAnimation();

                if (DeviceHelper.IsAndroid) await Task.Delay(250);

                var result = await PopupManager.ShowConfirmationAsync(Resources.LocalizedResources.Warning,
                    Resources.LocalizedResources.Common_Confirmation_Delete);
                if (result)
                {
                    await Task.Run(() => _noteRepository.Delete(item.Id));

                    // The cached day status is keyed by the note's calendar day, with the time
                    // part dropped.
                    if (InMemoryCache.DayStatuses.ContainsKey(item.Date.Date))
                        InMemoryCache.DayStatuses.Remove(item.Date.Date);

                    // This reloads from page 0, so any extra pages loaded earlier are discarded.
                    await InitAsync();

                    // This queues the same refresh key this page checks in `OnAppearingAsync`, for
                    // the sleep and event list pages.
                    NavigationHelper.Add("SleepListPage", NeedRefreshDataKey);
                    NavigationHelper.Add("EventsListPage", NeedRefreshDataKey);
                }

                HideAnimation();
            }

            // The busy flag is released on every path, including when the menu or the confirmation
            // is dismissed.
            InputTransparent = false;
        }

        public ICommand LoadMoreCommand => CommandHelper.Create(OnLoadMore);
        private async Task OnLoadMore()
        {
            if (InputTransparent) return;
            InputTransparent = true;

            // The page number is raised before loading. For example, after the first load page 1
            // skips 20 rows and takes the next 20.
            _currentPage++;
            await LoadFromDbAsync();

            InputTransparent = false;
        }
        
        #endregion

        #region Subscriptions

        protected override void OnOrientationChanged()
        {
            SupportOrientationHelper.RaiseOrientationChange(Items);
            base.OnOrientationChanged();
        }

        #endregion

        #region Data loading

        /// <summary>
        /// The value is 20 while more rows remain and -1 once every row is loaded.
        /// </summary>
        private int _loadMoreCount = 20;

        public int LoadMoreCount
        {
            get => _loadMoreCount;
            private set => SetProperty(ref _loadMoreCount, value);
        }

        private async Task InitAsync()
        {
            if (!IsInitCompleted) return;

            // Both values are reset, so a refresh always starts again from the newest notes.
            _currentPage = 0;
            LoadMoreCount = 20;
            await LoadFromDbAsync();
        }

        private async Task LoadFromDbAsync()
        {
            // The total row count is read in a separate query and is used only to decide
            // `LoadMoreCount` at the end.
            var total = await Task.Run(() => _noteRepository.Table().Count());

            // The page query runs off the UI thread, and cells are built afterwards. For example,
            // page 2 skips 40 rows and takes rows 41–60 by date, newest first.
            var items = (await Task.Run(() => _noteRepository.Table()
                        .OrderByDescending(x => x.Date)
                        .Skip(_currentPage * 20)
                        .Take(20)
                        .Select(x => DayNoteConverter.ToDto(x)).ToArray())).Select(x => 
                    new NoteCellItem(x)
                    {
                        TapCommand = ShowItemMenuCommand
                    })
                .ToArray();
            
            // Page 0 replaces the whole list, and later pages are appended to it.
            if (_currentPage == 0)
            {
                Items.ReplaceRange(items);
            }
            else
            {
                Items.AddRange(items, NotifyCollectionChangedAction.Add);
            }
            
            // First and last markers are recomputed after every change, because appending moves
            // the last item.
            Infrastructure.Helpers.UiListHelper.SetFirstAndLast(Items);

            // Example with 45 notes: page 0 gives 20 items (20 < 45, so 20), page 1 gives 40 (20),
            // and page 2 gives 45 (-1).
            LoadMoreCount = Items.Count >= total ? -1 : 20;
        }

        #endregion
    }
}
