/*
 * Shows a popup whose title, message and optional button text come from an InformationPopupConfig,
 * with the button bound to the base class's DismissCommand.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Areas.Popups.Models;

namespace BabySleepTracker.Areas.Popups.Common
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InformationPopup : Infrastructure.Controls.Popups.PopupBase
    {
        public InformationPopup(InformationPopupConfig config)
        {
            // Must run before the next lines, which use the XAML-created controls.
            InitializeComponent();
            SetContentAppearance(ctrlContent);

            ctrlTitle.Text = config.Title;
            lblMessage.Text = config.Message;

            // When WithButton is false the button is hidden, but its command and text are still
            // set.
            btnConfirm.IsVisible = config.WithButton;
            btnConfirm.Command = DismissCommand;
            btnConfirm.Text = config.AcceptText;
        }

        /// <summary>
        /// Centers the popup vertically.
        /// </summary>
        protected override LayoutOptions GetVerticalOptions()
            => LayoutOptions.Center;
    }
}
