/*
 * Base of the views that build their content only when LoadView is first called.
 */
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Controls
{
    public abstract class ALazyView : ContentView, ILazyView
    {
        public static readonly BindableProperty AccentColorProperty =
            BindableProperty.Create(nameof(AccentColor), typeof(Color), typeof(ALazyView), Color.Default);

        public Color AccentColor
        {
            get => (Color)GetValue(AccentColorProperty);
            set => SetValue(AccentColorProperty, value);
        }

        public bool IsLoaded { get; protected set; }

        public abstract void LoadView();
    }
}
