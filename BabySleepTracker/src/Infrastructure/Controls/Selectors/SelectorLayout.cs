/*
 * Drives the NormalColor that BorderWithTap uses as its resting colour. IsSelected, SelectedColor
 * and UnselectedColor all call UpdateColor, which copies one of the two colours into NormalColor.
 * The constructor supplies the corner radius and the theme-dependent colours.
 */
using BabySleepTracker.Infrastructure.Controls.Layouts;
using BabySleepTracker.Resources;
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Controls.Selectors
{
    /// <summary>
    /// Tappable frame of a selectable item: its resting colour is SelectedColor while IsSelected
    /// and UnselectedColor otherwise.
    /// </summary>
    public class SelectorLayout : BorderWithTap
    {
        /// <summary>
        /// Assigning the value IsSelected already has raises no change.
        /// </summary>
        public static readonly BindableProperty IsSelectedProperty = BindableProperty.Create(
            nameof(IsSelected), typeof(bool), typeof(SelectorLayout), false,
            propertyChanged: (b, _, _) => ((SelectorLayout)b).UpdateColor());

        public static readonly BindableProperty SelectedColorProperty = BindableProperty.Create(
            nameof(SelectedColor), typeof(Color), typeof(SelectorLayout), Color.Default,
            propertyChanged: (b, _, _) => ((SelectorLayout)b).UpdateColor());

        public static readonly BindableProperty UnselectedColorProperty = BindableProperty.Create(
            nameof(UnselectedColor), typeof(Color), typeof(SelectorLayout), Color.Default,
            propertyChanged: (b, _, _) => ((SelectorLayout)b).UpdateColor());

        // #### Life circle

        public SelectorLayout()
        {
            // Gives the frame the ContentFrameCorners value from Dimensions as its corner radius.
            CornerRadius = Dimensions.ContentFrameCorners;
            // The themed values replace the Color.Default defaults and change with the app theme.
            // Each change reruns UpdateColor, so the resting colour follows the theme.
            this.SetAppThemeColor(SelectedColorProperty, Colors.PrimaryOpacityLight, Colors.PrimaryOpacityDark);
            this.SetAppThemeColor(UnselectedColorProperty, Colors.InputLight, Colors.InputDark);
        }

        public bool IsSelected
        {
            get => (bool)GetValue(IsSelectedProperty);
            set => SetValue(IsSelectedProperty, value);
        }

        public Color SelectedColor
        {
            get => (Color)GetValue(SelectedColorProperty);
            set => SetValue(SelectedColorProperty, value);
        }

        public Color UnselectedColor
        {
            get => (Color)GetValue(UnselectedColorProperty);
            set => SetValue(UnselectedColorProperty, value);
        }

        private void UpdateColor()
        {
            // NormalColor is overwritten on every change, so a value assigned directly lasts only
            // until the next selection or colour change.
            NormalColor = IsSelected ? SelectedColor : UnselectedColor;
        }
    }
}
