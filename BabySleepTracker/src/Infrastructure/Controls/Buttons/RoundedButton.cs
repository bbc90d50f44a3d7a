/*
 * A fixed 56-unit circle, right-aligned, with a primary-coloured background and its image tinted
 * in the inverse text colour. ImageSourceProperty is the same object as SourceProperty, so
 * ImageSource and Source read and write one value.
 */
using BabySleepTracker.Resources;
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Controls.Buttons
{
    /// <summary>
    /// Round primary-coloured button showing ImageSource, such as the add button above a list.
    /// </summary>
    public sealed class RoundedButton : CustomImageButtonBase
    {
        private const double Size = 56;

        public static readonly BindableProperty ImageSourceProperty = SourceProperty;

        // #### Life circle

        public RoundedButton()
        {
            WidthRequest = Size;
            HeightRequest = Size;
            // Half of 56 gives a radius of 28, which turns the square into a full circle.
            CornerRadius = (float)(Size / 2);
            // A padding of 16 on each side leaves a 24-unit square for the image.
            Padding = new Thickness(16);
            HorizontalOptions = LayoutOptions.End;
            this.SetAppThemeColor(NormalColorProperty, Colors.PrimaryLight, Colors.PrimaryDark);
            this.SetAppThemeColor(TintColorProperty, Colors.PrimaryInverseTextLight, Colors.PrimaryInverseTextDark);
        }

        public ImageSource ImageSource
        {
            get => Source;
            set => Source = value;
        }
    }
}
