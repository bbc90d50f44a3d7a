/*
 * Popup that shows a title over an integer input, hooks its cancel and confirm buttons to the
 * inherited dismiss and confirm commands, and passes its config to the view model.
 */
using BabySleepTracker.Features.Popups.Models;
using BabySleepTracker.Infrastructure.Controls.Popups;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Features.Popups.Common
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class IntInputPopup : PopupBaseWithResult<int>
    {
        public IntInputPopup(IntInputPopupConfig config)
        {
            // Must run first, because the named controls used below are only assigned here.
            InitializeComponent();
            SetContentAppearance(ctrlContent);

            ctrlTitle.Text = config.Title;
            btnCancel.Command = DismissCommand;
            btnConfirm.Command = ConfirmCommand;

            ((IntInputPopupViewModel)BindingContext).Init(config);
        }

        /// <summary>
        /// Centers the popup vertically.
        /// </summary>
        protected override LayoutOptions GetVerticalOptions() => LayoutOptions.Center;
    }
}
