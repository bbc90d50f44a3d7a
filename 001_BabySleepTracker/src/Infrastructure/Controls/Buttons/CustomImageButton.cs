/*
 * An image button whose colours come from the markup; ImageWidth and ImageHeight size its image.
 */
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Controls.Buttons
{
    public class CustomImageButton : CustomImageButtonBase
    {
        public static readonly BindableProperty ImageWidthProperty = BindableProperty.Create(
            nameof(ImageWidth), typeof(double), typeof(CustomImageButton), -1d,
            propertyChanged: (b, _, n) => ((View)((CustomImageButton)b).Content).WidthRequest = (double)n);

        public static readonly BindableProperty ImageHeightProperty = BindableProperty.Create(
            nameof(ImageHeight), typeof(double), typeof(CustomImageButton), -1d,
            propertyChanged: (b, _, n) => ((View)((CustomImageButton)b).Content).HeightRequest = (double)n);

        public double ImageWidth
        {
            get => (double)GetValue(ImageWidthProperty);
            set => SetValue(ImageWidthProperty, value);
        }

        public double ImageHeight
        {
            get => (double)GetValue(ImageHeightProperty);
            set => SetValue(ImageHeightProperty, value);
        }
    }
}
