/*
 * Sets up a button with the shared corner radius, 16 by 10 padding, and a primary-opacity
 * background with primary text for each theme.
 */
using BabySleepTracker.Resources;
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Controls.Buttons
{
	public sealed class SecondaryButton : CustomButtonBase
	{
		public SecondaryButton()
		{
			CornerRadius = Dimensions.ContentFrameCorners;
			Padding = new Thickness(16, 10);

			this.SetAppThemeColor(NormalColorProperty, Colors.PrimaryOpacityLight, Colors.PrimaryOpacityDark);
			this.SetAppThemeColor(TextColorProperty, Colors.PrimaryLight, Colors.PrimaryDark);
		}
	}
}
