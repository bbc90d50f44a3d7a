/*
 * Renders a compact bordered tag label whose text and colours follow the bindable Text and
 * ColorModel properties. Each change is pushed into the label from OnPropertyChanged. A new
 * ColorModel sets separate light-theme and dark-theme backgrounds, and ThemeColorsHelper picks a
 * text colour for each of those backgrounds.
 */
using BabySleepTracker.Infrastructure.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Infrastructure.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SmallTagWidget : Border
    {
        #region Properties
        public static readonly BindableProperty TextProperty =
            BindableProperty.Create(nameof(Text), typeof(string), typeof(SmallTagWidget));

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public static readonly BindableProperty ColorModelProperty =
            BindableProperty.Create(nameof(ColorModel), typeof(LightDarkModel), typeof(SmallTagWidget));

        public LightDarkModel ColorModel
        {
            get => (LightDarkModel)GetValue(ColorModelProperty);
            set => SetValue(ColorModelProperty, value);
        }
        #endregion

        public SmallTagWidget()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Handles only Text and ColorModel and passes every change on to the base implementation.
        /// A ColorModel value is assumed non-null, since its Light and Dark members are used
        /// without a check.
        /// </summary>
        protected override void OnPropertyChanged(string propertyName = null)
        {
            if (propertyName == TextProperty.PropertyName)
            {
                lbl.Text = Text;
            }
            else if (propertyName == ColorModelProperty.PropertyName)
            {
                this.SetAppThemeColor(VisualElement.BackgroundColorProperty, ColorModel.Light, ColorModel.Dark);
                lbl.SetAppThemeColor(Label.TextColorProperty,
                    ThemeColorsHelper.GetTextColorByColor(ColorModel.Light),
                    ThemeColorsHelper.GetTextColorByColor(ColorModel.Dark));
            }

            base.OnPropertyChanged(propertyName);
        }
    }
}
