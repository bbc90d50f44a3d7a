/*
 * Shows a popup with a title, wires Cancel and Confirm to DismissCommand and ConfirmCommand, and
 * passes the starting text to its view model.
 */
using BabySleepTracker.Infrastructure.ExtensionMethods;
using BabySleepTracker.Infrastructure.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Areas.Popups.Common
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class SingleLineTextPopup
	{
		public SingleLineTextPopup(string text, string title)
		{
			// Must run before the lines below, which use the named controls it creates; the later
			// cast throws unless BindingContext is a SingleLineTextPopupViewModel.
			this.InitializeComponent();

			this.SetContentAppearance(this.ctrlContent);

			this.ctrlTitle.Text = title;
			this.btnCancel.Command = this.DismissCommand;
			this.btnConfirm.Command = this.ConfirmCommand;

			((SingleLineTextPopupViewModel)this.BindingContext).Init(text);
		}

		// --- Popup settings ---

		protected override LayoutOptions GetVerticalOptions() => LayoutOptions.Center;
	}
}
