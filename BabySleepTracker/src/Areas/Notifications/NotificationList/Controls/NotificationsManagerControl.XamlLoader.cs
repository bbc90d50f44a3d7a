/*
 * Builds this ContentView's visual content at runtime from the XAML markup tied to its type.
 */
using BabySleepTracker.Areas.Notifications.List.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Areas.Notifications.NotificationList.Controls
{
    public partial class NotificationsManagerControl : ContentView
    {
        /// <summary>
        /// Looks up the XAML for this type and applies the declared element tree to this instance.
        /// </summary>
        void __InitComponentRuntime() => global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(global::BabySleepTracker.Areas.Notifications.NotificationList.Controls.NotificationsManagerControl));
    }
}
