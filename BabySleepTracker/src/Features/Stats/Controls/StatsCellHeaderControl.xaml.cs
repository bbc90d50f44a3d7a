/*
 * Exposes two bindable properties that the XAML layout binds to through the ctrlRoot reference:
 * Text fills the two-line title label, and IsInFavorites shows or hides the favorite icon.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Features.Stats.Controls
{
    public partial class StatsCellHeaderControl : Grid
    {
        /// <summary>
        /// With OneWay mode, values flow into the control from a consumer's binding and are never
        /// pushed back.
        /// </summary>
        public static readonly BindableProperty TextProperty = BindableProperty.Create(
            "Text",
            typeof(string),
            typeof(StatsCellHeaderControl),
            null,
            BindingMode.OneWay
        );

        public static readonly BindableProperty IsInFavoritesProperty = BindableProperty.Create(
            "IsInFavorites",
            typeof(bool),
            typeof(StatsCellHeaderControl),
            null,
            BindingMode.OneWay
        );

        public StatsCellHeaderControl()
        {
            // Builds the XAML children and their bindings to ctrlRoot.
            InitializeComponent();
        }

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public bool IsInFavorites
        {
            get => (bool)GetValue(IsInFavoritesProperty);
            set => SetValue(IsInFavoritesProperty, value);
        }
    }
}
