/*
 * Code-behind for a Xamarin.Forms content view whose layout comes from its XAML file.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Areas.Notifications.NotificationList.Controls
{
    [XamlFilePath("Areas/Notifications/List/Controls/NotificationsManagerControl.xaml")]
    public partial class NotificationsManagerControl : ContentView
    {
        /// <summary>
        /// Loads the XAML-defined child elements into this view when it is constructed.
        /// </summary>
        public NotificationsManagerControl() =>
            InitializeComponent();
    }
}
