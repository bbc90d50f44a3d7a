/*
 * Shows a place as a small rounded label. Text becomes the label's text, and ColorHex becomes the
 * background, with the text colour derived from that background. Both are bindable properties, and
 * OnPropertyChanged copies each change onto the inner label lbl declared in the XAML.
 */
using BabySleepTracker.Infrastructure.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Infrastructure.Widgets
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SmallPlaceWidget : Border
    {
        public static readonly BindableProperty TextProperty =
            BindableProperty.Create("Text", typeof(string), typeof(SmallPlaceWidget));

        public static readonly BindableProperty ColorHexProperty =
            BindableProperty.Create("ColorHex", typeof(string), typeof(SmallPlaceWidget));

        public SmallPlaceWidget()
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
        /// Every property change passes through here, including changes made by bindings that skip
        /// the CLR setters, so this is where new values reach the label. Other property names fall
        /// straight through to the base call.
        /// </summary>
        protected override void OnPropertyChanged(string propertyName = null)
        {
            if (propertyName == nameof(Text))
            {
                lbl.Text = Text;
            }
            else if (propertyName == nameof(ColorHex))
            {
                // The background must be set first, because the text colour on the next line is
                // computed from the new background.
                BackgroundColor = Color.FromHex(ColorHex);
                lbl.TextColor = this.BackgroundColor.GetTextColorByColor();
            }

            base.OnPropertyChanged(propertyName);
        }
    }
}
