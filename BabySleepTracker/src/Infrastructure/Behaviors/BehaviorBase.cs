/*
 * Base class for behaviors that need their attached element: it keeps that element and mirrors its
 * BindingContext onto the behavior, so bindings set on the behavior resolve against the same
 * object as the element's.
 */
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Behaviors
{
    public abstract class BehaviorBase<T> : Behavior<T> where T : BindableObject
    {
        public T AssociatedObject { get; private set; }

        protected override void OnAttachedTo(T bindable)
        {
            base.OnAttachedTo(bindable);
            AssociatedObject = bindable;

            // The context is copied here only if it is already set; a later assignment arrives
            // through BindingContextChanged.
            if (bindable.BindingContext != null)
            {
                BindingContext = bindable.BindingContext;
            }

            bindable.BindingContextChanged += OnBindingContextChanged;
        }

        protected override void OnDetachingFrom(T bindable)
        {
            base.OnDetachingFrom(bindable);
            // The handler is removed before AssociatedObject is cleared, because the handler reads
            // AssociatedObject.
            bindable.BindingContextChanged -= OnBindingContextChanged;
            AssociatedObject = null;
        }

        private void OnBindingContextChanged(object sender, System.EventArgs e)
        {
            OnBindingContextChanged();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            BindingContext = AssociatedObject.BindingContext;
        }
    }
}
