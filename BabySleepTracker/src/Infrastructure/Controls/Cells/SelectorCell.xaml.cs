/*
 * Builds the selector cell from its XAML, then gives its label a platform-dependent font size and
 * medium weight.
 */
using BabySleepTracker.Infrastructure.Controls.Renderers;
using BabySleepTracker.Infrastructure.Controls.Selectors;
using BabySleepTracker.Infrastructure.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Infrastructure.Controls.Cells
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class SelectorCell
	{
		public SelectorCell()
		{
			// Must run before the label settings below, since it creates lbl.
			InitializeComponent();
			lbl.FontSize = DeviceHelper.OnPlatform<double>(FontHelper.PrimaryTextFontSize, FontHelper.CaptionFontSize);
			lbl.FontWeight = FontWeightTypeEnum.Medium;
		}
	}
}
