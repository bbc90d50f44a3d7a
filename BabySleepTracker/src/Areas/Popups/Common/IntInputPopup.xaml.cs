/*
 * Shows a popup that asks for an integer, binding its cancel and confirm buttons to the base
 * class's dismiss and confirm commands and passing the config to its view model.
 */
using BabySleepTracker.Areas.Popups.Models;
using BabySleepTracker.Infrastructure.Controls.Popups;

namespace BabySleepTracker.Areas.Popups.Common
{
    public partial class IntInputPopup : PopupBaseWithResult<int>
    {
        public IntInputPopup(IntInputPopupConfig config)
        {
            // Builds the named controls used below, so this call must come first.
            InitializeComponent();

            SetContentAppearance(ctrlContent);

            ctrlTitle.Text = config.Title;

            btnCancel.Command = DismissCommand;
            btnConfirm.Command = ConfirmCommand;
            
            ((IntInputPopupViewModel)BindingContext).Init(config);
        }

        /// <summary>
        /// Centers the popup vertically on screen.
        /// </summary>
        protected override Xamarin.Forms.LayoutOptions GetVerticalOptions()
        {
            return Xamarin.Forms.LayoutOptions.Center;
        }
    }

}
