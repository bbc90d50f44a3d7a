/*
 * Base class for image buttons that inherit tap handling and the press animation from
 * BorderWithTap. The constructor makes a centred TintedImage the frame's content. Source and
 * TintColor copy their values into that image when they change. The image is protected, so
 * subclasses can size or restyle it, as CustomImageButton does with its width and height.
 */
using BabySleepTracker.Infrastructure.Controls.Layouts;
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Controls.Buttons
{
    /// <summary>
    /// Tappable frame showing the image Source tinted with TintColor.
    /// </summary>
    public abstract class CustomImageButtonBase : BorderWithTap
    {
        /// <summary>
        /// The callbacks write into Image, which the constructor has already created by the time
        /// any value can be set.
        /// </summary>
        public static readonly BindableProperty SourceProperty = BindableProperty.Create(
            nameof(Source), typeof(ImageSource), typeof(CustomImageButtonBase),
            propertyChanged: (b, _, n) => ((CustomImageButtonBase)b).Image.Source = (ImageSource)n);

        public static readonly BindableProperty TintColorProperty = BindableProperty.Create(
            nameof(TintColor), typeof(Color), typeof(CustomImageButtonBase), Color.Default,
            propertyChanged: (b, _, n) => ((CustomImageButtonBase)b).Image.TintColor = (Color)n);

        // fields
        protected readonly TintedImage Image;

        // #### Life circle

        protected CustomImageButtonBase()
        {
            // Centring keeps a sized image in the middle of the frame's padding instead of
            // stretching it.
            Image = new TintedImage { HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center };
            Content = Image;
        }

        public ImageSource Source
        {
            get => (ImageSource)GetValue(SourceProperty);
            set => SetValue(SourceProperty, value);
        }

        public Color TintColor
        {
            get => (Color)GetValue(TintColorProperty);
            set => SetValue(TintColorProperty, value);
        }
    }
}
