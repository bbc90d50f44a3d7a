/*
 * Two stacked labels built once from constructor arguments: a bold, single-line top text and an
 * optional smaller bottom text. Nothing is bindable, so different text needs a new widget.
 */
using BabySleepTracker.Infrastructure.Helpers;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Controls {
	public sealed class HoursAndMinutesWidget : StackLayout {
		public HoursAndMinutesWidget(string topText, string bottomText, bool withNorm) {
			this.Spacing = 0;

			Label topLbl = new Label {
				Text = topText,
				LineBreakMode = LineBreakMode.NoWrap
			}.Font(size: FontSizes.Body, bold: true);
			topLbl.PrimaryTextColor();
			this.Children.Add(topLbl);

			// Null or empty bottom text leaves only the top label. The negative top margin, one
			// value per platform, pulls the smaller line up under the first, and withNorm gives it
			// primary rather than secondary text colours.
			if (!string.IsNullOrEmpty(bottomText)) {
				Thickness offset = DeviceHelper.OnPlatform(
					new Thickness(0, -4, 0, 0),
					new Thickness(0, -6, 0, 0)
				);
				Label bottomLbl = new Label {
					Text = bottomText,
					LineBreakMode = LineBreakMode.TailTruncation
				}.FontSize(FontSizes.Smallest).Margin(offset);
				Color light = withNorm ? BabySleepTracker.Resources.Colors.PrimaryTextLight : BabySleepTracker.Resources.Colors.SecondaryTextLight;
				Color dark = withNorm ? BabySleepTracker.Resources.Colors.PrimaryTextDark : BabySleepTracker.Resources.Colors.SecondaryTextDark;
				bottomLbl.SetAppThemeColor(Label.TextColorProperty, light, dark);
				this.Children.Add(bottomLbl);
			}
		}
	}
}
