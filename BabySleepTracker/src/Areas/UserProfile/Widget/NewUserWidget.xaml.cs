/*
 * Grid view whose layout and child controls come from its XAML, compiled at build time.
 */
using BabySleepTracker.Areas.Settings.Auth;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Areas.UserProfile.Widget
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class NewUserWidget : Grid
	{
		public NewUserWidget()
		{
			// Builds the XAML-declared children; named elements stay null until this runs.
			InitializeComponent();
		}
	}
}
