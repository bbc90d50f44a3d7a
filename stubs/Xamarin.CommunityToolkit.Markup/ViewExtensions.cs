// Stands in for Xamarin.CommunityToolkit.Markup's view helpers: layout options, margins and
// size requests set in fluent style, each returning the view it was called on.
using Xamarin.Forms;

namespace Xamarin.CommunityToolkit.Markup;

public static class ViewExtensions
{
    public static TView Center<TView>(this TView view) where TView : View
        => view.CenterHorizontal().CenterVertical();

    public static TView CenterHorizontal<TView>(this TView view) where TView : View
    {
        view.HorizontalOptions = LayoutOptions.Center;
        return view;
    }

    public static TView CenterVertical<TView>(this TView view) where TView : View
    {
        view.VerticalOptions = LayoutOptions.Center;
        return view;
    }

    public static TView End<TView>(this TView view) where TView : View
    {
        view.HorizontalOptions = LayoutOptions.End;
        return view;
    }

    public static TView CenterExpand<TView>(this TView view) where TView : View
    {
        view.HorizontalOptions = LayoutOptions.CenterAndExpand;
        view.VerticalOptions = LayoutOptions.CenterAndExpand;
        return view;
    }

    public static TView FillExpandVertical<TView>(this TView view) where TView : View
    {
        view.VerticalOptions = LayoutOptions.FillAndExpand;
        return view;
    }

    public static TView Margin<TView>(this TView view, Thickness margin) where TView : View
    {
        view.Margin = margin;
        return view;
    }

    public static TView Margin<TView>(this TView view, double horizontal, double vertical) where TView : View
        => view.Margin(new Thickness(horizontal, vertical));

    public static TView Margins<TView>(this TView view, double left = 0, double top = 0, double right = 0, double bottom = 0) where TView : View
        => view.Margin(new Thickness(left, top, right, bottom));

    public static TView Height<TView>(this TView view, double request) where TView : VisualElement
    {
        view.HeightRequest = request;
        return view;
    }

    public static TView Size<TView>(this TView view, double sizeRequest) where TView : VisualElement
    {
        view.WidthRequest = sizeRequest;
        view.HeightRequest = sizeRequest;
        return view;
    }
}
