/*
 * Switches its single content between an active view and a placeholder view according to the
 * IsActive flag. Whenever IsActive, ActiveView or PlaceholderView changes, Content is set again.
 * This means the choice also follows views assigned after construction.
 */
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Controls
{
    public sealed class StateView : ContentView
    {
        public StateView()
        {
            // PlaceholderView has no default value, so Content starts empty until a view is
            // assigned.
            Content = PlaceholderView;
        }

        public static readonly BindableProperty IsActiveProperty = BindableProperty.Create(nameof(IsActive), typeof(bool), typeof(StateView), false);
        public bool IsActive
        {
            get => (bool)GetValue(IsActiveProperty);
            set => SetValue(IsActiveProperty, value);
        }

        public static readonly BindableProperty ActiveViewProperty = BindableProperty.Create(nameof(ActiveView), typeof(View), typeof(StateView));
        public View ActiveView
        {
            get => (View)GetValue(ActiveViewProperty);
            set => SetValue(ActiveViewProperty, value);
        }

        public static readonly BindableProperty PlaceholderViewProperty = BindableProperty.Create(nameof(PlaceholderView), typeof(View), typeof(StateView));
        public View PlaceholderView
        {
            get => (View)GetValue(PlaceholderViewProperty);
            set => SetValue(PlaceholderViewProperty, value);
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            if (propertyName == IsActiveProperty.PropertyName || propertyName == ActiveViewProperty.PropertyName ||
                propertyName == PlaceholderViewProperty.PropertyName)
            {
                // Setting Content raises a change for Content itself, which the check above
                // ignores. A true IsActive with no ActiveView leaves the view empty.
                Content = IsActive ? ActiveView : PlaceholderView;
            }
            base.OnPropertyChanged(propertyName);
        }
    }
}
