/*
 * Builds a notifications list grid from its XAML and sets its action button's margin from the page
 * helper, based on the current notifications list page.
 */
using BabySleepTracker.Areas.Notifications.List.ViewModels;
using BabySleepTracker.Areas.Notifications.NotificationList.Cells;
using BabySleepTracker.Areas.Notifications.NotificationList.Pages;
using BabySleepTracker.Areas.Notifications.NotificationList.ViewModels;
using BabySleepTracker.Areas.Notifications.NotificationList.ViewModels.Items;
using BabySleepTracker.Infrastructure.Controls.Buttons;
using BabySleepTracker.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using XamarinForms.Core.Helpers;
 
namespace BabySleepTracker.Areas.Notifications.NotificationList.Controls;

public partial class NotificationsListControl : Grid
{
    public NotificationsListControl()
    {
        InitializeComponent();
        
        // This must follow InitializeComponent, which creates btnAction; the margin is computed
        // once here.
        btnAction.Margin = PageHelper.GetBottomButtonMargin(NotificationsListPage.Current);
    }
}
