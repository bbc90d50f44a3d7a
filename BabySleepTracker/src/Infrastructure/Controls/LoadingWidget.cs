/*
 * Rounded, themed box around an activity indicator that is shown and spinning only while IsRunning
 * is true. SetState is the one place that applies IsRunning; it is called from the constructor and
 * on every change of the property.
 */
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Resources;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Controls
{
    public sealed class LoadingWidget : Border
    {
        public static readonly BindableProperty IsRunningProperty = BindableProperty.Create(nameof(IsRunning), typeof(bool), typeof(LoadingWidget), false);
        private readonly ActivityIndicator _indicator;
        public LoadingWidget()
        {
            this.Center();
            // Not input-transparent, so while it is shown the box itself receives touches.
            this.InputTransparent = false;
            // The padding here and the indicator size below each take one of two platform-specific
            // values.
            this.Padding = (int)DeviceHelper.OnPlatform(4, 8);
            this.CornerRadius = 12;
            this.SetAppThemeColor(BackgroundColorProperty, Colors.InputLight, Colors.InputDark);
            this.SetAppThemeColor(Frame.BorderColorProperty, Color.FromHex("#D0D1D6"), Color.FromHex("#5A547F"));

            _indicator = new ActivityIndicator
            {
                IsRunning = false
            }.Size((int)DeviceHelper.OnPlatform(40, 28)).Center();
            _indicator.SetAppThemeColor(ActivityIndicator.ColorProperty, Colors.AccentLight, Colors.AccentDark);
            this.Content = _indicator;
            // IsRunning defaults to false and raises no change event, so this call is what hides
            // the box at first.
            SetState();
        }


        public bool IsRunning
        {
            get
            {
                return (bool)GetValue(IsRunningProperty);
            }
            set
            {
                SetValue(IsRunningProperty, value);
            }
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            if (propertyName == IsRunningProperty.PropertyName)
            {
                SetState();
            }
            base.OnPropertyChanged(propertyName);
        }

        private void SetState()
        {
            // Both follow the same value, so the box is visible only while the indicator is
            // spinning.
            this.IsVisible = this.IsRunning;
            _indicator.IsRunning = this.IsRunning;
        }
    }
}
