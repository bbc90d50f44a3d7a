/*
 * A Grid-based header for a stats cell, built from its XAML by InitializeComponent, exposing Text
 * and IsInFavorites as bindable properties so they can be set from markup or data bindings.
 */
using BabySleepTracker.Infrastructure.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Areas.Stats.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StatsCellHeaderControl : Grid
    {
        /// <summary>
        /// Neither property has a default value or change callback, so Text starts as null and
        /// IsInFavorites as false.
        /// </summary>
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(StatsCellHeaderControl));
        public static readonly BindableProperty IsInFavoritesProperty = BindableProperty.Create(nameof(IsInFavorites), typeof(bool), typeof(StatsCellHeaderControl));

        public StatsCellHeaderControl()
        {
            InitializeComponent();
        }

        public string Text
        {
            // Reads through the BindableProperty store so bound values are returned.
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
