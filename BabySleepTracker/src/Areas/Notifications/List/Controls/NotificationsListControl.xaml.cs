/*
 * Code-behind for the reminders grid: after the XAML builds its list and add button, it sets that
 * button's bottom margin from the current notifications page.
 */
using BabySleepTracker.Areas.Notifications.List.ViewModels;
using BabySleepTracker.Infrastructure.Controls.Buttons;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Areas.Notifications.List.Controls
{
  [XamlCompilation(XamlCompilationOptions.Compile)]
  public partial class NotificationsListControl : Grid
  {
    public NotificationsListControl()
    {
      InitializeComponent();

      // Runs after InitializeComponent, because btnAction is only created there.
      btnAction.Margin = PageHelper.GetBottomButtonMargin(Pages.NotificationsListPage.Current);
    }
  }
}
