/*
 * Adds a bindable IsAllowed flag, defaulting to false and bound one way from source to target, to
 * a tappable input border whose visual tree comes from the matching XAML.
 */
using Xamarin.Forms;
namespace BabySleepTracker.Infrastructure.Controls.Notifications
{
    public partial class NotificationStatusControl : Borders.InputBorderWithTap
    {
        public static readonly BindableProperty IsAllowedProperty =
            BindableProperty.Create(
                nameof(IsAllowed),
                typeof(bool),
                typeof(NotificationStatusControl),
                false,
                defaultBindingMode: BindingMode.OneWay);

        public NotificationStatusControl()
        {
            InitializeComponent();
        }

        public bool IsAllowed
        {
            // The cast always succeeds because the property is registered as bool with a bool
            // default.
            get => (bool)GetValue(IsAllowedProperty);
            set => SetValue(IsAllowedProperty, value);
        }
    }
}
