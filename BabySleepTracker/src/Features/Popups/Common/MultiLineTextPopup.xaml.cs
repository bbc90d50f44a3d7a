/*
 * Shows a titled popup for editing multi-line text, returning a string result, with its cancel and
 * confirm buttons wired to the base popup's dismiss and confirm commands.
 */
using BabySleepTracker.Infrastructure.Controls.Popups;
using Xamarin.Forms;

namespace BabySleepTracker.Features.Popups.Common
{
    public partial class MultiLineTextPopup : PopupBaseWithResult<string>
    {
        public MultiLineTextPopup(string text, string title)
        {
            // Must run first: the named controls used below, and the cast to
            // MultiLineTextPopupViewModel, both require the XAML to have been loaded.
            InitializeComponent();
            SetContentAppearance(ctrlContent);
            ctrlTitle.Text = title;
            btnCancel.Command = DismissCommand;
            btnConfirm.Command = ConfirmCommand;

            ((MultiLineTextPopupViewModel)BindingContext).Init(text);
        }

        /// <summary>
        /// Centers the popup vertically on screen.
        /// </summary>
        protected override LayoutOptions GetVerticalOptions() => LayoutOptions.Center;
    }
}
