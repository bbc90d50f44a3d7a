/*
 * Sets a control's content after a delay rather than during LoadView itself. The non-generic
 * control shows a view that comes in through a bindable property. The generic one builds a new
 * TView with its own binding context, waits, then assigns it. Both hand the work to
 * TaskMonitor.Create without awaiting it, so LoadView returns at once.
 */
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Helpers.TaskMonitor;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Controls
{
    public class DelayedView : ALazyView
    {
        public View View
        {
            get { return (View)GetValue(ViewProperty); }
            set { SetValue(ViewProperty, value); }
        }

        public override void LoadView()
        {
            // Returns early when IsLoaded is already true, so no second delayed task is started.
            if (IsLoaded)
                return;

#pragma warning disable 4014
            TaskMonitor.Create(async () =>
#pragma warning restore 4014
              {
                  await Task.Delay(DelayInMilliseconds);

                  // Checked again after the wait because IsLoaded may have become true in the
                  // meantime; in that case Content is left unchanged.
                  if (IsLoaded)
                      return;

                  IsLoaded = true;
                  Content = View;
              });
        }

        public int DelayInMilliseconds { get; set; } = 200;

        public static readonly BindableProperty ViewProperty =
            BindableProperty.Create(nameof(View), typeof(View), typeof(DelayedView));
    }

    public class DelayedView<TView> : LazyView<TView>
        where TView : View, new()
    {
        /// <summary>
        /// There is no IsLoaded guard here, so each call builds a fresh TView and replaces Content.
        /// </summary>
        public override void LoadView()
        {
#pragma warning disable 4014
            TaskMonitor.Create(async () =>
             {
                 View view = null;

                 if (DeviceHelper.IsAndroid)
                 {
                     // On Android the constructor runs through Task.Run, and view is read only
                     // after that await completes.
                     await Task.Run(() =>
                     {
                         view = new TView
                         {
                             BindingContext = BindingContext
                         };
                     });
                 }
                 else
                 {
                     view = new TView
                     {
                         BindingContext = BindingContext
                     };
                 }

                 await Task.Delay(DelayInMilliseconds);

                 IsLoaded = true;
                 Content = view;
             });
#pragma warning restore 4014
        }

        public int DelayInMilliseconds { get; set; } = 200;
    }
}
