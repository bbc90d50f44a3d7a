/*
 * Fills its background with a colour pair from a bindable LightDarkModel, picked by the current
 * theme.
 */
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Controls {
	public sealed class LightDarkIndicator : Border {
		/// <summary>
		/// The white/black default raises no change event, so the background stays unset until a
		/// model is assigned.
		/// </summary>
		public static readonly BindableProperty LightDarkColorProperty = BindableProperty.Create(nameof(LightDarkColor), typeof(LightDarkModel), typeof(LightDarkIndicator), new LightDarkModel());

		public LightDarkModel LightDarkColor {
			get {
				return (LightDarkModel)GetValue(LightDarkColorProperty);
			}
			set {
				SetValue(LightDarkColorProperty, value);
			}
		}

		protected override void OnPropertyChanged(string propertyName = null) {
			if (propertyName == LightDarkColorProperty.PropertyName) {
				if (LightDarkColor != null) {
					this.SetAppThemeColor(VisualElement.BackgroundColorProperty, LightDarkColor.Light, LightDarkColor.Dark);
				} else {
					this.SetAppThemeColor(VisualElement.BackgroundColorProperty, Color.Transparent, Color.Transparent);
				}
			}
			base.OnPropertyChanged(propertyName);
		}
	}
}
