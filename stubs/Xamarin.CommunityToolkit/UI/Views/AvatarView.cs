// Stands in for Xamarin.CommunityToolkit's AvatarView: a round badge of the given size showing a
// short text (initials) in a background colour. Drawn here as a Frame holding a Label.
using Xamarin.Forms;

namespace Xamarin.CommunityToolkit.UI.Views;

/// <summary>
/// The toolkit's AvatarView can also show an image set through its Source property; this stub has
/// no such property and shows only the text.
/// </summary>
public class AvatarView : ContentView
{
    public static readonly BindableProperty TextProperty =
        BindableProperty.Create(nameof(Text), typeof(string), typeof(AvatarView), string.Empty, propertyChanged: OnChanged);

    public static readonly BindableProperty ColorProperty =
        BindableProperty.Create(nameof(Color), typeof(Color), typeof(AvatarView), Color.Default, propertyChanged: OnChanged);

    public static readonly BindableProperty TextColorProperty =
        BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(AvatarView), Color.Default, propertyChanged: OnChanged);

    public static readonly BindableProperty SizeProperty =
        BindableProperty.Create(nameof(Size), typeof(double), typeof(AvatarView), 36d, propertyChanged: OnChanged);

    public static readonly BindableProperty FontSizeProperty =
        BindableProperty.Create(nameof(FontSize), typeof(double), typeof(AvatarView), 14d, propertyChanged: OnChanged);

    public static readonly BindableProperty FontAttributesProperty =
        BindableProperty.Create(nameof(FontAttributes), typeof(FontAttributes), typeof(AvatarView), FontAttributes.None, propertyChanged: OnChanged);

    readonly Frame _frame;
    readonly Label _label;

    public AvatarView()
    {
        _label = new Label { HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center };
        _frame = new Frame { Padding = 0, HasShadow = false, Content = _label };
        Content = _frame;
        Update();
    }

    public string Text
    {
        get => (string)GetValue(TextProperty);
        set => SetValue(TextProperty, value);
    }

    public Color Color
    {
        get => (Color)GetValue(ColorProperty);
        set => SetValue(ColorProperty, value);
    }

    public Color TextColor
    {
        get => (Color)GetValue(TextColorProperty);
        set => SetValue(TextColorProperty, value);
    }

    public double Size
    {
        get => (double)GetValue(SizeProperty);
        set => SetValue(SizeProperty, value);
    }

    public double FontSize
    {
        get => (double)GetValue(FontSizeProperty);
        set => SetValue(FontSizeProperty, value);
    }

    public FontAttributes FontAttributes
    {
        get => (FontAttributes)GetValue(FontAttributesProperty);
        set => SetValue(FontAttributesProperty, value);
    }

    static void OnChanged(BindableObject bindable, object oldValue, object newValue) => ((AvatarView)bindable).Update();

    void Update()
    {
        _label.Text = Text;
        _label.TextColor = TextColor;
        _label.FontSize = FontSize;
        _label.FontAttributes = FontAttributes;
        _frame.BackgroundColor = Color;
        _frame.WidthRequest = _frame.HeightRequest = Size;
        _frame.CornerRadius = (float)(Size / 2);
    }
}
