// Stand-in for XamarinForms.Core.Controls.Renderers.CustomLabel and FontWeightTypeEnum (the
// maker's framework): a label whose FontWeight sets its font attributes.
using Xamarin.Forms;

namespace XamarinForms.Core.Controls.Renderers;

public enum FontWeightTypeEnum
{
    Regular,
    Bold
}

public class CustomLabel : Label
{
    public static readonly BindableProperty FontWeightProperty =
        BindableProperty.Create(nameof(FontWeight), typeof(FontWeightTypeEnum), typeof(CustomLabel), FontWeightTypeEnum.Regular,
            propertyChanged: (b, _, n) => ((Label)b).FontAttributes =
                (FontWeightTypeEnum)n == FontWeightTypeEnum.Bold ? FontAttributes.Bold : FontAttributes.None);

    public FontWeightTypeEnum FontWeight
    {
        get => (FontWeightTypeEnum)GetValue(FontWeightProperty);
        set => SetValue(FontWeightProperty, value);
    }
}
