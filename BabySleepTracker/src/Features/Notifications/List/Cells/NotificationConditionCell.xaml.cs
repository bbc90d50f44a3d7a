/*
 * Code-behind for a tappable bordered cell whose grid, labels and bindings all come from its
 * compiled XAML.
 */
using BabySleepTracker.Infrastructure.Controls.Borders;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Features.Notifications.List.Cells
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NotificationConditionCell : InputBorderWithTap
    {
        public NotificationConditionCell()
        {
            // Builds the children declared in XAML.
            InitializeComponent();
        }
    }
}
