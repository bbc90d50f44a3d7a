using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Controls
{
    /// <summary>
    /// Shows only the child at SelectedIndex; a lazy child is loaded the first time it is shown.
    /// </summary>
    public class ViewSwitcher : Grid
    {
        public static readonly BindableProperty SelectedIndexProperty = BindableProperty.Create(
            nameof(SelectedIndex), typeof(int), typeof(ViewSwitcher), 0, BindingMode.TwoWay,
            propertyChanged: (b, _, _) => ((ViewSwitcher)b).ShowSelected());

        public int SelectedIndex
        {
            get => (int)GetValue(SelectedIndexProperty);
            set => SetValue(SelectedIndexProperty, value);
        }

        protected override void OnChildAdded(Element child)
        {
            base.OnChildAdded(child);
            ShowSelected();
        }

        // A lazy view hands its binding context to the view it loads, so it loads once the context is there.
        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            ShowSelected();
        }

        private void ShowSelected()
        {
            for (var i = 0; i < Children.Count; i++)
            {
                var view = Children[i];
                view.IsVisible = i == SelectedIndex;
                if (view.IsVisible && BindingContext != null && view is ILazyView { IsLoaded: false } lazyView)
                {
                    lazyView.LoadView();
                }
            }
        }
    }
}
