/*
 * Image that reapplies the toolkit tint effect whenever its bindable TintColor changes, so the
 * tint follows bindings.
 */
using Xamarin.CommunityToolkit.Effects;
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Controls {
	public class TintedImage : Image {
		public static readonly BindableProperty TintColorProperty = Xamarin.Forms.BindableProperty.Create(
			nameof(TintColor), typeof(Xamarin.Forms.Color), typeof(TintedImage), null, Xamarin.Forms.BindingMode.OneWay);

		public Xamarin.Forms.Color TintColor {
			get => (Xamarin.Forms.Color)GetValue(TintColorProperty);
			set => SetValue(TintColorProperty, value);
		}

		/// <summary>
		/// Every property change still reaches the base class. Only a TintColor change also sets
		/// the effect's tint to the new colour.
		/// </summary>
		protected override void OnPropertyChanged(string propertyName = null) {
			if (propertyName == nameof(TintColor))
				IconTintColorEffect.SetTintColor(this, TintColor);

			base.OnPropertyChanged(propertyName);
		}
	}
}
