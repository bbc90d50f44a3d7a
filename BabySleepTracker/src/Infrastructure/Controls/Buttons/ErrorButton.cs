/*
 * Sets up a button with the shared corner radius, 16 by 10 padding, and separate light and dark
 * theme colors for its background and text.
 */
using BabySleepTracker.Resources;
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Controls.Buttons
{
	public sealed class ErrorButton : CustomButtonBase
	{
		public ErrorButton()
		{
			CornerRadius = Dimensions.ContentFrameCorners;
			Padding = new Thickness(16, 10);

			this.SetAppThemeColor(NormalColorProperty, Color.FromHex("#1FE54B3F"), Color.FromHex("#1FF84A36"));
			this.SetAppThemeColor(TextColorProperty, Color.FromHex("#E54B3F"), Color.FromHex("#F84A36"));
		}
	}
}
