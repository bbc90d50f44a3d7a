/*
 * Code-behind only loads the XAML layout, whose list binds to Items on an expected
 * NotificationListViewModel binding context.
 */
using BabySleepTracker.Features.Notifications.List.Cells;
using BabySleepTracker.Features.Notifications.List.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Features.Notifications.List.Controls
{
    public partial class NotificationsListWidget : ContentView
    {
        public NotificationsListWidget ()
        {
            // Builds the XAML-defined collection view; without this call the widget shows nothing.
            InitializeComponent ();
        }
    }
}
