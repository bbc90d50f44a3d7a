/*
 * Shows one note's date and text in a vertically centred popup, where cancel just dismisses it and
 * confirm dismisses it and opens the note editor. The note given to the constructor is kept,
 * registered with NavigationHelper under the editor's key, and then Shell navigates to the editor
 * page.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using BabySleepTracker.Features.Notes.Editor;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Navigation;
using BabySleepTracker.Models.Dto.DayNotes;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static BabySleepTracker.Infrastructure.Helpers.I18nHelper;

namespace BabySleepTracker.Features.Popups
{
    public partial class NotePreviewPopup
    {
        /// <summary>
        /// Kept so the confirm action can pass this same note to the editor.
        /// </summary>
        private readonly NoteDto _dto;

        public NotePreviewPopup(NoteDto dto)
        {
            InitializeComponent();
            _dto = dto;

            SetContentAppearance(ctrlContent);

            ctrlTitle.Text = dto.Date.DayMonthFull();
            lblText.Text = dto.Text;

            btnCancel.Command = DismissCommand;
            btnConfirm.Command = GoToEditorCommand;
        }

        /// <summary>
        /// Places the popup in the vertical centre of the screen.
        /// </summary>
        protected override LayoutOptions GetVerticalOptions()
        {
            return LayoutOptions.Center;
        }

        private ICommand GoToEditorCommand => CommandHelper.Create(OnGoToEditor);

        private async Task OnGoToEditor()
        {
            DismissCommand.Execute(null);

            // Registered before GoToAsync so the note is stored under NoteKey by the time the
            // editor page is reached.
            NavigationHelper.Add(nameof(NoteEditorPage), NoteEditorPage.NoteKey, _dto);
            await Shell.Current.GoToAsync(nameof(NoteEditorPage));
        }
    }
}
