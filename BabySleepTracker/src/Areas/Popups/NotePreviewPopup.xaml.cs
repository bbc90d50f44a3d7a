/*
 * Shows one day note in a vertically centered popup, with its date as the title and its text as
 * the body. Cancel only closes the popup. Confirm closes it, stores the note for the editor page
 * and then navigates there by route name.
 */
using BabySleepTracker.Areas.DayNotes.Editor;
using BabySleepTracker.Data.Models.Dto.DayNotes;
using BabySleepTracker.Infrastructure.Controls.Popups;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Navigation;
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Areas.Popups
{
    public partial class NotePreviewPopup : PopupBase
    {
        private readonly NoteDto _dto;
        public NotePreviewPopup( NoteDto dto )
        {
            InitializeComponent();

            _dto = dto;
            SetContentAppearance( ctrlContent );
            ctrlTitle.Text = dto.Date.ToString( DateFormats.dd_MMMM );
            lblText.Text = dto.Text;

            btnCancel.Command = DismissCommand;
            btnConfirm.Command = GoToEditorCommand;
        }
        protected override LayoutOptions GetVerticalOptions()
        {
            return LayoutOptions.Center;
        }

        /// <summary>
        /// Each read builds a new command, but the constructor reads it only once.
        /// </summary>
        private ICommand GoToEditorCommand => CommandHelper.Create( OnGoToEditor );

        private async Task OnGoToEditor()
        {
            DismissCommand.Execute( null );
            // The note is registered under the editor's key before navigation starts, so the
            // editor page can fetch it when it opens.
            NavigationHelper.Add( nameof( NoteEditorPage ), NoteEditorPage.NoteKey, _dto );
            await Shell.Current.GoToAsync( nameof( NoteEditorPage ) );
        }
    }
}
