/*
 * Keeps a newest-first list of day notes, loaded from the repository twenty at a time into Items,
 * and reloads it on first appearance or when navigation passes the refresh key. Tapping a cell
 * opens a menu to edit the note or to delete it after confirmation. A delete also clears the
 * note's cached day status, reloads from the first page and flags the sleep and events lists for
 * refresh. InputTransparent is shared by the add, menu and load-more handlers as a busy flag, so a
 * second tap is ignored while one runs.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using BabySleepTracker.Areas.DayNotes.Editor;
using BabySleepTracker.Areas.DayNotes.List.ViewModels;
using BabySleepTracker.Areas.Popups.Models;
using BabySleepTracker.Data.Infrastructure.Converters.DayNotes;
using BabySleepTracker.Data.Repositories.DayNotes;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Resources;
using Xamarin.Core.Helpers;
using Xamarin.CommunityToolkit.ObjectModel;
using XamarinForms.Core.Helpers;
using XamarinForms.Core.Infrastructure.Navigation;
using XamarinForms.Core.ViewModels;
using Xamarin.Core.Extensions;
using Xamarin.Core.Models;
using Xamarin.Forms;

namespace BabySleepTracker.Areas.DayNotes.List
{
    public sealed class DayNotesListViewModel : ViewModelBase
    {
        public override async Task OnAppearingAsync(IDictionary<string, object> navParameters)
        {
            // Reloads only the first time, or when another page has queued NeedRefreshDataKey for
            // this one, as the delete branch below does for other pages.
            if (!IsInitCompleted || navParameters.ContainsKey(NeedRefreshDataKey))
            {
                // Must be set before InitAsync, which returns without loading while
                // IsInitCompleted is false.
                IsInitCompleted = true;
                ShowAnimation();

                await InitAsync();

                HideAnimation();
            }
        }

        public ObservableRangeCollection<DayNoteCellItem> Items { get; } = new ObservableRangeCollection<DayNoteCellItem>();

        private int _currentPage;
        /// <summary>
        /// Holds 20 while more notes remain in the table and -1 once every stored note is in Items;
        /// see LoadFromDbAsync.
        /// </summary>
        private int _loadMoreCount = 20;

        private readonly IDayNoteRepository _dayNoteRepository;

        public DayNotesListViewModel()
        {
            _dayNoteRepository = DependencyContainer.Current.Resolve<IDayNoteRepository>();
        }

        /// <summary>
        /// Добавить новую заметку.
        /// </summary>
        public ICommand AddNoteCommand => CommandHelper.Create(OnAddNote);

        /// <summary>
        /// Вызвать контекстное меню.
        /// </summary>
        private ICommand ShowItemMenuCommand => CommandHelper.Create<DayNoteCellItem>(OnShowItemMenu);

        /// <summary>
        /// Загрузить ещё страницу.
        /// </summary>
        public ICommand LoadMoreCommand => CommandHelper.Create(OnLoadMore);

        #region Добавление

        /// <summary>
        /// Добавление.
        /// </summary>
        private async Task OnAddNote()
        {
            // Ignores the tap while another handler is still running; the flag is cleared again
            // once navigation finishes.
            if (InputTransparent) return;
            InputTransparent = true;

            await Shell.Current.GoToAsync(nameof(DayNoteEditorPage));

            InputTransparent = false;
        }

        #endregion

        #region Меню

        /// <summary>
        /// Меню.
        /// </summary>
        private async Task OnShowItemMenu(DayNoteCellItem item)
        {
            if (item == null) return;
            if (InputTransparent) return;
            InputTransparent = true;

            var popupConfig = new ContextMenuPopupConfig(LocalizedResources.Note)
            {
                Items =
                {
                    new ContextMenuSelectableItem(LocalizedResources.Edit_Verb, false),
                    new ContextMenuSelectableItem(LocalizedResources.Common_Remove, true),
                }
            };

            var selectedMenuKey = await PopupManager.ShowContextMenu(popupConfig);
            // The popup result is matched against the localized item titles, so the two titles
            // must stay distinct.
            if (selectedMenuKey == LocalizedResources.Edit_Verb)
            {
                NavigationHelper.Add(nameof(DayNoteEditorPage), DayNoteEditorPage.DayNoteKey, item.InnerItem.Clone());
                await Shell.Current.GoToAsync(nameof(DayNoteEditorPage));
            }
            else if (selectedMenuKey == LocalizedResources.Common_Remove)
            {
                ShowAnimation();

                //Iphone не будет обновлять список после алерта в идеале.
                if (DeviceHelper.IsAndroid)
                {
                    await Task.Delay(250);
                }

                if (await PopupManager.ShowConfirmationAsync(LocalizedResources.Warning, LocalizedResources.Common_Confirmation_Delete))
                {
                    // Runs the repository delete on a worker thread.
                    await Task.Run(() => _dayNoteRepository.Delete(item.Id));

                    // The status cache is keyed by the date alone, so the note's time part is
                    // dropped before the lookup.
                    if (InMemoryCache.DayStatuses.ContainsKey(item.Date.Date))
                    {
                        InMemoryCache.DayStatuses.Remove(item.Date.Date);
                    }
                    // Rebuilds from page 0 so paging and LoadMoreCount match the shortened table.
                    await InitAsync();

                    // Queues the same refresh key that this page's OnAppearingAsync checks, for
                    // the sleep and events list pages.
                    NavigationHelper.Add("SleepListPage", NeedRefreshDataKey);
                    NavigationHelper.Add("EventsListPage", NeedRefreshDataKey);
                }

                HideAnimation();
            }

            InputTransparent = false;
        }

        #endregion

        #region Подгрузка

        /// <summary>
        /// Подгрузка следующей страницы.
        /// </summary>
        private async Task OnLoadMore()
        {
            if (InputTransparent) return;
            InputTransparent = true;

            // Advances the page before loading, so the first load-more call fetches page 1, notes
            // 21 to 40.
            _currentPage++;
            await LoadFromDbAsync();

            InputTransparent = false;
        }

        #endregion

        #region Инициализация

        public int LoadMoreCount
        {
            get => _loadMoreCount;
            private set => SetProperty(ref _loadMoreCount, value);
        }

        private async Task InitAsync()
        {
            if (!IsInitCompleted) return;

            // Resets paging so LoadFromDbAsync replaces Items instead of appending.
            _currentPage = 0;
            LoadMoreCount = 20;
            await LoadFromDbAsync();
        }

        /// <summary>
        /// Загрузка из базы.
        /// Автоматически проставляет элементам флаги первого и последнего элемента.
        /// </summary>
        private async Task LoadFromDbAsync()
        {
            // Counts all notes before reading the page, and both queries run on worker threads.
            int total = await Task.Run(() => _dayNoteRepository.Table().Count());
            var newItems = (await Task.Run(() => _dayNoteRepository.Table()
                    .OrderByDescending(x => x.Date)
                    .Skip(_currentPage * 20)
                    .Take(20)
                    .Select(x => DayNoteConverter.ToDto(x))
                    .ToArray()))
                .Select(x => new DayNoteCellItem(x)
                {
                    TapCommand = ShowItemMenuCommand,
                })
                .ToArray();

            // Page 0 replaces the whole collection, and later pages append to it.
            if (_currentPage == 0) Items.ReplaceRange(newItems);
            else Items.AddRange(newItems, NotifyCollectionChangedAction.Add);

            // Recomputed after every load because appending a page means the previous last cell is
            // no longer last.
            Items.SetFirstAndLast();
            // With 45 notes, this stays 20 after pages 0 and 1 (40 items) and becomes -1 after
            // page 2 (45 items).
            LoadMoreCount = Items.Count >= total ? -1 : 20;
        }

        #endregion

        #region Прочее

        protected override void OnOrientationChanged()
        {
            // Lets the cells handle the new orientation before the base handling runs.
            Items.RaiseOrientationChange();
            base.OnOrientationChanged();
        }

        #endregion
    }
}
