/*
 * Gives focus to FocusedView when the view it is attached to is tapped, so a tap anywhere on an
 * input border starts editing its entry.
 */
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Behaviors
{
    public sealed class FocusOnTapBehavior : BehaviorBase<View>
    {
        public static readonly BindableProperty FocusedViewProperty =
            BindableProperty.Create(nameof(FocusedView), typeof(VisualElement), typeof(FocusOnTapBehavior));

        private readonly TapGestureRecognizer _tap;

        public FocusOnTapBehavior()
        {
            _tap = new TapGestureRecognizer { Command = new Command(() => FocusedView?.Focus()) };
        }

        public VisualElement FocusedView
        {
            get => (VisualElement)GetValue(FocusedViewProperty);
            set => SetValue(FocusedViewProperty, value);
        }

        protected override void OnAttachedTo(View bindable)
        {
            base.OnAttachedTo(bindable);
            bindable.GestureRecognizers.Add(_tap);
        }

        protected override void OnDetachingFrom(View bindable)
        {
            base.OnDetachingFrom(bindable);
            bindable.GestureRecognizers.Remove(_tap);
        }
    }
}
