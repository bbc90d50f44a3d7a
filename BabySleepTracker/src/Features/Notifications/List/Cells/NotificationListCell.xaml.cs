/*
 * Code-behind for the reminder row view; its layout, theme colours, bindings and tap command are
 * all declared in the paired XAML.
 */
namespace BabySleepTracker.Features.Notifications.List.Cells;
using Xamarin.Forms;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Controls.Borders;
using BabySleepTracker.Features.Notifications.List.ViewModels.Items;

public partial class NotificationListCell : ContentView
{
    /// <summary>
    /// InitializeComponent builds that markup tree.
    /// </summary>
    public NotificationListCell() => InitializeComponent();
}
