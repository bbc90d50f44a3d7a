/*
 * All three bindable properties share UpdateColor as their change handler, so TextColor is
 * recomputed whichever one changes. The themed colours set in the constructor keep it following
 * the app's light or dark theme.
 */
using BabySleepTracker.Infrastructure.Controls.Renderers;
using BabySleepTracker.Resources;
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Controls.Selectors
{
    /// <summary>
    /// Label of a selectable item: its text colour is SelectedTextColor while IsSelected and
    /// UnselectedTextColor otherwise.
    /// </summary>
    public class SelectorLabel : CustomLabel
    {
        /// <summary>
        /// Assigning the value IsSelected already has raises no change and leaves TextColor alone.
        /// </summary>
        public static readonly BindableProperty IsSelectedProperty = BindableProperty.Create(
            nameof(IsSelected), typeof(bool), typeof(SelectorLabel), false,
            propertyChanged: (b, _, _) => ((SelectorLabel)b).UpdateColor());

        public static readonly BindableProperty SelectedTextColorProperty = BindableProperty.Create(
            nameof(SelectedTextColor), typeof(Color), typeof(SelectorLabel), Color.Default,
            propertyChanged: (b, _, _) => ((SelectorLabel)b).UpdateColor());

        public static readonly BindableProperty UnselectedTextColorProperty = BindableProperty.Create(
            nameof(UnselectedTextColor), typeof(Color), typeof(SelectorLabel), Color.Default,
            propertyChanged: (b, _, _) => ((SelectorLabel)b).UpdateColor());

        // #### Life circle

        public SelectorLabel()
        {
            // The themed values replace the Color.Default defaults. Each theme switch changes
            // these properties and so reruns UpdateColor with the new colour.
            this.SetAppThemeColor(SelectedTextColorProperty, Colors.PrimaryLight, Colors.PrimaryDark);
            this.SetAppThemeColor(UnselectedTextColorProperty, Colors.PrimaryTextLight, Colors.PrimaryTextDark);
        }

        public bool IsSelected
        {
            get => (bool)GetValue(IsSelectedProperty);
            set => SetValue(IsSelectedProperty, value);
        }

        public Color SelectedTextColor
        {
            get => (Color)GetValue(SelectedTextColorProperty);
            set => SetValue(SelectedTextColorProperty, value);
        }

        public Color UnselectedTextColor
        {
            get => (Color)GetValue(UnselectedTextColorProperty);
            set => SetValue(UnselectedTextColorProperty, value);
        }

        private void UpdateColor()
        {
            // TextColor is rewritten on every change, so a TextColor set directly on the label
            // lasts only until the next selection or colour change.
            TextColor = IsSelected ? SelectedTextColor : UnselectedTextColor;
        }
    }
}
