/*
 * Builds an error popup from an ErrorPopupConfig by filling in its title, message and button text,
 * and the button closes the popup through the base class's DismissCommand.
 */
using BabySleepTracker.Features.Popups.Models;
using BabySleepTracker.Infrastructure.Controls.Popups;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace BabySleepTracker.Features.Popups.Common
{
    public partial class ErrorPopup : PopupBase
    {
        public ErrorPopup(ErrorPopupConfig config)
        {
            // InitializeComponent must run first, because it creates the named controls that the
            // following lines assign to.
            InitializeComponent();
            
            SetContentAppearance(ctrlContent);
            ctrlTitle.Text = config.Title;
            lblMessage.Text = config.Message;
            btnConfirm.Command = DismissCommand;
            btnConfirm.Text = config.AcceptText;
        }

        protected override LayoutOptions GetVerticalOptions()
        {
            return LayoutOptions.Center;
        }
    }
}
