using BabySleepTracker.Resources;
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Controls.Borders
{
    public partial class InputBorder
    {
        /// <summary>
        /// Draws the input colour as the outline instead of the fill, for a border on a transparent
        /// background.
        /// </summary>
        public static readonly BindableProperty InvertedStrokeProperty = BindableProperty.Create(
            nameof(InvertedStroke), typeof(bool), typeof(InputBorder), false,
            propertyChanged: (b, _, n) =>
            {
                var border = (InputBorder)b;
                if ((bool)n)
                {
                    border.SetAppThemeColor(BorderColorProperty, Colors.InputLight, Colors.InputDark);
                }
                else
                {
                    border.BorderColor = Color.Default;
                }
            });

        public bool InvertedStroke
        {
            get => (bool)GetValue(InvertedStrokeProperty);
            set => SetValue(InvertedStrokeProperty, value);
        }
    }
}
