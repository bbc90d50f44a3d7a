// Stands in for Xamarin.CommunityToolkit.Markup's element helpers: padding, fonts and text
// set in fluent style, each returning the element it was called on.
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Xamarin.CommunityToolkit.Markup;

public static class ElementExtensions
{
    public static TLayout Padding<TLayout>(this TLayout layout, Thickness padding)
        where TLayout : Layout
    {
        layout.Padding = padding;
        return layout;
    }

    public static TLayout Paddings<TLayout>(this TLayout layout, double left = 0, double top = 0, double right = 0, double bottom = 0)
        where TLayout : Layout
    {
        layout.Padding = new Thickness(left, top, right, bottom);
        return layout;
    }

    public static Label Paddings(this Label label, double left = 0, double top = 0, double right = 0, double bottom = 0)
    {
        label.Padding = new Thickness(left, top, right, bottom);
        return label;
    }

    // Every font element (Label, Span, Button, ...) shares the one FontSize and FontAttributes property.
    public static TFont FontSize<TFont>(this TFont fontElement, double size)
        where TFont : BindableObject, IFontElement
    {
        fontElement.SetValue(Label.FontSizeProperty, size);
        return fontElement;
    }

    public static TFont Font<TFont>(this TFont fontElement, double? size = null, bool? bold = null)
        where TFont : BindableObject, IFontElement
    {
        if (size.HasValue)
            fontElement.SetValue(Label.FontSizeProperty, size.Value);
        if (bold.HasValue)
            fontElement.SetValue(Label.FontAttributesProperty, bold.Value
                ? fontElement.FontAttributes | FontAttributes.Bold
                : fontElement.FontAttributes & ~FontAttributes.Bold);
        return fontElement;
    }

    /// <summary>
    /// Sets the text colour for the light and the dark theme.
    /// </summary>
    public static TFont TextColor<TFont>(this TFont fontElement, Color light, Color dark)
        where TFont : BindableObject, IFontElement
    {
        fontElement.SetAppThemeColor(Label.TextColorProperty, light, dark);
        return fontElement;
    }

    public static TSpan Text<TSpan>(this TSpan span, string text)
        where TSpan : Span
    {
        span.Text = text;
        return span;
    }

    public static TLabel TextCenter<TLabel>(this TLabel label)
        where TLabel : Label
    {
        label.HorizontalTextAlignment = TextAlignment.Center;
        label.VerticalTextAlignment = TextAlignment.Center;
        return label;
    }
}
