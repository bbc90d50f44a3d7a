/*
 * Builds a vertically centered popup that shows a title, hands the given text to its view model,
 * and binds its cancel and confirm buttons to the base class's dismiss and confirm commands.
 */
using BabySleepTracker.Infrastructure.Controls.Popups;
using BabySleepTracker.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Areas.Popups.Common
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MultiLineTextPopup : PopupBaseWithResult<string>
    {
        public MultiLineTextPopup(string text, string title)
        {
            InitializeComponent();
            
            SetContentAppearance(ctrlContent);
            
            ctrlTitle.Text = title;
            
            btnCancel.Command = DismissCommand;
            btnConfirm.Command = ConfirmCommand;

            ((MultiLineTextPopupViewModel)BindingContext).Init(text);
        }

        protected override LayoutOptions GetVerticalOptions() => LayoutOptions.Center;
    }
}
