/*
 * Code-behind for a view whose layout lives entirely in its paired XAML.
 */
using Xamarin.Forms;
using XamarinForms.Core.Controls.Layouts;

namespace BabySleepTracker.Areas.Notifications.NotificationList.Cells
{
    public partial class NotificationListCell : ContentView
    {
        public NotificationListCell()
        {
            // Loads the paired XAML into this view's content.
            InitializeComponent();
        }
    }
}
