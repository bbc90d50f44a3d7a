// Stands in for Xamarin.CommunityToolkit's IconTintColorEffect: the tint colour attached to an
// image or button. Without a native renderer the colour is only kept on the view.
using Xamarin.Forms;

namespace Xamarin.CommunityToolkit.Effects;

public static class IconTintColorEffect
{
    public static readonly BindableProperty TintColorProperty =
        BindableProperty.CreateAttached("TintColor", typeof(Color), typeof(IconTintColorEffect), Color.Default);

    public static Color GetTintColor(BindableObject view) => (Color)view.GetValue(TintColorProperty);

    public static void SetTintColor(BindableObject view, Color value) => view.SetValue(TintColorProperty, value);
}
