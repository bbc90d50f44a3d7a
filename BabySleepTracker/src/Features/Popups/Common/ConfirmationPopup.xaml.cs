/*
 * Shows a title, message and two buttons, and returns a bool result through its base popup class;
 * the constructor fills the text from the config and wires the buttons to the base class's
 * commands.
 */
using BabySleepTracker.Features.Popups.Models;
using Xamarin.Forms;

namespace BabySleepTracker.Features.Popups.Common
{
    public partial class ConfirmationPopup : BabySleepTracker.Infrastructure.Controls.Popups.PopupBaseWithResult<bool>
    {
        public ConfirmationPopup(ConfirmationPopupConfig config)
        {
            this.InitializeComponent();
            // Runs after InitializeComponent, which creates ctrlContent and the other named
            // controls.
            this.SetContentAppearance(ctrlContent);

            ctrlTitle.Text = config.Title;
            lblMessage.Text = config.Message;

            btnCancel.Command = DismissCommand;
            btnCancel.Text = config.CancelText;

            btnConfirm.Command = ConfirmCommand;
            btnConfirm.Text = config.AcceptText;
        }

        /// <summary>
        /// Centers the popup vertically.
        /// </summary>
        protected override LayoutOptions GetVerticalOptions() => LayoutOptions.Center;
    }
}
