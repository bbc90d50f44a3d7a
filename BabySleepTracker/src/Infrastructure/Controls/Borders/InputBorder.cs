/*
 * Border preset for input fields, with a background that follows the light or dark theme and
 * shared corner radius and padding from the resources.
 */
using BabySleepTracker.Resources;
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Controls.Borders
{
	public partial class InputBorder : Border
	{
        // #### Life circle

        public InputBorder()
		{
			this.SetAppThemeColor(BackgroundColorProperty, Colors.InputLight, Colors.InputDark);
			CornerRadius = Dimensions.ContentFrameCorners;
			Padding = Dimensions.InputLayoutPadding;
        }
    }
}
