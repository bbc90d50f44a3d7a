/*
 * Builds the profile panel from its XAML markup; bindings use whatever BindingContext the widget
 * receives.
 */
using Xamarin.Forms.Xaml;
using BabySleepTracker.Features.UserProfile.ViewModels;
using Xamarin.Forms;

namespace BabySleepTracker.Features.UserProfile.Widget
{
    public partial class UserProfileWidget: Grid
    {
        public UserProfileWidget ()
        {
			InitializeComponent ();
		}
	}
}
