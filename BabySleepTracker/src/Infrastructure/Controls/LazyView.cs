/*
 * Creates no TView until LoadView runs, then builds one, gives it this view's BindingContext and
 * shows it as Content.
 */
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Controls
{
    public class LazyView<TView> : ALazyView where TView : View, new()
    {
        public override void LoadView()
        {
            this.IsLoaded = true;
            var viewToLoad = new TView()
            {
                BindingContext = this.BindingContext
            };
            View realView = viewToLoad;
            this.Content = realView;
        }
    }
}
