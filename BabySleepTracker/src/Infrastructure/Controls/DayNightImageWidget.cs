/*
 * Shows the day or night icon, tinted with a colour pair that follows the system light or dark
 * theme. IsNight picks the icon and the day or night colours, while IsPast swaps the tint for the
 * secondary-text colours. Build runs in the constructor and again whenever either property
 * changes, so the icon and the tint are always recomputed together.
 */
using BabySleepTracker.Resources;
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Controls
{
    public sealed class DayNightImageWidget : TintedImage
    {
        public static readonly BindableProperty IsNightProperty = BindableProperty.Create(nameof(IsNight), typeof(bool), typeof(DayNightImageWidget), false);
        public static readonly BindableProperty IsPastProperty = BindableProperty.Create(nameof(IsPast), typeof(bool), typeof(DayNightImageWidget), false);

        /// <summary>
        /// Both defaults are false and raise no change event, so this call is what gives a new
        /// widget the day icon in day colours.
        /// </summary>
        public DayNightImageWidget() => Build();

        public bool IsNight
        {
            get
            {
                return (bool)GetValue(IsNightProperty);
            }
            set
            {
                SetValue(IsNightProperty, value);
            }
        }

        public bool IsPast
        {
            get
            {
                return (bool)GetValue(IsPastProperty);
            }
            set
            {
                SetValue(IsPastProperty, value);
            }
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            if (
                propertyName == IsNightProperty.PropertyName ||
                propertyName == IsPastProperty.PropertyName
                )
            {
                Build();
            }
            base.OnPropertyChanged(propertyName);
        }

        private void Build()
        {
            this.Source = IsNight ? Icons.NightIcon : Icons.DayIcon;

            Color light;
            Color dark;
            // IsPast changes only the tint, not the icon: IsNight true with IsPast true gives the
            // night icon in secondary-text colours.
            if (!IsPast)
            {
                light = IsNight ? Colors.NightLight : Colors.DayLight;
                dark = IsNight ? Colors.NightDark : Colors.DayDark;
            }
            else
            {
                light = Colors.SecondaryTextLight;
                dark = Colors.SecondaryTextDark;
            }

            this.SetAppThemeColor(TintedImage.TintColorProperty, light, dark);
        }
    }
}
