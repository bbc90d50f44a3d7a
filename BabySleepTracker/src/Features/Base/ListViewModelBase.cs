/*
 * Base view model for list screens that adds a command to open the note for the date held in the
 * shared cache service. The note is looked up off the UI thread; if one exists it is shown in a
 * preview popup, otherwise a new note for that date is handed to the editor page through
 * NavigationHelper and opened by Shell route.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using BabySleepTracker.Features.Notes.Editor;
using BabySleepTracker.Features.Popups;
using BabySleepTracker.Infrastructure;
using BabySleepTracker.Infrastructure.Data.Repositories.Base;
using BabySleepTracker.Infrastructure.Data.Repositories.DayNotes;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Navigation;
using BabySleepTracker.Infrastructure.Services;
using BabySleepTracker.Infrastructure.ViewModels;
using BabySleepTracker.Models.Db.DayNotes;
using BabySleepTracker.Models.Dto.DayNotes;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace BabySleepTracker.Features.Base
{
    public abstract class ListViewModelBase : ViewModelBase
    {
        protected readonly ICacheService CacheService = DependencyContainer.Current.Resolve<ICacheService>();

        private readonly INoteRepository _noteRepository = DependencyContainer.Current.Resolve<INoteRepository>();

        public ICommand GoToNotesCommand => CommandHelper.Create(OnGoToNotes);

        private async Task OnGoToNotes()
        {
            // Nothing happens while InputTransparent is set.
            if (InputTransparent)
                return;

            ShowAnimation();

            // The cast picks the SQLite base interface's Find, run on a thread-pool thread;
            // comparing .Date ignores time of day.
            var note = await Task.Run(() => ((ISqliteRepositoryBase<DayNoteDb, NoteDto>)_noteRepository).Find(x => x.Date == CacheService.SelectedDate.Date));

            if (note != null)
            {
                await PopupNavigation.Instance.PushAsync(new NotePreviewPopup(note));
            }
            else
            {
                note = new NoteDto()
                {
                    Date = CacheService.SelectedDate.Date
                };
                // The new note is registered under the editor's NoteKey before navigating, so it
                // is in place when the page opens.
                NavigationHelper.Add(nameof(NoteEditorPage), NoteEditorPage.NoteKey, note);
                await Shell.Current.GoToAsync(nameof(NoteEditorPage));
            }

            // Reached on both branches, after the popup push or navigation completes.
            HideAnimation();
        }
    }
}
