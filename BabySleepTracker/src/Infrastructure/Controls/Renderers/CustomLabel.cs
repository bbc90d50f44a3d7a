using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Controls.Renderers
{
    /// <summary>
    /// Label with a FontWeight; Medium is drawn bold, Regular and Light as plain text.
    /// </summary>
    public class CustomLabel : Label
    {
        public static readonly BindableProperty FontWeightProperty = BindableProperty.Create(
            nameof(FontWeight), typeof(FontWeightTypeEnum), typeof(CustomLabel), FontWeightTypeEnum.Regular,
            propertyChanged: (b, _, n) => ((Label)b).FontAttributes =
                (FontWeightTypeEnum)n == FontWeightTypeEnum.Medium ? FontAttributes.Bold : FontAttributes.None);

        public FontWeightTypeEnum FontWeight
        {
            get => (FontWeightTypeEnum)GetValue(FontWeightProperty);
            set => SetValue(FontWeightProperty, value);
        }
    }
}
