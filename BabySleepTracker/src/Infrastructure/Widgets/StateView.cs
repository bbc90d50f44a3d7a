/*
 * Content view that swaps between ActiveView and PlaceholderView according to IsActive. Any change
 * to one of those three bindable properties recomputes Content in OnPropertyChanged, so the order
 * in which they are set does not matter.
 */
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Widgets;

public sealed class StateView : ContentView
{
    public static readonly BindableProperty IsActiveProperty =
        BindableProperty.Create(
          propertyName: nameof(IsActive),
          returnType: typeof(bool),
          declaringType: typeof(StateView),
          defaultValue: default(bool));

    public static readonly BindableProperty ActiveViewProperty =
        BindableProperty.Create(
          propertyName: nameof(ActiveView),
          returnType: typeof(View),
          declaringType: typeof(StateView),
          defaultValue: default(View));

    public static readonly BindableProperty PlaceholderViewProperty =
        BindableProperty.Create(
          propertyName: nameof(PlaceholderView),
          returnType: typeof(View),
          declaringType: typeof(StateView),
          defaultValue: default(View));

    /// <summary>
    /// At construction, PlaceholderView still holds its null default, so Content starts empty until
    /// one of the properties is set.
    /// </summary>
    public StateView() => Content = PlaceholderView;

    public bool IsActive
    {
        get => (bool)GetValue(IsActiveProperty);
        set => SetValue(IsActiveProperty, value);
    }

    public View ActiveView
    {
        get => (View)GetValue(ActiveViewProperty);
        set => SetValue(ActiveViewProperty, value);
    }

    public View PlaceholderView
    {
        get => (View)GetValue(PlaceholderViewProperty);
        set => SetValue(PlaceholderViewProperty, value);
    }

    protected override void OnPropertyChanged(string propertyName = null)
    {
        if (propertyName == nameof(IsActive)
            || propertyName == nameof(ActiveView)
            || propertyName == nameof(PlaceholderView))
        {
            // IsActive defaults to false, so the placeholder shows until it is set. If IsActive is
            // true while ActiveView is null, Content becomes null.
            Content = IsActive ? ActiveView : PlaceholderView;
        }

        base.OnPropertyChanged(propertyName);
    }
}
