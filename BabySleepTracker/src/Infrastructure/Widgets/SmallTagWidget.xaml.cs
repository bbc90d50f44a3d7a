/*
 * Shows a sleep tag the same way SmallPlaceWidget shows a place: a rounded label whose background
 * comes from ColorHex, with readable text on top. Changes to the bindable Text and ColorHex
 * properties reach the inner label lbl only through OnPropertyChanged.
 */
using BabySleepTracker.Infrastructure.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Infrastructure.Widgets
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SmallTagWidget : Border
    {
        public static readonly BindableProperty TextProperty =
            BindableProperty.Create("Text", typeof(string), typeof(SmallTagWidget));

        public static readonly BindableProperty ColorHexProperty =
            BindableProperty.Create("ColorHex", typeof(string), typeof(SmallTagWidget));

        public SmallTagWidget()
        {
            InitializeComponent();
        }

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set
            {
                SetValue(TextProperty, value);
            }
        }

        public string ColorHex
        {
            get { return (string)GetValue(ColorHexProperty); }
            set
            {
                SetValue(ColorHexProperty, value);
            }
        }

        /// <summary>
        /// Bindings set values through SetValue without calling the CLR setters, so the label is
        /// kept in sync here rather than in the setters.
        /// </summary>
        protected override void OnPropertyChanged(string propertyName = null)
        {
            if (propertyName == nameof(Text))
            {
                lbl.Text = Text;
            }
            else if (propertyName == nameof(ColorHex))
            {
                // The order matters, because GetTextColorByColor reads the background that was
                // just assigned.
                BackgroundColor = Color.FromHex(ColorHex);
                lbl.TextColor = this.BackgroundColor.GetTextColorByColor();
            }

            base.OnPropertyChanged(propertyName);
        }
    }
}
