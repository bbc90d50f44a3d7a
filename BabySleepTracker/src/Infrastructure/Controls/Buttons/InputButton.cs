/*
 * Sets up a button with the shared corner radius, 16 by 10 padding, and input-style background and
 * secondary text colors for each theme.
 */
using BabySleepTracker.Resources;
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Controls.Buttons
{
	public class InputButton : CustomButtonBase
	{
		public InputButton()
		{
			CornerRadius = Dimensions.ContentFrameCorners;
			Padding = new Thickness(16, 10);

			this.SetAppThemeColor(NormalColorProperty, Colors.InputLight, Colors.InputDark);
			this.SetAppThemeColor(TextColorProperty, Colors.SecondaryTextLight, Colors.SecondaryTextDark);
		}
	}
}
