/*
 * ImageWidth and ImageHeight each copy their value into the inner image's WidthRequest or
 * HeightRequest when they change. Both default to -1, which in Xamarin.Forms means no request, so
 * the image keeps its own size until a value is set.
 */
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Controls.Buttons
{
    /// <summary>
    /// Image button whose image size is set by ImageWidth and ImageHeight.
    /// </summary>
    public class CustomImageButton : CustomImageButtonBase
    {
        /// <summary>
        /// The callback only runs on change, so the -1 default is never written to the image.
        /// </summary>
        public static readonly BindableProperty ImageWidthProperty = BindableProperty.Create(
            nameof(ImageWidth), typeof(double), typeof(CustomImageButton), -1d,
            propertyChanged: (b, _, n) => ((CustomImageButton)b).Image.WidthRequest = (double)n);

        public static readonly BindableProperty ImageHeightProperty = BindableProperty.Create(
            nameof(ImageHeight), typeof(double), typeof(CustomImageButton), -1d,
            propertyChanged: (b, _, n) => ((CustomImageButton)b).Image.HeightRequest = (double)n);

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
