/*
 * Fills a popup from an InformationPopupConfig (title, message and an optional confirm button that
 * runs the inherited DismissCommand) and centres it vertically.
 */
using BabySleepTracker.Features.Popups.Models;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Features.Popups.Common
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InformationPopup
    {
        public InformationPopup(InformationPopupConfig config)
            : base()
        {
            InitializeComponent();
            SetContentAppearance(ctrlContent);
            ctrlTitle.Text = config.Title;
            lblMessage.Text = config.Message;
            // When WithButton is false the button is only hidden, and its command and text are
            // still set.
            btnConfirm.IsVisible = config.WithButton;
            btnConfirm.Command = DismissCommand;
            btnConfirm.Text = config.AcceptText;
        }

        /// <summary>
        /// Replaces the base class's vertical placement.
        /// </summary>
        protected override LayoutOptions GetVerticalOptions()
        {
            return LayoutOptions.Center;
        }
    }
}
