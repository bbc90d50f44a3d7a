// Stand-in for XamarinForms.Core.Controls.Buttons.FlatButtonBase (the maker's framework): a flat,
// rounded frame in its NormalColor whose subclasses lay out Text in the grid Grd.
using Xamarin.Forms;

namespace XamarinForms.Core.Controls.Buttons;

/// <summary>
/// A shadowless Frame whose content is the grid Grd; setting NormalColor also sets BackgroundColor,
/// while Text and ButtonType take no effect in this class.
/// </summary>
public abstract class FlatButtonBase : Frame
{
    public static readonly BindableProperty TextProperty =
        BindableProperty.Create(nameof(Text), typeof(string), typeof(FlatButtonBase));

    public static readonly BindableProperty ButtonTypeProperty =
        BindableProperty.Create(nameof(ButtonType), typeof(ButtonType), typeof(FlatButtonBase), ButtonType.Normal);

    public static readonly BindableProperty NormalColorProperty =
        BindableProperty.Create(nameof(NormalColor), typeof(Color), typeof(FlatButtonBase), Color.Default,
            propertyChanged: (b, _, n) => ((FlatButtonBase)b).BackgroundColor = (Color)n);

    protected readonly Grid Grd = new();

    protected FlatButtonBase()
    {
        HasShadow = false;
        Content = Grd;
    }

    public string Text
    {
        get => (string)GetValue(TextProperty);
        set => SetValue(TextProperty, value);
    }

    public ButtonType ButtonType
    {
        get => (ButtonType)GetValue(ButtonTypeProperty);
        set => SetValue(ButtonTypeProperty, value);
    }

    public Color NormalColor
    {
        get => (Color)GetValue(NormalColorProperty);
        set => SetValue(NormalColorProperty, value);
    }
}
