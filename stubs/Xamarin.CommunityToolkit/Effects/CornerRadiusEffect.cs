// Stands in for Xamarin.CommunityToolkit's CornerRadiusEffect: the corner radius attached to a
// view. Without a native renderer the radius is only kept on the view.
using Xamarin.Forms;

namespace Xamarin.CommunityToolkit.Effects;

public static class CornerRadiusEffect
{
    public static readonly BindableProperty CornerRadiusProperty =
        BindableProperty.CreateAttached("CornerRadius", typeof(CornerRadius), typeof(CornerRadiusEffect), new CornerRadius());

    public static CornerRadius GetCornerRadius(BindableObject view) => (CornerRadius)view.GetValue(CornerRadiusProperty);

    public static void SetCornerRadius(BindableObject view, CornerRadius value) => view.SetValue(CornerRadiusProperty, value);
}
