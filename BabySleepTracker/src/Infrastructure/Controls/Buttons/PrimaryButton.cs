/*
 * Sets up a button with the shared corner radius, 16 by 10 padding, and primary background with
 * inverse text colors for each theme.
 */
using BabySleepTracker.Resources;
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Controls.Buttons
{
	public sealed class PrimaryButton : CustomButtonBase
	{
		public PrimaryButton()
		{
			CornerRadius = Dimensions.ContentFrameCorners;
			Padding = new Thickness(16, 10);

			this.SetAppThemeColor(NormalColorProperty, Colors.PrimaryLight, Colors.PrimaryDark);
			this.SetAppThemeColor(TextColorProperty, Colors.PrimaryInverseTextLight, Colors.PrimaryInverseTextDark);
		}
	}
}
