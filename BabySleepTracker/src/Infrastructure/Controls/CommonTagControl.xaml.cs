/*
 * Shows a bordered tag whose label text and theme-aware colors follow two bindable properties.
 * Text is copied straight into the inner label. ColorModel supplies a background for the light and
 * dark themes, and the label's text color for each theme is derived from that theme's background.
 */
using BabySleepTracker.Infrastructure.Controls.Renderers;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Infrastructure.Controls
{
	public partial class CommonTagControl : Border
	{
		public static readonly BindableProperty TextProperty =
			BindableProperty.Create(
				nameof(Text), typeof(string), typeof(CommonTagControl), default(string));

		public static readonly BindableProperty ColorModelProperty =
			BindableProperty.Create(
				nameof(ColorModel), typeof(LightDarkModel), typeof(CommonTagControl), default(LightDarkModel));

		public CommonTagControl()
		{
			InitializeComponent();
		}

		public string Text
		{
			get { return (string)GetValue(TextProperty); }
			set { SetValue(TextProperty, value); }
		}

		public LightDarkModel ColorModel
		{
			get { return (LightDarkModel)GetValue(ColorModelProperty); }
			set { SetValue(ColorModelProperty, value); }
		}

		protected override void OnPropertyChanged(string propertyName = null)
		{
			if (propertyName == nameof(Text))
			{
				lbl.Text = Text;
			}
			else if (propertyName == nameof(ColorModel))
			{
				// The border takes the light color under the light app theme and the dark color
				// under the dark theme.
				this.SetAppThemeColor(BackgroundColorProperty, ColorModel.Light, ColorModel.Dark);
				// The text color for each theme is computed from the background it sits on, so the
				// text stays readable on both.
				lbl.SetAppThemeColor(
					Label.TextColorProperty,
					ThemeColorsHelper.GetTextColorByColor(ColorModel.Light),
					ThemeColorsHelper.GetTextColorByColor(ColorModel.Dark));
			}

			base.OnPropertyChanged(propertyName);
		}
	}
}
