/*
 * Grid subclass whose constructor loads its child layout from the paired XAML markup.
 */
using Xamarin.Forms;

namespace BabySleepTracker.Features.UserProfile.Widget
{
	public partial class RegistrationAndLoginWidget : Grid
	{
		public RegistrationAndLoginWidget()
		{
			InitializeComponent();
		}
	}
}
