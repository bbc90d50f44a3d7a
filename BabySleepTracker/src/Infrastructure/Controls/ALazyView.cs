using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Controls
{
    /// <summary>
    /// Base of the lazy views: empty until LoadView builds the content.
    /// </summary>
    public abstract class ALazyView : ContentView, ILazyView
    {
        public static readonly BindableProperty AccentColorProperty = BindableProperty.Create(
            nameof(AccentColor), typeof(Color), typeof(ALazyView), Color.Accent);

        public Color AccentColor
        {
            get => (Color)GetValue(AccentColorProperty);
            set => SetValue(AccentColorProperty, value);
        }

        public bool IsLoaded { get; protected set; }

        public abstract void LoadView();
    }
}
