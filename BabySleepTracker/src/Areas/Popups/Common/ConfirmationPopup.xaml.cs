/*
 * Builds a confirmation popup from a config object by copying its title, message and button
 * captions into the XAML controls and binding the two buttons to the base class's dismiss and
 * confirm commands.
 */
using BabySleepTracker.Areas.Popups.Models;
using BabySleepTracker.Infrastructure.Controls.Popups;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Areas.Popups.Common
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ConfirmationPopup : PopupBaseWithResult<bool>
    {
        public ConfirmationPopup(ConfirmationPopupConfig config)
        {
            InitializeComponent();

            // Must follow InitializeComponent, which is what assigns the named control
            // ctrlContent.
            SetContentAppearance(ctrlContent);

            ctrlTitle.Text = config.Title;
            lblMessage.Text = config.Message;

            btnCancel.Command = DismissCommand;
            btnCancel.Text = config.CancelText;

            btnConfirm.Command = ConfirmCommand;
            btnConfirm.Text = config.AcceptText;
        }

        /// <summary>
        /// Overrides the base layout hook so this popup sits vertically centered.
        /// </summary>
        protected override LayoutOptions GetVerticalOptions()
            => LayoutOptions.Center;
    }
}
