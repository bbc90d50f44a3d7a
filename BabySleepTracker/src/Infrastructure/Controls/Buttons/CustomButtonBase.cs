using BabySleepTracker.Resources;
using BabySleepTracker.Infrastructure.Controls.Layouts;
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Controls.Buttons
{
    /// <summary>
    /// Tappable frame showing Text centred in TextColor; a style's BackgroundColor becomes its
    /// NormalColor so the press animation returns to it.
    /// </summary>
    public abstract class CustomButtonBase : BorderWithTap
    {
        public static readonly BindableProperty TextProperty = BindableProperty.Create(
            nameof(Text), typeof(string), typeof(CustomButtonBase),
            propertyChanged: (b, _, n) => ((CustomButtonBase)b)._lbl.Text = (string)n);

        public static readonly BindableProperty TextColorProperty = BindableProperty.Create(
            nameof(TextColor), typeof(Color), typeof(CustomButtonBase), Color.Default,
            propertyChanged: (b, _, n) => ((CustomButtonBase)b)._lbl.TextColor = (Color)n);

        // fields
        private readonly Label _lbl;

        // #### Life circle

        protected CustomButtonBase()
        {
            _lbl = new Label
            {
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                FontAttributes = FontAttributes.Bold
            };
            Content = _lbl;
        }

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public Color TextColor
        {
            get => (Color)GetValue(TextColorProperty);
            set => SetValue(TextColorProperty, value);
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            // While a tap animates the background, the colour is not the resting one.
            if (propertyName == BackgroundColorProperty.PropertyName && !IsBusy)
            {
                NormalColor = BackgroundColor;
            }
        }
    }

    /// <summary>
    /// Button whose colours come from its Style (or NormalColor and TextColor set on it).
    /// </summary>
    public class CustomButton : CustomButtonBase
    {
        public CustomButton()
        {
            CornerRadius = Dimensions.ContentFrameCorners;
            Padding = new Thickness(16, 10);
            this.SetAppThemeColor(TextColorProperty, Colors.PrimaryTextLight, Colors.PrimaryTextDark);
        }
    }
}
